using System;

namespace Launcher.Extensions.ViewModels
{
    /// <summary>
    /// Builds pack URIs for files of the application.
    /// </summary>
    public static class PackProtocol
    {
        /// <summary>
        /// A pack URI for a content file of the application (path from the project root).
        /// </summary>
        public static Uri CreateContentFilePackUri(string path)
        {
            return new Uri("pack://application:,,," + (path.StartsWith("/") ? path : "/" + path), UriKind.Absolute);
        }
    }
}
