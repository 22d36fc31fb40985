namespace Launcher.ViewModels.Parameters
{
    /// <summary>
    /// A switch whose value is a folder chosen in a folder dialog.
    /// </summary>
    public class FolderParameterDefinition : ValueParameterDefinition<string>
    {
        public FolderParameterDefinition(ParameterGroup group, IValueAdapter<bool> isEnabledValueAdapter, IValueAdapter<string> valueAdapter)
            : base(group, isEnabledValueAdapter, valueAdapter)
        {
        }

        /// <summary>
        /// Trailing backslashes and spaces are dropped, so a quoted folder never ends in \".
        /// </summary>
        protected override string GetValueText()
        {
            return (Value ?? "").Trim().TrimEnd('\\', ' ');
        }
    }
}
