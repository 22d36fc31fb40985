namespace CustomControls
{
    /// <summary>
    /// Whether a value parameter is put in quotes on the command line.
    /// </summary>
    public enum ForceParameterQuotes
    {
        /// <summary>
        /// Quotes only when the value contains a space.
        /// </summary>
        Auto,

        /// <summary>
        /// Never quotes.
        /// </summary>
        None,

        /// <summary>
        /// Always quotes, in the way <see cref="QuotingStyle"/> says.
        /// </summary>
        OnLeft
    }
}
