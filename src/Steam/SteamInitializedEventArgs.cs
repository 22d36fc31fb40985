namespace Launcher.Steam
{
    using System;

    /// <summary>
    /// Event args used in the <see cref="T:Launcher.Steam.ILauncherSteamFacade"/> when process is finished
    /// or ERROR occure with Steam.
    /// </summary>
    public class SteamInitializedEventArgs : EventArgs
    {
        /// <summary>
        /// Indicates if the Steam API was corectly initialized. Initialization succeed if this value is true.
        /// </summary>
        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Indicates if the Steam Client is running. False - Client is not running.
        /// </summary>
        public bool IsSteamClientRunning { get; private set; }

        /// <summary>
        /// Indicates if the Steam Client is Online. True - Client is connected to the Steam network in online mode.
        /// </summary>
        public bool IsOnline { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SteamInitializedEventArgs"/> class.
        /// </summary>
        /// <param name="isInitialized"><see cref="P:Launcher.Steam.SteamInitializedEventArgs.IsInitialized"/> value</param>
        /// <param name="isOnline"><see cref="P:Launcher.Steam.SteamInitializedEventArgs.IsOnline"/> value</param>
        /// <param name="isClientRunning"><see cref="P:Launcher.Steam.SteamInitializedEventArgs.IsSteamClientRunning"/> value</param>
        public SteamInitializedEventArgs(bool isInitialized, bool isOnline, bool isClientRunning)
        {
            // The constructor takes isOnline before isClientRunning, which is not the order the
            // properties are declared in, so callers must pass the flags in the constructor's
            // order.
            this.IsInitialized = isInitialized;
            this.IsSteamClientRunning = isClientRunning;
            this.IsOnline = isOnline;
        }
    }
}
