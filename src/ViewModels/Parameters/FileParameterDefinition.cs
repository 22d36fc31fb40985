namespace Launcher.ViewModels.Parameters
{
    /// <summary>
    /// A switch whose value is a file chosen in a file dialog.
    /// </summary>
    public class FileParameterDefinition : ValueParameterDefinition<string>
    {
        public FileParameterDefinition(ParameterGroup group, IValueAdapter<bool> isEnabledValueAdapter, IValueAdapter<string> valueAdapter)
            : base(group, isEnabledValueAdapter, valueAdapter)
        {
        }

        /// <summary>
        /// The file dialog's filter, e.g. "Missions|*.sqm|All files|*.*".
        /// </summary>
        public string Filter { get; set; }

        /// <summary>
        /// Folder the file dialog opens on.
        /// </summary>
        public string BasePath { get; set; }
    }
}
