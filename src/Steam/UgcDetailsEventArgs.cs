/*
 * Carries the file details list of a Steam details result, keeping the same list reference.
 */
using System;
using System.Collections.Generic;

using SteamLayerWrap;

namespace Launcher.Steam
{
    public class UgcDetailsEventArgs : EventArgs
    {
        public UgcDetailsEventArgs(UGCDetailsArgs args)
        {
            Details = args.List;
        }

        public List<SteamFileInfoWrap> Details { get; private set; }
    }
}
