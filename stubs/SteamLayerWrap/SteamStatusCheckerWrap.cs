// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). Client status: the stand-in client is running and online from a
// successful Init until Shutdown. Also the game-join callback, which only a test raises.
namespace SteamLayerWrap
{
    using System;

    public class SteamStatusCheckerWrap
    {
        private SteamStatusWrap _currentState = new SteamStatusWrap(false, false);

        internal SteamStatusCheckerWrap()
        {
        }

        public SteamStatusWrap CurrentState
        {
            get { return _currentState; }
            internal set { _currentState = value; }
        }

        /// <summary>Not raised by the stand-in: its status changes only by Init and Shutdown.</summary>
        public event EventHandler<SteamStatusChangedArgs> StatusChanged
        {
            add { }
            remove { }
        }
    }

    public class SteamStatusWrap
    {
        public SteamStatusWrap(bool isRunning, bool isOnline)
        {
            IsRunning = isRunning;
            IsOnline = isOnline;
        }

        public bool IsRunning { get; private set; }

        public bool IsOnline { get; private set; }
    }

    public class SteamStatusChangedArgs : EventArgs
    {
        public SteamStatusChangedArgs(SteamStatusWrap currentState)
        {
            CurrentState = currentState;
        }

        public SteamStatusWrap CurrentState { get; private set; }
    }

    public class GameJoinCallbackWrap
    {
        private readonly CallbackPump _pump;

        internal GameJoinCallbackWrap(CallbackPump pump)
        {
            _pump = pump;
        }

        public event EventHandler<GameJoinRequestedArgs> OnGameJoinRequested;

        /// <summary>
        /// Test only: stands for the user choosing "join game" in the client; OnGameJoinRequested is
        /// raised on the next tick. Nothing in the launcher calls this.
        /// </summary>
        public void RequestJoinForTest(string server, string password)
        {
            _pump.Post(this, () => OnGameJoinRequested?.Invoke(this, new GameJoinRequestedArgs(server, password)));
        }
    }

    public class GameJoinRequestedArgs : EventArgs
    {
        public GameJoinRequestedArgs(string server, string password)
        {
            Server = server;
            Password = password;
        }

        /// <summary>"address:port" of the server to join.</summary>
        public string Server { get; private set; }

        public string Password { get; private set; }
    }
}
