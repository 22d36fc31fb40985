/*
 * Describes one analytics event sent once the launcher view has loaded. It holds window placement,
 * work-area size, DPI scale, culture names and several launcher settings. The Event attribute on
 * the class gives the event name, and each property's Parameter attribute gives the key its value
 * is reported under. The static Create factory fills the properties from its arguments, except the
 * three culture names, which it reads from CultureInfo at the moment of the call. Boolean inputs
 * are stored as AnalyticsBool values rather than plain bool.
 */
using System.Globalization;
using System.Security.Principal;
using System.Windows;
using System.Windows.Threading;
using Utils;

namespace Launcher.Statistics.Events
{
    /// <summary>
    /// Create is the only code shown that fills the culture properties; an instance built by
    /// setting properties directly leaves them null.
    /// </summary>
    [Event("launcherViewLoaded")]
    internal class LauncherViewLoaded : AnalyticsEventBase
    {
        /// <summary>
        /// Window position and size are stored exactly as the caller passes them; Create does no
        /// rounding and no scaling by the DPI value.
        /// </summary>
        [Parameter("num_launcher_win_top")]
        public float WindowTop { get; set; }

        [Parameter("num_launcher_win_left")]
        public float WindowLeft { get; set; }

        [Parameter("num_launcher_win_width")]
        public float WindowWidth { get; set; }

        [Parameter("num_launcher_win_height")]
        public float WindowHeight { get; set; }


        [Parameter("num_workarea_width")]
        public float WorkAreaWidth { get; set; }

        [Parameter("num_workarea_height")]
        public float WorkAreaHeight { get; set; }

        /// <summary>
        /// Unlike the float geometry fields this is a double, copied unchanged from the dpiScale
        /// argument, so 1.25 stays 1.25.
        /// </summary>
        [Parameter("num_workarea_dpi_scale")]
        public double ScreenDpiScale { get; set; }

        [Parameter("flag_launcher_win_max")]
        public AnalyticsBool WindowMaximized { get; set; }

        [Parameter("name_default_page")]
        public string DefaultPage { get; set; }


        [Parameter("name_culture_current_ui")]
        public string CurrentUICulture { get; set; }

        [Parameter("name_culture_current")]
        public string CurrentCulture { get; set; }

        [Parameter("name_culture_installed")]
        public string InstalledUICulture { get; set; }

        [Parameter("flag_safe_mode")]
        public AnalyticsBool SafeModeEnabled { get; set; }

        [Parameter("flag_hw_acceleration_disabled")]
        public AnalyticsBool HardwareAccelerationDisabled { get; set; }

        [Parameter("text_launcher_parent_process")]
        public string ParentProcessName { get; set; }

        [Parameter("num_dotnet45_release")]
        public int DotNet45Release { get; set; }

        [Parameter("name_theme")]
        public string Theme { get; set; }

        [Parameter("flag_minimize_to_tray")]
        public AnalyticsBool MinimizeToTray { get; set; }

        

        /// <summary>
        /// The userDebugMode argument sets SafeModeEnabled. minimizeToTray goes through the
        /// ToAnalyticsBool extension, while the other flags are mapped with a ternary to
        /// AnalyticsBool.True or AnalyticsBool.False.
        /// </summary>
        public static LauncherViewLoaded Create(string defaultPage, double dpiScale, float workAreaWidth,
                                                float workAreaHeight,
                                                float windowLeft, float windowTop, float windowWidth,
                                                float windowHeight, bool isWindowMaximized, bool userDebugMode,
                                                bool hardwareAccelerationDisabled,
                                                string parentProcessName,
                                                string osVersion, int net45Release,
                                                string activeTheme,
                                                bool minimizeToTray)
        {
            // CultureInfo.ToString yields the culture name, such as "en-US". CurrentCulture and
            // CurrentUICulture are those of the calling thread, while InstalledUICulture is the
            // operating system's installed UI culture.
            return new LauncherViewLoaded
                {
                    WorkAreaWidth = workAreaWidth,
                    WorkAreaHeight = workAreaHeight,
                    WindowLeft = windowLeft,
                    WindowTop = windowTop,
                    WindowWidth = windowWidth,
                    WindowHeight = windowHeight,
                    WindowMaximized = isWindowMaximized ? AnalyticsBool.True : AnalyticsBool.False,
                    CurrentCulture = CultureInfo.CurrentCulture.ToString(),
                    CurrentUICulture = CultureInfo.CurrentUICulture.ToString(),
                    InstalledUICulture = CultureInfo.InstalledUICulture.ToString(),
                    DefaultPage = defaultPage,
                    Theme = activeTheme,
                    ScreenDpiScale = dpiScale,
                    SafeModeEnabled = userDebugMode ? AnalyticsBool.True : AnalyticsBool.False,
                    HardwareAccelerationDisabled = hardwareAccelerationDisabled ? AnalyticsBool.True : AnalyticsBool.False,
                    ParentProcessName = parentProcessName,
                    DotNet45Release = net45Release,
                    MinimizeToTray = minimizeToTray.ToAnalyticsBool()
                };
        }
    }
}
