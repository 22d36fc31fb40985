using JetBrains.Annotations;

namespace Launcher.Statistics.Events
{

    /// <summary>
    /// Defines a launcher hyperlink opened event.
    /// </summary>
    [Event("launcherLinkClicked")]
    class LauncherHyperlinkOpened : AnalyticsEventBase
    {
        /// <summary>
        /// Gets or sets the text of the source hyperlink element.
        /// </summary>
        [Parameter("text_link_label")]
        [CanBeNull]
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the url of the link opened.
        /// </summary>
        [Parameter("text_url")]
        public string Uri { get; set; }

        /// <summary>
        /// Gets or sets the source control type that holds the link. E.g. News-Post-Preview.
        /// </summary>
        [Parameter("text_link_source")]
        public string SourceType { get; set; }

        /// <summary>
        /// Gets or sets additional metadata about the source, e.g. news item identifier.
        /// </summary>
        [Parameter("text_list_meta")]
        [CanBeNull]
        public string SourceMeta { get; set; }
    }
}
