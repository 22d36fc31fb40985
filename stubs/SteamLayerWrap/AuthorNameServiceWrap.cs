// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). Author names: the "author" given for that "authorId" in any
// items/<id>.json of the stand-in's state folder, or else the user id as text.
namespace SteamLayerWrap
{
    using System;
    using System.Globalization;

    public class AuthorNameServiceWrap
    {
        private readonly StandInState _state;
        private readonly CallbackPump _pump;

        internal AuthorNameServiceWrap(StandInState state, CallbackPump pump)
        {
            _state = state;
            _pump = pump;
        }

        /// <summary>True after a successful SteamAPIWrap.Init.</summary>
        public bool IsInitialized { get; internal set; }

        public event EventHandler<AuthorNameServiceEventArgs> AuthorNameRetrieved;

        public string GetAuthorName(ulong userId)
        {
            return _state.FindAuthorName(userId) ?? userId.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Raises AuthorNameRetrieved with GetAuthorName's answer on the next tick.</summary>
        public void RequestAuthorName(ulong userId)
        {
            _pump.Post(this, () =>
                AuthorNameRetrieved?.Invoke(this, new AuthorNameServiceEventArgs(userId, GetAuthorName(userId))));
        }
    }

    public class AuthorNameServiceEventArgs : EventArgs
    {
        public AuthorNameServiceEventArgs(ulong userId, string authorName)
        {
            UserId = userId;
            AuthorName = authorName;
        }

        public ulong UserId { get; private set; }

        public string AuthorName { get; private set; }
    }
}
