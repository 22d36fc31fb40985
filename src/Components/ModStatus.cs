/*
 * Enumerates the states a mod can be in. Values are set explicitly, and two members are marked
 * Obsolete.
 */
namespace Launcher.Components
{
    using System;

    public enum ModStatus
    {
        Ok = 0,

        Busy = 1,
        Corrupted = 2,
        UpdateAvailable = 3,
        [Obsolete]
        InstallationQueued = 4,
        Listed = 5,

        [Obsolete]
        InstallationQueuedListed = 6,

        NotReady = 7,
        DependenciesMissing = 8,
    }
}
