/*
 * Runs a LauncherComServer and connects LauncherComClient instances to it on the local machine, as
 * a second launcher start would. The first client sends an invite with an address and a password,
 * and the next sends a focus request. Each message is awaited through its server event, with a
 * limit of ten seconds.
 */
namespace Launcher.Tests
{
    using System;
    using System.Threading;
    using Xunit;

    public class LauncherComServerTests
    {
        [Fact]
        public void RunningLauncherReceivesInviteAndFocusFromASecondOne()
        {
            var server = new LauncherComServer();
            InviteEventArgs invite = null;
            var inviteReceived = new ManualResetEventSlim();
            var focusReceived = new ManualResetEventSlim();
            server.InviteReceived += (sender, args) =>
                {
                    invite = args;
                    inviteReceived.Set();
                };
            server.FocusMessageReceieved += (sender, args) => focusReceived.Set();
            // The handlers are attached before Listen, so a message that arrives at once still
            // finds them.
            server.Listen();

            using (var client = new LauncherComClient())
            {
                // "." names the local machine as the pipe server.
                client.Connect(".");
                client.SendInvite("127.0.0.1:2302", "pw");
            }

            Assert.True(inviteReceived.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal("127.0.0.1:2302", invite.ConnectAddress);
            Assert.Equal("pw", invite.Password);

            // The server opens its next pipe only after handling a message; under Mono a client
            // could otherwise still reach the pipe being closed.
            Thread.Sleep(500);

            using (var client = new LauncherComClient())
            {
                // Connect may time out while the server is between pipes. Attempts 0 to 49 swallow
                // the TimeoutException, and the exception at attempt 50 propagates and fails the
                // test.
                for (int attempt = 0; !client.IsConnected; attempt++)
                {
                    try
                    {
                        client.Connect(".");
                    }
                    catch (TimeoutException) when (attempt < 50)
                    {
                    }
                }

                client.SendFocus();
            }

            Assert.True(focusReceived.Wait(TimeSpan.FromSeconds(10)));
        }
    }
}
