/*
 * Gives the window and its pages the child view models and services (extensions, presets,
 * statistics, themes, the progress bar), read-only flags on Steam, safe mode and hardware
 * acceleration, the current page, the two play commands, the setup and shutdown calls, and events
 * asking the window to close, minimize or restore itself.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Launcher.Extensions;
using Launcher.Extensions.ViewModels;
using Launcher.Statistics;

namespace Launcher.ViewModels
{
    /// <summary>
    /// What the main window and its pages use of the launcher's view model.
    /// </summary>
    internal interface ILauncherViewModel : INotifyPropertyChanged
    {
        event EventHandler RequestClose;

        event EventHandler RequestMinimize;

        event EventHandler RequestUnminimize;

        ExtensionManagementViewModel ExtensionManagementViewModel { get; }

        MainProgressBarViewModel MainProgressBarViewModel { get; }

        VisualThemeViewModel ActiveTheme { get; }

        IExtensionManager ExtensionManager { get; }

        IPresetsViewModel PresetsViewModel { get; }

        IStatisticsFacade Statistics { get; }

        bool FirstTimeInitInProgress { get; }

        bool IsSteamInitialized { get; }

        bool IsSteamOnline { get; }

        bool IsSteamRunning { get; }

        /// <summary>
        /// The only property callers can set; every other property here is read-only through this
        /// interface.
        /// </summary>
        bool IsAppActive { get; set; }

        bool IsSafeModeEnabled { get; }

        bool IsWpfHardwareAccelerationDisabled { get; }

        MainViewMode MainViewMode { get; }

        ICommand PlayGame { get; }

        ICommand PlayArmaWithPreset { get; }

        void PreInit();

        void Init();

        void SetupNavigation();

        Task ViewLoadedAsync();

        void Shutdown();
    }
}
