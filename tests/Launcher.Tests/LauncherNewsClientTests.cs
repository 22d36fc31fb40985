/*
 * Serves a fixed JSON feed from a LocalHttpServer, points the news URL setting at it, and reads
 * posts through the client built by the default factory. The URL setting is saved when the
 * instance is built and restored in Dispose. The class is in the Process-wide state collection
 * because Config is shared by the whole process.
 */
namespace Launcher.Tests
{
    using System;
    using System.Linq;
    using Launcher.Configuration;
    using Launcher.News;
    using Xunit;

    /// <summary>
    /// Reads the news feed from a local server that the configuration points at.
    /// </summary>
    [Collection("Process-wide state")]
    public class LauncherNewsClientTests : IDisposable
    {
        private const string Feed = @"[
  {""id"": 12, ""title"": ""Update 2.1"", ""excerpt"": ""<p>Fixes</p>"", ""content"": ""<p>Many <b>fixes</b></p>"",
   ""url"": ""http://127.0.0.1/post/12"", ""author"": ""Dev"", ""type"": ""sitrep"", ""public_date"": ""2024-05-01 10:00:00""},
  {""id"": 11, ""title"": ""Roadmap"", ""type"": ""oprep"", ""public_date"": ""2024-04-01 09:30:00""}
]";

        /// <summary>
        /// The setting is read when the test instance is built, before the test changes the key, so
        /// Dispose can put it back.
        /// </summary>
        private readonly string _previousUrl = Config.GetValue(LauncherNewsClient.LauncherUrlConfigKey);
        private LocalHttpServer _server;

        public void Dispose()
        {
            Config.SetValue(LauncherNewsClient.LauncherUrlConfigKey, _previousUrl);
            if (_server != null)
            {
                _server.Dispose();
            }
        }

        private ILauncherNewsClient ServeAndCreateClient(string feed)
        {
            // The server answers every request with status 200 and the given body, whatever the
            // path.
            _server = new LocalHttpServer(request => Tuple.Create(200, feed));
            // The call DownloadDevelopmentNews(2, 5) must produce page=2 and count=5. That shows
            // its first argument fills {0} and its second fills {1}.
            Config.SetValue(LauncherNewsClient.LauncherUrlConfigKey, _server.BaseUrl + "/news?count={1}&page={0}");
            return new DefaultLauncherNewsClientFactory().Create();
        }

        [Fact]
        public void ReadsTheRequestedPageOfPosts()
        {
            var client = ServeAndCreateClient(Feed);

            var posts = client.DownloadDevelopmentNews(2, 5).ToList();

            Assert.Equal(new[] { 12, 11 }, posts.Select(t => t.Id));
            Assert.Equal("Update 2.1", posts[0].Title);
            Assert.Equal("<p>Many <b>fixes</b></p>", posts[0].Content);
            Assert.Equal("sitrep", posts[0].Type);
            Assert.Equal("2024-04-01 09:30:00", posts[1].PublicDate);
            Assert.Equal("/news?count=5&page=2", _server.RequestedUrls.Single().PathAndQuery);
        }

        [Fact]
        public void AMalformedFeedRaisesUnableParseDeveloperNewsDataException()
        {
            var client = ServeAndCreateClient("<html>maintenance</html>");

            // ToList forces the enumeration, so the exception is raised inside the Throws lambda
            // even if the client reads the feed lazily.
            Assert.Throws<UnableParseDeveloperNewsDataException>(() => client.DownloadDevelopmentNews().ToList());
        }
    }
}
