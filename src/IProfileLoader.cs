using System;
using System.Collections.Generic;

namespace Launcher
{
    /// <summary>
    /// Lists the game's player profiles and reports changes to them.
    /// </summary>
    internal interface IProfileLoader
    {
        event EventHandler ProfileListChanged;

        /// <summary>
        /// The profiles folder used when the Profiles setting is on.
        /// </summary>
        string CustomProfileFolder { get; set; }

        IEnumerable<string> LoadAllProfiles();

        /// <summary>
        /// Starts watching the profile folders.
        /// </summary>
        void Initialize();
    }
}
