// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). Client status: from a successful Init until Shutdown, the state that
// client.txt in the state folder gives (see StandInState.ReadClientStatus), read again on each tick;
// not running before and after. Also the game-join callback, which only a test raises.
namespace SteamLayerWrap
{
    using System;

    public class SteamStatusCheckerWrap
    {
        private readonly StandInState _state;
        private readonly CallbackPump _pump;
        private SteamStatusWrap _currentState = new SteamStatusWrap(false, false);

        internal SteamStatusCheckerWrap(StandInState state, CallbackPump pump)
        {
            _state = state;
            _pump = pump;
        }

        public SteamStatusWrap CurrentState
        {
            get { return _currentState; }
        }

        /// <summary>Raised on a tick when the state read from client.txt differs from CurrentState.</summary>
        public event EventHandler<SteamStatusChangedArgs> StatusChanged;

        /// <summary>Init: takes the state of client.txt and checks it again on each tick.</summary>
        internal void Start()
        {
            _currentState = _state.ReadClientStatus();
            _pump.Remove(this);
            _pump.Post(this, Check);
        }

        /// <summary>Shutdown: no more checks; not running.</summary>
        internal void Stop()
        {
            _pump.Remove(this);
            _currentState = new SteamStatusWrap(false, false);
        }

        private void Check()
        {
            SteamStatusWrap state = _state.ReadClientStatus();
            _pump.Post(this, Check);
            if (state.IsRunning != _currentState.IsRunning || state.IsOnline != _currentState.IsOnline)
            {
                _currentState = state;
                StatusChanged?.Invoke(this, new SteamStatusChangedArgs(state));
            }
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
