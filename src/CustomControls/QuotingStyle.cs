namespace CustomControls
{
    /// <summary>
    /// Where the quotes of a quoted value parameter go.
    /// </summary>
    public enum QuotingStyle
    {
        /// <summary>
        /// Around the value only: -name="value".
        /// </summary>
        Inner,

        /// <summary>
        /// Around the whole parameter: "-name=value".
        /// </summary>
        Outer
    }
}
