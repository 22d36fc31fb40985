/*
 * Drives ServersFilterViewModel in both directions. Assigning FilterText parses flags, key:value
 * words and a quoted server name into typed properties and raises FilterStringUpdated. Setting a
 * property rewrites FilterText from the criteria plus the free text. Unrecognised words become
 * FreeText. A numeric key with a non-number is dropped and leaves its criterion null.
 */
namespace Launcher.Tests
{
    using Launcher.ViewModels.Servers;
    using Xunit;

    /// <summary>
    /// The server browser's filter line: typed words set the filter's criteria and the criteria
    /// write the line back.
    /// </summary>
    public class ServersFilterViewModelTests
    {
        [Fact]
        public void TypedLineSetsCriteriaAndKeepsFreeWords()
        {
            var filter = new ServersFilterViewModel();
            int updates = 0;
            filter.FilterStringUpdated += (s, e) => updates++;

            // Trace: 'altis' is free text and server:"King of" keeps its inner space. nofull and
            // noempty set their hide flags, and battleye:0 gives false. No nopassworded word is
            // present, so that flag stays false.
            filter.FilterText = "altis server:\"King of\" nofull noempty type:TeamDeathmatch ping:120 battleye:0";

            Assert.Equal("King of", filter.ServerName);
            Assert.True(filter.HideFullServers);
            Assert.True(filter.HideEmptyServers);
            Assert.False(filter.HidePasswordedServers);
            Assert.Equal(GameType.TeamDeathmatch, filter.GameType);
            Assert.Equal(120, filter.Ping);
            Assert.False(filter.BattlEye);
            Assert.Equal("altis", filter.FreeText);
            Assert.True(updates > 0);
        }

        [Fact]
        public void NewLineResetsCriteriaItDoesNotName()
        {
            var filter = new ServersFilterViewModel();
            filter.FilterText = "nofull map:Stratis";

            // The new line replaces the whole filter, so neither nofull nor map:Stratis carries
            // over.
            filter.FilterText = "noempty";

            Assert.False(filter.HideFullServers);
            Assert.Null(filter.MapName);
            Assert.True(filter.HideEmptyServers);
        }

        [Fact]
        public void ChangedCriterionIsWrittenIntoTheLine()
        {
            var filter = new ServersFilterViewModel();
            filter.FilterText = "altis nofull";

            // Trace: 'altis nofull' loses nofull and gains minplayers:4, with the free text kept
            // first.
            filter.HideFullServers = false;
            filter.MinPlayers = 4;

            Assert.Equal("altis minplayers:4", filter.FilterText);
        }

        [Fact]
        public void NonNumberForNumericKeyLeavesItUnset()
        {
            var filter = new ServersFilterViewModel();

            filter.FilterText = "altis ping:abc";

            Assert.Null(filter.Ping);
            Assert.Equal("altis", filter.FreeText);
        }

        [Fact]
        public void ResetClearsTheLine()
        {
            var filter = new ServersFilterViewModel();
            filter.FilterText = "altis nopassworded ailevel:Expert";

            filter.Reset();

            Assert.Equal("", filter.FilterText);
            Assert.False(filter.HidePasswordedServers);
            Assert.Null(filter.AiLevel);
            Assert.Equal("", filter.FreeText);
        }
    }
}
