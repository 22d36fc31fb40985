/*
 * Records the file name and argument string used to start the game process.
 */
namespace Launcher
{
    using System;

    public class GameProcessStartedEventArgs : EventArgs
    {
        public string FileName { get; set; }

        public string Arguments { get; set; }
    }
}
