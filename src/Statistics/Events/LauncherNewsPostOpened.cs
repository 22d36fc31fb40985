using JetBrains.Annotations;
using Launcher.ViewModels;

namespace Launcher.Statistics.Events
{

    /// <summary>
    /// Defines a launcher news post opened event.
    /// </summary>
    [Event("launcherPostOpened")]
    class LauncherNewsPostOpened : AnalyticsEventBase
    {

        /// <summary>
        /// Gets or sets the news post identifier.
        /// </summary>
        [Parameter("id_post")]
        public string PostId { get; set; }

        /// <summary>
        /// Gets or sets the news post title.
        /// </summary>
        [Parameter("text_post_title")]
        public string PostTitle { get; set; }

        /// <summary>
        /// Gets or sets the type of the news post.
        /// </summary>
        [Parameter("text_post_type")]
        public string PostType { get; set; }
    }
}
