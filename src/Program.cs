/*
 * Starts the launcher process: it hooks assembly resolution and crash reporting, deletes old log
 * files and loads logging settings, then reads the command line to pick one of three paths. It
 * runs the game directly, relaunches itself with administrator rights when every running Steam
 * process is elevated, or opens the WPF user interface. Assemblies the runtime cannot find are
 * looked up in a Launcher folder beside the executable. Each lookup is written to a shared text
 * log that goes into every crash report saved by the two exception handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using log4net.Config;
using Utils;
using Application = System.Windows.Application;

namespace Launcher
{
    internal class Program
    {
        /// <summary>
        /// Gains one entry for each assembly the runtime could not find on its own; its text is
        /// attached to crash reports.
        /// </summary>
        private static readonly StringBuilder AssemblyResolutionLog = new StringBuilder();

        /// <summary>
        /// These fields are set in StartGui only to make their assemblies load.
        /// </summary>
        private static Type _sharedResourcesType;
        private static Type _utilsType;
        private static Type _presentationCoreType;
        private static Type _presentationFrameworkType;
        private static Type _presentationUIType;
        private static Type _uiAutomationType;
        private static Type _uiAutomationProviderType;
        private static Type _windowsBaseType;

        [STAThread]
        private static void Main(string[] args)
        {
            // The handlers are attached before RunLauncher runs, so assemblies it needs from the
            // Launcher folder can already be resolved and any failure is reported.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomainOnAssemblyResolve;
            AppDomain.CurrentDomain.UnhandledException += HandleUnhandledException;
            TaskScheduler.UnobservedTaskException += HandleUnobservedException;

            RunLauncher();
        }

        /// <summary>
        /// Kept out of Main and never inlined. The runtime compiles this method, and loads the
        /// assemblies it references, only when it is first called, which is after Main has attached
        /// the resolve handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RunLauncher()
        {
            try
            {
                var dirPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Arma 3 Launcher", "Logs");

                // Deletes files whose extension is a yyyy-MM-dd date or is .rpt; other files stay.
                // A missing folder makes GetFiles throw, and the catch below only traces that.
                foreach (var f in Directory.GetFiles(dirPath, "*.*"))
                {
                    var enUS = new CultureInfo("en-US");
                    var dateStr = (Path.GetExtension(f) ?? "").TrimStart('.');
                    DateTime date;

                    if (DateTime.TryParseExact(dateStr, "yyyy-MM-dd", enUS, DateTimeStyles.None, out date) || dateStr == "rpt")
                        File.Delete(f);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }

            {
                {
                    try
                    {
                        var assemblyDirectory2 = Path.GetDirectoryName(typeof(Program).Assembly.Location);
                        if (assemblyDirectory2 != null)
                        {
                            // Logging is set up only if Launcher\logger.xml exists beside the
                            // executable; ConfigureAndWatch also reloads it when the file changes.
                            var loggerPath = Path.Combine(assemblyDirectory2, "Launcher", "logger.xml");
                            if (File.Exists(loggerPath))
                            {
                                XmlConfigurator.ConfigureAndWatch(new FileInfo(loggerPath));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex);
                    }

                    // Runs outside both try blocks, so a failure in cleanup or logging never stops
                    // the launcher from starting.
                    HandleCommandLine();
                }
            }
        }

        #region Exception handling

        /// <summary>
        /// The runtime calls this for an assembly that normal probing did not find. The lookup and
        /// its outcome are appended to AssemblyResolutionLog, and returning null lets the load fail
        /// as usual.
        /// </summary>
        private static Assembly CurrentDomainOnAssemblyResolve(object sender, ResolveEventArgs e)
        {
            var assembly = ResolveAssembly(e);

            AssemblyResolutionLog.AppendFormat("Resolving {0}", e.Name).AppendLine();
            if (e.RequestingAssembly == null)
            {
                AssemblyResolutionLog.AppendFormat("    requested by: unknown").AppendLine();
            }
            else
            {
                AssemblyResolutionLog.AppendFormat("    requested by: {0} in {1}", e.RequestingAssembly, e.RequestingAssembly.Location).AppendLine();
            }

            if (assembly != null)
            {
                AssemblyResolutionLog.AppendFormat("    resolved to: {0} in {1}", assembly, assembly.Location).AppendLine();
            }
            else
            {
                AssemblyResolutionLog.AppendFormat("    not resolved").AppendLine();
            }

            AssemblyResolutionLog.AppendLine();

            return assembly;
        }

        /// <summary>
        /// Probes the Launcher folder in a fixed order. For a named culture it first tries
        /// Launcher\&lt;culture&gt;\&lt;name&gt;.dll and
        /// Launcher\&lt;culture&gt;\&lt;name&gt;\&lt;name&gt;.dll. Then it tries
        /// Launcher\&lt;name&gt;.dll, Launcher\&lt;name&gt;\&lt;name&gt;.dll and the same two paths
        /// under en-US. Example: Foo.resources with culture de-DE first tries
        /// Launcher\de-DE\Foo.resources.dll. The first file that exists is loaded, and any
        /// exception yields null.
        /// </summary>
        private static Assembly ResolveAssembly(ResolveEventArgs e)
        {
            try
            {
                var assemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (assemblyDirectory == null)
                {
                    return null;
                }

                var launcherPath = Path.Combine(assemblyDirectory, "Launcher");
                if (!Directory.Exists(launcherPath))
                {
                    return null;
                }

                var name = new AssemblyName(e.Name);
                string dllPath;
                // The invariant culture has an empty name, so culture-neutral assemblies skip the
                // culture folders.
                if (name.CultureInfo != null && !string.IsNullOrWhiteSpace(name.CultureInfo.Name))
                {
                    dllPath = Path.Combine(launcherPath, name.CultureInfo.Name, name.Name + ".dll");
                    if (File.Exists(dllPath))
                    {
                        return Assembly.UnsafeLoadFrom(dllPath);
                    }

                    dllPath = Path.Combine(launcherPath, name.CultureInfo.Name, name.Name, name.Name + ".dll");
                    if (File.Exists(dllPath))
                    {
                        return Assembly.UnsafeLoadFrom(dllPath);
                    }
                }

                dllPath = Path.Combine(launcherPath, name.Name + ".dll");
                if (File.Exists(dllPath))
                {
                    return Assembly.UnsafeLoadFrom(dllPath);
                }

                dllPath = Path.Combine(launcherPath, name.Name, name.Name + ".dll");
                if (File.Exists(dllPath))
                {
                    return Assembly.UnsafeLoadFrom(dllPath);
                }

                dllPath = Path.Combine(launcherPath, "en-US", name.Name + ".dll");
                if (File.Exists(dllPath))
                {
                    return Assembly.UnsafeLoadFrom(dllPath);
                }

                dllPath = Path.Combine(launcherPath, "en-US", name.Name, name.Name + ".dll");
                if (File.Exists(dllPath))
                {
                    return Assembly.UnsafeLoadFrom(dllPath);
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        private static void HandleUnobservedException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            SimpleCrashLogger.SaveCrashReport("Unobserved Exception", e.Exception, AssemblyResolutionLog.ToString());

            if (e.Exception != null)
            {
                LowLevelMessageBox.ShowError("Unexpected error occured:\n" + e.Exception.Message + "\n\nDetails are stored in a text file on your desktop.");
            }
        }

        private static void HandleUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Cancellations are not treated as crashes, so they get no report and no message.
            if (e.ExceptionObject is TaskCanceledException || e.ExceptionObject is OperationCanceledException)
            {
                return;
            }

            SimpleCrashLogger.SaveCrashReport("Unhandled Exception", e.ExceptionObject, AssemblyResolutionLog.ToString());

            var exception = e.ExceptionObject as Exception;
            // A thrown object that is not an Exception still gets a crash report, but no message
            // box.
            if (exception != null)
            {
                LowLevelMessageBox.ShowError("Unexpected error occured:\n" + exception.Message + "\n\nDetails are stored in a text file on your desktop.");
            }
        }

        #endregion Exception handling

        private static void HandleCommandLine()
        {
            // Set just before the main GUI starts, so a failure inside that GUI is rethrown
            // instead of opening a second GUI. Any earlier failure, including in the EULA GUI
            // path, falls back to a GUI with default arguments.
            var guiLauncherRestartedDueToError = false;
            try
            {
                var cmdLineParser = new ArmaStyleCommandLineToArgsParser();
                var cmdLineParametersWithExe = cmdLineParser.ParseCommandLine(Environment.CommandLine).ToList();
                // Index 0 is the executable path, which ElevateToSteamLevel needs to relaunch; the
                // processor gets only the real parameters.
                var cmdLineParameters = cmdLineParametersWithExe.Skip(1).ToList();

                var cmdLineProcessor = new LauncherCommandParametersProcessor();
                var cmdParameters = cmdLineProcessor.Parse(cmdLineParameters);

                // True means an elevated copy has been started, so this process just ends.
                if (ElevateToSteamLevel(cmdLineParametersWithExe))
                {
                    return;
                }

                if (cmdParameters.IsPresentNoLauncher)
                {
                    var serverParameterPresent = CmdLineParametersHelper.ParametersContainsServerParameter(cmdParameters.NonLauncherParameters);
                    var beUsePresent = cmdParameters.IsUseBattleEyeParameterPresent;

                    bool showBeEula;
                    try
                    {
                        showBeEula = Properties.Settings.Default.ShowBeEULA;
                    }
                    catch (Exception)
                    {
                        // If the settings cannot be read, the BattlEye EULA is treated as still to
                        // be shown.
                        showBeEula = true;
                    }

                    // The GUI opens instead of the game only when BattlEye is requested for a
                    // client rather than a server and the EULA flag is not cleared.
                    if (beUsePresent && !serverParameterPresent && showBeEula != false)
                    {
                        var eulaParam = InitArgs.FromParameter(cmdParameters);
                        StartGui(eulaParam);
                    }
                    else
                    {
                        var executor = new GameExecutor(new GameLocator(new GameLocatorSettingsFactory()));

                        GamePlatform platform;
                        // A 32-bit operating system always gets the 32-bit game, whatever
                        // parameters were passed.
                        if (cmdParameters.IsPresentWin32 || !Environment.Is64BitOperatingSystem)
                        {
                            platform = GamePlatform.Windows32;
                        }
                        else
                        {
                            platform = GamePlatform.Windows64;
                        }

                        executor.RunGame(cmdParameters.NonLauncherParameters, beUsePresent, BattlEyeLogMode.DisplayConsoleWindow, platform);
                    }
                }
                else
                {
                    EmergencyHandler.CheckAppConfig();
                    // A bare start, or a start with only the restart command, uses default GUI
                    // arguments.
                    var initArgs = cmdParameters.HasNoParameter || cmdParameters.HasOnlyRestartCommand
                        ? InitArgs.Default()
                        : InitArgs.FromParameter(cmdParameters);
                    guiLauncherRestartedDueToError = true;
                    StartGui(initArgs);
                }
            }
            catch (Exception)
            {
                if (!guiLauncherRestartedDueToError)
                {
                    StartGui(InitArgs.Default());
                }
                else
                {
                    throw;
                }
            }
        }

        private static bool ElevateToSteamLevel(List<string> cmdLineParametersWithExe)
        {
            try
            {
                // A relaunch happens only when at least one process named steam (any letter case)
                // is running and every one of them counts as elevated.
                var allSteamProcesses = Process.GetProcesses().Where(t => string.Equals(t.ProcessName, "steam", StringComparison.InvariantCultureIgnoreCase)).ToList();
                if (!allSteamProcesses.Any())
                {
                    return false;
                }

                var allSteamInstancesAreElevated = allSteamProcesses.All(IsElevated);
                if (!allSteamInstancesAreElevated)
                {
                    return false;
                }

                // The elevated copy carries this marker, so it never tries to relaunch itself
                // again.
                if (cmdLineParametersWithExe.Contains("restartAsPriviledged", StringComparer.InvariantCultureIgnoreCase))
                {
                    return false;
                }

                try
                {
                    // The copy gets restart restartAsPriviledged followed by the original
                    // parameters; the runas verb with shell execute asks Windows to start it with
                    // administrator rights.
                    var processResource = new ProcessStartInfo()
                    {
                        FileName = cmdLineParametersWithExe[0],
                        Arguments = "restart restartAsPriviledged " + string.Join(" ", cmdLineParametersWithExe.Skip(1)),
                        Verb = "runas",
                        UseShellExecute = true,
                    };
                    Process.Start(processResource);
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // Raised, for example, when the user declines the elevation prompt; the
                    // launcher then carries on without elevation.
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reading Handle opens the process. Win32 error 5, access denied, is taken to mean the
        /// process runs elevated; success or any other error returns false.
        /// </summary>
        public static bool IsElevated(Process process)
        {
            try
            {
                var unused = process.Handle;
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                if (ex.NativeErrorCode == 5)
                {
                    return true;
                }
            }

            return false;
        }

        private static void StartGui(InitArgs param)
        {
            // forcing some assemblies to be loaded into main domain
            _sharedResourcesType = typeof(SharedResources.ApplicationBase);
            _utilsType = typeof(Utils.LoggerUtils);
            _presentationCoreType = typeof(Clipboard);
            _presentationFrameworkType = typeof(Microsoft.Win32.FileDialog);
            _presentationUIType = typeof(FlowDocument);
            _uiAutomationType = typeof(System.Windows.Automation.AutomationEvent);
            _uiAutomationProviderType = typeof(System.Windows.Automation.Provider.IDockProvider);
            _windowsBaseType = typeof(PresentationTraceLevel);

            var app = new App(param);
            app.InitializeComponent();
            // Blocks until the WPF application shuts down.
            app.Run();
        }
    }
}
