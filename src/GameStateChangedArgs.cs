/*
 * Event data that carries one boolean game state, set once when the object is constructed.
 */
using System;

namespace Launcher {
    public class GameStateChangedArgs : EventArgs
    {
        public GameStateChangedArgs(bool state)
        {
            State = state;
        }

        public bool State { get; private set; }
    }
}
