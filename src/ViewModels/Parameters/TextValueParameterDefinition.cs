namespace Launcher.ViewModels.Parameters
{
    /// <summary>
    /// A switch with a typed-in text value.
    /// </summary>
    public class TextValueParameterDefinition : ValueParameterDefinition<string>
    {
        public TextValueParameterDefinition(ParameterGroup group, IValueAdapter<bool> isEnabledValueAdapter, IValueAdapter<string> valueAdapter)
            : base(group, isEnabledValueAdapter, valueAdapter)
        {
        }

        /// <summary>
        /// The value is passed to the game exactly as typed (extra command-line text).
        /// </summary>
        public bool IsRaw { get; set; }

        public override string ToString()
        {
            return IsRaw ? Value ?? "" : base.ToString();
        }
    }
}
