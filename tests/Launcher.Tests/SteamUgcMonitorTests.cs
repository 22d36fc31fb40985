/*
 * Checks that a SteamUgcMonitor that was never initialized reports IsInitialized false and refuses
 * both item queries with InvalidOperationException.
 */
namespace Launcher.Tests
{
    using System;
    using Launcher.Steam;
    using Utils.Messaging;
    using Xunit;

    public class SteamUgcMonitorTests
    {
        [Fact]
        public void QueryBeforeInitFails()
        {
            var monitor = new SteamUgcMonitor(null, new Mediator());

            Assert.False(monitor.IsInitialized);
            Assert.Throws<InvalidOperationException>(() => monitor.GetItemStateDirect(1));
            Assert.Throws<InvalidOperationException>(() => monitor.GetInstallInfo(1));
        }
    }
}
