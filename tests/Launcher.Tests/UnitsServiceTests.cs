/*
 * Tests UnitsService against a local HTTP server. A static constructor registers a request creator
 * for the units API prefix, and that creator sends each request to the local server's base URL.
 * Each test first builds the server with a responder that answers the static-data path with asset
 * templates and other paths with a chosen status and body. Initialize reads the templates, and
 * GetPlayersGroups reads the user's groups. Dispose closes the server after each test.
 */
namespace Launcher.Tests
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;
    using Launcher.Units;
    using Xunit;

    /// <summary>
    /// The units API's address is a constant; requests to it are handed to a local server.
    /// </summary>
    [Collection("Process-wide state")]
    public class UnitsServiceTests : IDisposable
    {
        /// <summary>
        /// Requests whose URI starts with this prefix go through LocalForwarder once the static
        /// constructor has registered it.
        /// </summary>
        private const string ApiPrefix = "https://accounts.gamevendor.example/";

        /// <summary>
        /// The first test shows the templates filled in: slug "alpha" replaces :groupSlug in the
        /// unit page URL, and id 7 replaces :groupID in the image folder, with logo.png appended.
        /// </summary>
        private const string StaticData = @"{""assets"": {""baseUrl"": ""https://units.example/"",
            ""groupProfileUrl"": ""https://units.example/units/:groupSlug"",
            ""images"": {""baseUrl"": ""https://img.example/groups/:groupID/""}}}";

        /// <summary>
        /// One group lists the same server twice and has an empty header image name. The test
        /// expects a single server and a null header URL.
        /// </summary>
        private const string Groups = @"[{""id"": 7, ""slug"": ""alpha"", ""name"": ""Alpha Company"",
            ""website_url"": ""https://alpha.example"", ""logo_img_name"": ""logo.png"", ""header_img_name"": """",
            ""servers"": [{""ip_address"": ""10.0.0.1"", ""port"": ""2302""}, {""ip_address"": ""10.0.0.1"", ""port"": ""2302""}]}]";

        /// <summary>
        /// The server is static because LocalForwarder, registered once for the whole process,
        /// reads it. Each test replaces it before making requests.
        /// </summary>
        private static LocalHttpServer _server;

        /// <summary>
        /// Sends the request meant for the units API to the local server, path and query kept.
        /// </summary>
        private sealed class LocalForwarder : IWebRequestCreate
        {
            public WebRequest Create(Uri uri)
            {
                // PathAndQuery keeps the path and the client_id query, which the assertions check
                // on the recorded request.
                return WebRequest.CreateHttp(_server.BaseUrl + uri.PathAndQuery);
            }
        }

        static UnitsServiceTests()
        {
            // RegisterPrefix is process-wide, so it runs once here rather than in every test.
            WebRequest.RegisterPrefix(ApiPrefix, new LocalForwarder());
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        private static void Serve(int userGroupsStatus, string userGroups)
        {
            // Paths ending in /group/data get the static data; every other request gets the given
            // status and body.
            _server = new LocalHttpServer(request => request.Url.AbsolutePath.EndsWith("/group/data")
                ? Tuple.Create(200, StaticData)
                : Tuple.Create(userGroupsStatus, userGroups));
        }

        [Fact]
        public async Task ReadsThePlayersUnitsBySteamId()
        {
            Serve(200, Groups);
            // This test builds the service through the factory, while the other tests construct
            // UnitsService directly.
            IUnitsService service = UnitsServiceFactory.Create();

            await service.Initialize();
            var units = (await service.GetPlayersGroups(76561198000000001)).ToList();

            Assert.True(service.IsInitialized);
            var unit = Assert.Single(units);
            Assert.Equal("7", unit.UnitId);
            Assert.Equal("Alpha Company", unit.UnitName);
            Assert.Equal("https://units.example/units/alpha", unit.UnitPageUrl);
            Assert.Equal("https://img.example/groups/7/logo.png", unit.LogoImageUrl);
            Assert.Null(unit.HeaderImageUrl);
            Assert.Equal(new UnitServer("10.0.0.1", "2302"), Assert.Single(unit.Servers));

            // The last recorded request is the user-groups call, made after Initialize has fetched
            // the static data.
            var userRequest = _server.RequestedUrls.Last();
            Assert.Equal("/api/v1.0/user/steam/76561198000000001/group", userRequest.AbsolutePath);
            Assert.Contains("client_id=", userRequest.Query);
        }

        [Fact]
        public async Task AUnitWithoutServersIsListedWithNone()
        {
            Serve(200, @"[{""id"": 8, ""slug"": ""bravo"", ""name"": ""Bravo""}]");
            var service = new UnitsService();
            await service.Initialize();

            var unit = Assert.Single(await service.GetPlayersGroups(1));

            Assert.Empty(unit.Servers);
        }

        [Fact]
        public async Task InitializeAgainAfterAFailedStartSucceeds()
        {
            int staticDataRequests = 0;
            // The counter is raised atomically because requests may be handled off the test
            // thread. The first three requests get 500 and later ones get the static data, so the
            // first Initialize ends uninitialized and the second succeeds.
            _server = new LocalHttpServer(request => Interlocked.Increment(ref staticDataRequests) <= 3
                ? Tuple.Create(500, "")
                : Tuple.Create(200, StaticData));
            var service = new UnitsService();
            await service.Initialize();
            Assert.False(service.IsInitialized);

            await service.Initialize();

            Assert.True(service.IsInitialized);
        }

        [Fact]
        public async Task ASteamAccountWithoutUnitsAccountAnswers404()
        {
            // Every request other than static data gets 404. GetPlayersGroups raises this as an
            // exception carrying the status code.
            Serve(404, "{}");
            var service = new UnitsService();
            await service.Initialize();

            var error = await Assert.ThrowsAsync<UnitsServiceRequestFailedException>(() => service.GetPlayersGroups(1));

            Assert.Equal(404, error.StatusCode);
        }
    }
}
