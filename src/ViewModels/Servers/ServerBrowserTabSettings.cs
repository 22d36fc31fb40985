namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// The sort and filter of one server browser tab.
    /// </summary>
    public class ServerBrowserTabSettings
    {
        /// <summary>
        /// A <see cref="PingSorterMode"/> name.
        /// </summary>
        public string Sort { get; set; }

        public bool IsSortReversed { get; set; }

        /// <summary>
        /// Filter texts; only the first one is used.
        /// </summary>
        public string[] Filters { get; set; }
    }
}
