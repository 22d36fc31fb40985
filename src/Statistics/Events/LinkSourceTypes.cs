/*
 * Holds string constants naming the kind of source a link came from.
 */
namespace Launcher.Statistics.Events
{
    internal class LinkSourceTypes
    {
        public const string NewsPost = "Post";
        public const string Unknown = "Unknown";
    }
}
