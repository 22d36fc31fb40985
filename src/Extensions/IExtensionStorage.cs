/*
 * Contract for one source of extensions. It exposes its extensions and owner, raises events for
 * synchronized mods, installs and list changes, and can remove, repair and check extensions. It is
 * started with RunAsync and stopped with Shutdown. Through IAsyncPreloadable it also restores and
 * saves its state as a string.
 */
namespace Launcher.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Models;
    using Utils;

    public interface IExtensionStorage : IAsyncPreloadable
    {
        event EventHandler<ModSynchronizedArgs> ModSynchronized;
        event EventHandler<ModSynchronizedArgs> ModInstalled;
        event EventHandler ExtensionListChanged;

        IExtensionManager Owner { get; set; }
        bool CanRepairExtension { get; }
        bool CanRemoveExtension { get; }

        IEnumerable<ExtensionInfo> Extensions { get; }

        /// <summary>
        /// Write-only: the storage is told whether the game is running but does not expose that
        /// value.
        /// </summary>
        bool IsArmaRunning { set; }

        void RequestExtensionListUpdate();

        void RemoveExtension(
                [NotNull]
                ExtensionInfo extension);

        void RepairExtension(
                [NotNull]
                ExtensionInfo extension);

        IModIntegrityCheckerResult CheckExtensionIntegrity(
            [NotNull]
            ExtensionInfo extension);

        bool IsPreloaded { get; }
        bool IsRunning { get; }

        Task RunAsync();

        event EventHandler Started;
        void Shutdown();
    }
}
