/*
 * Resolves a game server address from a Steam join request or from the launcher's command line,
 * queries that server through MatchmakingService, and starts a join on the UI context once server
 * info comes back. Each path first queries a query port derived from the game port and then tries
 * a second port. Dialogs and joins run through _uiContext.Invoke. The remaining handlers show the
 * dependency-unload dialog and copy its choices back into the event args, and refresh the play
 * button after a fixed delay or after the loaded list changes.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows;

using Launcher.Steam;
using Launcher.Steam.Messages;
using Launcher.Steam.Servers;
using Launcher.ViewModels.Servers;
using Launcher.Views;

using SharedResources;

using Utils;

namespace Launcher.ViewModels
{
    internal partial class LauncherViewModel
    {
        private async Task HandleSteamClientIntegrationServerJoinRequest(string ip, string password, bool isSteamPort, ConstructionReason constructionReason)
        {
            // A null ip becomes an empty string, so Split always returns at least one element.
            string[] dir = (ip ?? "").Split(':');
            if (dir.Length > 0)
            {
                if (this._steamFacade == null || !this._steamFacade.GetSteamIsOnline())
                {
                    _uiContext.Invoke(() =>
                    {
                        ModernMessageBox.Show("Your Steam client is not running or is offline. We're unable to connect you to the server.", "");
                    });
                }
                else
                {
                    try
                    {
                        string server = dir[0];
                        // The default port applies only when the address has no ":port" part.
                        int port = isSteamPort ? 2303 : 2302;
                        if (dir.Length > 1)
                        {
                            // A non-numeric port throws FormatException here, which the outer
                            // catch logs.
                            port = int.Parse(dir[1]);
                        }
                        bool timeout = false;
                        ServerInfo info = null;
                        int qport = port - (isSteamPort ? 1 : 0);
                        try
                        {
                            using (MatchmakingService master = new MatchmakingService(this._steamFacade, new IPEndPoint(IPAddress.Parse(server), qport)))
                            {
                                info = await master.GetInfoAsync();
                            }
                        }
                        catch (TimeoutException)
                        {
                            Logger.WarnFormat("Server connect {0}:{1} timeout reached.", server, qport);
                            timeout = true;
                        }
                        // Only a TimeoutException triggers the second attempt. A query that
                        // returns null without timing out is not retried.
                        if (timeout)
                        {
                            try
                            {
                                using (MatchmakingService master = new MatchmakingService(this._steamFacade, new IPEndPoint(IPAddress.Parse(server), port)))
                                {
                                    info = await master.GetInfoAsync();
                                }
                            }
                            catch (TimeoutException)
                            {
                                Logger.WarnFormat("Server connect {0}:{1} timeout reached.", server, port);
                            }
                        }
                        // Other exceptions, such as an unparsable IP from IPAddress.Parse, skip
                        // straight to the outer catch and are only logged.
                        if (info != null)
                        {
                            // The view model is created and Join is called on the UI context
                            // because both touch UI-bound state.
                            _uiContext.Invoke(() =>
                            {
                                ServerRowViewModel serverViewModel = ServersViewModel.ServerViewModelFactoryMethod(info);
                                serverViewModel.Join(constructionReason, password);
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Handles a connect request passed on the command line, then always initializes the server
        /// list unless Steam is offline.
        /// </summary>
        private async Task AppOnStartup()
        {
            CommandLineContainer cmdLine = new CommandLineContainer(Environment.CommandLine);
            // A skipserverbrowser parameter suppresses the auto-connect even when connect is
            // present.
            bool connect = !cmdLine.HasParameter("skipserverbrowser") && cmdLine.HasParameter("connect");
            if (connect)
            {
                if (!this._steamFacade.GetSteamIsOnline())
                {
                    _uiContext.Invoke(() =>
                    {
                        ModernMessageBox.Show("Your Steam client is not running or is offline. We're unable to connect you to the server.", "");
                    });
                    return;
                }
                try
                {
                    string serverNameAndPort = null;
                    // Scans for a "+connect" parameter and takes the parameter that follows it as
                    // "host[:port]". If several match, the last one wins.
                    for (var i = 0; i < cmdLine.Parameters.Count; i++)
                    {
                        if ((cmdLine.Parameters[i].Prefix == "+") && string.Equals(cmdLine.Parameters[i].Name, "connect", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (cmdLine.Parameters.Count > i + 1)
                            {
                                serverNameAndPort = cmdLine.Parameters[i + 1].Name;
                            }
                        }
                    }

                    // Used as the fallback port string when neither "+connect" nor a port
                    // parameter supplies one.
                    string serverName = "2302";
                    string serverPort = null;

                    string address = null;
                    bool combinedMode = false;
                    if (serverNameAndPort != null)
                    {
                        // Combined mode treats the port as the game port, so the query port is one
                        // below it.
                        combinedMode = true;
                        string[] dir = serverNameAndPort.Split(':');
                        if (dir.Length > 0)
                        {
                            address = dir[0];
                        }
                        // An empty or whitespace port after the colon is ignored, so the port
                        // parameter or the default is used instead.
                        if (dir.Length > 1 && !String.IsNullOrWhiteSpace(dir[1]))
                        {
                            serverPort = dir[1];
                        }
                    }

                    string server = address ?? cmdLine.GetValue("connect").FirstOrDefault() ?? address;
                    string port = serverPort ?? cmdLine.GetValue("port").FirstOrDefault() ?? serverName;
                    int qport = int.Parse(port) - (combinedMode ? 1 : 0);
                    if (server != null)
                    {
                        ServerInfo info = null;
                        try
                        {
                            using (MatchmakingService master = new MatchmakingService(this._steamFacade, new IPEndPoint(IPAddress.Parse(server), qport)))
                            {
                                info = await master.GetInfoAsync();
                            }
                        }
                        catch (TimeoutException)
                        {
                            Logger.WarnFormat("Server connect {0}:{1} timeout reached.", server, qport);
                        }
                        // Unlike the Steam path, the second port is tried whenever info is still
                        // null, not only after a timeout.
                        if (info == null)
                        {
                            try
                            {
                                using (MatchmakingService master = new MatchmakingService(this._steamFacade, new IPEndPoint(IPAddress.Parse(server), qport + 1)))
                                {
                                    info = await master.GetInfoAsync();
                                }
                            }
                            catch (TimeoutException)
                            {
                                Logger.WarnFormat("Server connect {0}:{1} timeout reached.", server, qport + 1);
                            }
                        }
                        if (info != null)
                        {
                            _uiContext.Invoke(() =>
                            {
                                ServerRowViewModel serverViewModel = ServersViewModel.ServerViewModelFactoryMethod(info);
                                serverViewModel.Join(ConstructionReason.ConnectParameter);
                            });
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Parse failures and other errors are logged here, and execution continues to
                    // the server list initialization below.
                    Logger.Warn(ex);
                }
            }
            await ServersViewModel.InitializeAsync();
        }

        /// <summary>
        /// Handles Steam's join message. Because it is async void, only the awaited handler's own
        /// catch stops exceptions from escaping.
        /// </summary>
        private async void HandleSteamJoinRequested(GameJoinRequestedMessage msg)
        {
            Logger.InfoFormat("Steam join request recieved: {0}", msg.Args.Server);
            // While a game is running, the request is dropped unless the user answers Yes. It is
            // also dropped when _appLocator or _uiContext is null, since no prompt can be shown.
            if (this.IsGameRunning && (_appLocator == null || this._uiContext == null || !this._uiContext.Invoke<bool>(() => MessageBoxResult.Yes == ModernMessageBox.Show(Launcher.Properties.Resources.CANCEL_CURRENT_GAME, MessageBoxButton.YesNo))))
            {
                return;
            }
            // isSteamPort is true, so a missing port defaults to 2303 and the first query goes to
            // one port below.
            await this.HandleSteamClientIntegrationServerJoinRequest(msg.Args.Server, msg.Args.Password, true, ConstructionReason.SteamGameJoin);
        }

        /// <summary>
        /// Shows the dependency-unload dialog and, after it closes, writes the user's choices back
        /// into args for the code that raised the event.
        /// </summary>
        private async Task OnAffectedDependencies(Launcher.Extensions.DependencyChangeByUnloadEventArgs args)
        {
            var dependencyUnloadViewModel = new DependencyUnloadViewModel(args.ExtensionsToUnload, args.DependeciesAffected);
            var dependencyUnloadWindow = new DependencyUnloadWindow(dependencyUnloadViewModel);

            await this.ShowDialog(dependencyUnloadWindow, () => { });

            // Only entries the user marked with Unload are added to SelectedToUnload.
            foreach (var ext in dependencyUnloadViewModel.AffectedDependencies.Where(t => t.Unload).Select(t => t.Extension))
            {
                args.SelectedToUnload.Add(ext);
            }

            args.Resolution = dependencyUnloadViewModel.Resolution;
        }

        private async Task CheckForRepoUpdateBannersSoon()
        {
            // Waits ten seconds before refreshing the play button.
            await Task.Delay(TimeSpan.FromSeconds(10));
            this.UpdatePlayButton(true);
        }

        private async Task OnLoadedListUpdated()
        {
            // Waits until the load manager reports that its loaded list has changed, then
            // refreshes the play button once.
            await this._loadManager.WaitForLoadedListUpdate();
            this.UpdatePlayButton(true);
        }
    }
}
