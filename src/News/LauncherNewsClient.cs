/*
 * Fetches one page of developer news over HTTP and parses it into posts. DownloadDevelopmentNews
 * builds the address from a configured format string, downloads the raw bytes with a fixed user
 * agent, then passes them to the JSON deserializer. Parse failures are logged and rethrown, and
 * serializer errors are wrapped in a news-specific exception.
 */
using System;
using System.Net;
using System.Runtime.Serialization;
using log4net;

namespace Launcher.News
{
    internal class LauncherNewsClient : ILauncherNewsClient
    {
        #region Fields

        private readonly IDeveloperNewsDeserializer _deserializer = new DeveloperNewsJsonDeserializer();
        internal const string LauncherNewsPostUrlKey = "LauncherNewsPostUrl";
        internal const string LauncherUrlConfigKey = "LauncherNewsUrlVariableCount";

        private const string CustomUserAgentString = "Arma3Launcher/1.0";
        private static readonly ILog Logger = LogManager.GetLogger(typeof(LauncherNewsClient));
        #endregion

        public System.Collections.Generic.IEnumerable<DeveloperNewsPostDto> DownloadDevelopmentNews(int? page = null, int? pageSize = null)
        {
            using (var wc = new WebClient())
            {
                wc.Headers[HttpRequestHeader.UserAgent] = CustomUserAgentString;
                // Missing paging values default to page 1 with 10 posts. Only the parsing below is
                // inside the try, so download errors reach the caller directly.
                var data = wc.DownloadData(GetUrl(page ?? 1, pageSize ?? 10));
                try
                {
                    using (var stream = new System.IO.MemoryStream(data))
                    {
                        return _deserializer.Parse(stream);
                    }
                }
                catch (SerializationException ex)
                {
                    Logger.Error(ex);
                    throw new UnableParseDeveloperNewsDataException("Can't deserialize data as expected JSON object. See inner exception for details.", ex);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    throw;
                }
            }
        }

        private static string GetUrl(int page, int pageSize)
        {
            // The configured value is a format string: {0} takes the page and {1} the page size,
            // so GetUrl(2, 10) fills them with 2 and 10.
            var str = Configuration.Config.LauncherNewsUrlVariableCount;
            return string.Format(str, page, pageSize);
        }
    }
}
