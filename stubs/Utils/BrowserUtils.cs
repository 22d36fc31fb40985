// Stand-in for the maker's Utils library (not available): BrowserUtils, which opens a URL in the
// user's default browser.
namespace Utils
{
    using System;
    using System.Diagnostics;
    using log4net;

    public static class BrowserUtils
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(BrowserUtils));

        /// <summary>Opens an http(s) URL with the shell; returns false when it could not.</summary>
        public static bool TryOpenUrl(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
                return false;

            Uri uri;
            if (!Uri.TryCreate(url.Trim(), UriKind.Absolute, out uri)
                || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
            {
                Logger.WarnFormat("Not opening '{0}': not an absolute http(s) URL.", url);
                return false;
            }

            try
            {
                Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
                return true;
            }
            catch (Exception ex)
            {
                Logger.Warn("Unable to open URL " + uri.AbsoluteUri, ex);
                return false;
            }
        }

        public static bool TryOpenUrl(Uri uri)
        {
            return uri != null && TryOpenUrl(uri.OriginalString);
        }
    }
}
