namespace Launcher.Steam.Servers
{
    using System;

    /// <summary>
    /// The downloadable content a server uses.
    /// </summary>
    [Flags]
    public enum Dlcs
    {
        Karts = 1,
        Helicopters = 2,
        Marksmen = 4,
        Zeus = 8,
        Apex = 16,
        Jets = 32,
        Argo = 64,
        Orange = 128,
        Tanks = 256
    }
}
