/*
 * Extension storage for Steam that exposes its status and reports failed legacy item upgrades.
 */
namespace Launcher.Extensions
{
    using System;

    public interface ISteamExtensionStorage : IExtensionStorage
    {
        SesStatus Status { get; }

        event EventHandler<SteamFailedUpgradeEventArgs> SteamLegacyItemsUpgradeFailed;
    }
}
