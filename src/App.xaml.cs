/*
 * Sets up and starts the launcher's WPF application. The constructor applies the saved UI culture,
 * attaches handlers for exit, unhandled exceptions and repeat launches, and logs the version.
 * OnStartup claims the single instance, reloads both settings stores (deleting a corrupted
 * user.config and restarting), and checks next to the executable for configured files or folders
 * that turn off hardware acceleration. It then registers known JSON types and runs base startup.
 * Finally it either starts the game straight after the BattlEye EULA dialog or opens MainWindow.
 * The explicit IApp members forward to the base Application.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Launcher.Configuration;
using Launcher.Extensions;
using Launcher.Properties;
using log4net;
using SharedResources;
using Utils;
using Utils.IO;

namespace Launcher
{
  /// <summary>
  /// Interaction logic for App.xaml
  /// </summary>
  public partial class App : ApplicationBase, IApp
  {
    private const string ConfigHwaBlockingFiles = "HwaBlockingFiles";
    private const string ConfigHwaBlockingDirectories = "HwaBlockingDirectories";
    /// <summary>
    /// Entries are split on ';' with empty entries dropped, so "a.txt;;b" yields "a.txt" and "b".
    /// </summary>
    private static readonly char[] FileSystemEntrySeparators = {';'};

    /// <summary>
    /// OnStartup may set DisableHwAcceleration here before the same object is handed to MainWindow.
    /// </summary>
    private readonly InitArgs _initArgs;

    public App(InitArgs initArgs)
      : base("Arma 3 Launcher", "bis_arma3Launcher")
    {
      _initArgs = initArgs;
      // Runs before OnStartup creates any window, so the window is built under the chosen UI
      // culture.
      SetCulture();
      Exit += App_Exit;
      AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException_ShowWindow;
      TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;
      // Runs when a repeat launch detects a running instance.
      AnotherInstanceAlreadyRunning += App_AnotherInstanceAlreadyRunning_CheckServerInvite;
      Logger.Info("WELCOME TO GAME LAUNCHER");
      Logger.InfoFormat("Version: {0}", GetVersion());
    }

    /// <summary>
    /// Handler for subsequent app launches.
    /// Checks if launched via steam invite.
    /// </summary>
    private void App_AnotherInstanceAlreadyRunning_CheckServerInvite(object sender, InstanceAlreadyRunningEventArgs args)
    {
      // Failures are only logged, so a second launch never surfaces an error here.
      try
      {
        Logger.Info("Handling Steam invite...");
        var comClient = new LauncherComClient();
        // "." targets the local machine, where the already running launcher is asked to take focus
        // before the invite is examined.
        comClient.Connect(".");
        comClient.SendFocus();

        SteamInviteHandler.CheckAndHandle();
      }
      catch (Exception ex)
      {
        Logger.Error(ex);
      }
    }

    protected override void OnExit(ExitEventArgs e)
    {
      // Released before base exit processing so the instance lock is not held while the process
      // shuts down.
      base.DisableSingleInstance();
      base.OnExit(e);
    }

    protected override void OnStartup(StartupEventArgs e)
    {
      Logger.Info("App startup...");
      var args = Environment.GetCommandLineArgs();

      // Done first, so a repeat launch is handed to the already-running-instance handler before
      // any settings are touched.
      EnsureOneInstance();

      Logger.Info("Loading .NET settings...");
      try
      {
        Settings.Default.Reload();

        // Without calls to enumerate settings we will not get any configuration error exceptions on Reload.
        Settings.Default.Properties.OfType<SettingsProperty>().Select(t => t.Name + " = " + Settings.Default[t.Name])
          .ToList();
        
        // The preset store is forced through the same enumeration so its configuration errors also
        // surface here.
        PresetSettings.Default.Reload();
        PresetSettings.Default.Properties.OfType<SettingsProperty>().Select(t => t.Name + " = " + PresetSettings.Default[t.Name]).ToList();
      }
      catch (ConfigurationException ex)
      {
        // The broken file's path is read from the inner exception of the caught error.
        var configFilename = ((ConfigurationException)(ex.InnerException)).Filename;
        // The user is told about the corruption before any deletion is attempted.
        WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.ConfigurationCorruptedEarly);
        var deleted = false;
        try
        {
          // Only a per-user settings file is deleted, so a broken application-level config is left
          // alone and the error is rethrown instead of restarting.
          if (configFilename != null && configFilename.EndsWith("user.config"))
          {
            File.Delete(configFilename);
            deleted = true;
          }
        }
        catch (Exception ex1)
        {
          Logger.Fatal(ex1);
        }

        // A bare throw keeps the original exception and stack when nothing could be deleted.
        if (!deleted)
          throw;

        // Released first so the relaunched process is not blocked by the single-instance check;
        // the same arguments are passed on with a dedicated exit code.
        base.DisableSingleInstance();
        Current.RestartAndExit(string.Join(" ", e.Args), (int)LauncherExitCodes.InvalidConfigForcedRestart);
      }

      // The first element of GetCommandLineArgs is the executable path; blockers are looked up in
      // its directory.
      var executableFile = new FileInfo(args[0]);
      var isHwAccelerationBlockerPresent = IsHwAccelerationBlockerPresent(executableFile);
      if (isHwAccelerationBlockerPresent)
      {
        // Must be set before MainWindow is constructed below, since the window receives these
        // arguments.
        _initArgs.DisableHwAcceleration = true;

        Logger.InfoFormat("Disable hardware acceleration flag is set. WPF hardware acceleration will be disabled.");
      }

      Logger.Info("Setup serialization helper...");
      // Registered before base startup and before any window can serialize data.
      JsonSerializerHelper.KnownTypes.AddRange<Type>(SerializationHelper.GetKnownTypes());

      /////////////////////////////////////////////////

      Logger.Info("Base app startup...");
      base.OnStartup(e);

      var noLauncher = _initArgs.NoLauncherUseBE;
      if (noLauncher)
      {
        Logger.Info("Showing BE EULA and skipping Launcher...");
        try
        {
          IWpfRenderFacade wpfRenderFacade = new RenderFacade();
          wpfRenderFacade.SetSotwareRenderMode();

          // Keeps the app alive after the EULA window closes; Shutdown is then called explicitly
          // once the game has been started.
          ShutdownMode = ShutdownMode.OnExplicitShutdown;
          var beOptionAutomaticallyAgreed = BattlEyeEulaHelper.ShowBattlEyeEula(null, true);

          var executor = new GameExecutor(new GameLocator(new GameLocatorSettingsFactory()));
          // 32-bit is chosen when the Win32 flag is present or the OS is not 64-bit; e.g. a 64-bit
          // OS without the flag gives Windows64.
          var detectedPlatform = _initArgs.IsPresentWin32 || !Environment.Is64BitOperatingSystem
            ? GamePlatform.Windows32
            : GamePlatform.Windows64;
          executor.RunGame(_initArgs.ExtraCommandLineArgs, beOptionAutomaticallyAgreed,
            BattlEyeLogMode.DisplayConsoleWindow, detectedPlatform);
          Shutdown();
        }
        catch (Exception ex)
        {
          // On any failure here the exception is logged, no window is opened and the app shuts
          // down.
          Logger.Error(ex);
          Shutdown();
        }
      }
      else
      {
        Logger.Info("Going to construct app window...");
        MainWindow = new MainWindow(_initArgs);
        MainWindow.Show();
      }
    }

    /// <summary>
    /// Checks if hw acceleration should be disabled.
    /// </summary>
    private bool IsHwAccelerationBlockerPresent(FileInfo appExecutable)
    {
      var executableDirectory = appExecutable.Directory;
      Trace.Assert(executableDirectory != null, "Application directory information is missing.");

      // A missing setting is treated as an empty list, so no files are checked; the first existing
      // file returns true.
      var disableHwAccelerationFileNames = (Config.HwaBlockingFiles ?? "").Split(FileSystemEntrySeparators, StringSplitOptions.RemoveEmptyEntries);
      foreach (string disableHwAccelerationFileName in disableHwAccelerationFileNames)
      {
        try
        {
          var blockerPath = Path.Combine(executableDirectory.FullName, disableHwAccelerationFileName);
          if (File.Exists(blockerPath))
          {
            Logger.InfoFormat("Blocker for HW acceleration has been found: {0}", blockerPath);
            return true;
          }
        }
        catch (Exception ex)
        {
          // Wraps Path.Combine exceptions.
          Logger.Error(ex);
        }
      }

      // Directories are checked only when no blocker file was found.
      var disableHwAccelerationDirectoryNames = (Config.HwaBlockingDirectories ?? "").Split(FileSystemEntrySeparators, StringSplitOptions.RemoveEmptyEntries);
      foreach (string directoryName in disableHwAccelerationDirectoryNames)
      {
        try
        {
          var directoryPath = Path.Combine(executableDirectory.FullName, directoryName);
          if (Directory.Exists(directoryPath))
          {
            Logger.InfoFormat("Blocker for HW acceleration has been found: {0}", directoryPath);
            return true;
          }
        }
        catch (Exception ex)
        {
          // A bad entry is logged and skipped so the remaining entries are still checked.
          Logger.Error(ex);
        }
      }

      return false;
    }

    private void CurrentDomain_UnhandledException_ShowWindow(object sender, UnhandledExceptionEventArgs e)
    {
      ShowUnhandledExceptionWindow(e.ExceptionObject);
    }

    private void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
    {
      ShowUnhandledExceptionWindow(e.Exception);
    }

    private void ShowUnhandledExceptionWindow(object exceptionObject)
    {
      // Marshals to the UI thread because these events can arrive on worker or finalizer threads;
      // a null exception object shows nothing.
      Dispatcher.Invoke(() =>
      {
        if (exceptionObject != null)
        {
          var win = new UnhandledExceptionWindow(exceptionObject.ToString());
          win.ShowDialog();
        }
      });
    }

    private void App_Exit(object sender, ExitEventArgs e)
    {
      try
      {
        // avoid first run mode in case the app crashes right after launch
        Settings.Default.LastRun = DateTime.Now.AddSeconds(-20);
        // Save errors are only logged so that exit still completes.
        Settings.Default.Save();
      }
      catch (Exception ex)
      {
        Logger.Error(ex);
      }
    }

    private void SetCulture()
    {
      try
      {
        // The stored language is lowercased before lookup; an unknown name falls back to English.
        var currentLanguage = Settings.Default.CurrentLanguage.ToLowerInvariant();

        if (!SetCulture(currentLanguage))
        {
          Logger.WarnFormat("GetSpecificCulture is null. Setting to english. [lang]={0}", currentLanguage);
          SetFallbackCulture();
        }
      }
      catch (Exception ex)
      {
        Logger.Error("Error occured while setting UI thread culture.");
        Logger.Error(ex);
        // The fallback is guarded separately so culture errors can never stop construction.
        try
        {
          SetFallbackCulture();
        }
        catch (Exception ex2)
        {
          Logger.Error("Error occured while setting UI thread fallback culture.");
          Logger.Error(ex2);
        }
      }
    }

    private void SetFallbackCulture()
    {
      // Stores "English" back into the settings and applies it; whether that lookup succeeds is
      // not checked.
      var fallBackLanguage = Settings.Default.CurrentLanguage = "english".UppercaseFirst();
      SetCulture(fallBackLanguage);
    }

    private bool SetCulture(string lang)
    {
      // The UI culture is changed only when a culture is found, and the return value reports that.
      var cultureInfo = Utils.Localization.GetSpecificCulture(lang);
      if (cultureInfo != null)
        Thread.CurrentThread.CurrentUICulture = cultureInfo;

      return cultureInfo != null;
    }

    //
    // IApp interface
    //

    public string GetVersion()
    {
      try
      {
        var fileVersion = new Version(FileVersionInfo.GetVersionInfo(Assembly.GetAssembly(GetType()).Location).FileVersion);
        return string.Format("{0}.{1}.{2}", fileVersion.Major, fileVersion.Minor, fileVersion.Build*1000 + fileVersion.Revision);
      }
      catch (Exception ex)
      {
        // Returns a message instead of throwing, so the constructor's version log cannot fail.
        return "Unable to get version: " + ex.Message;
      }
    }

    public void Restart()
    {
      // Released before relaunching so the new process can claim the single instance.
      base.DisableSingleInstance();

      ApplicationExtension.Restart(this);
    }

    /// <summary>
    /// The explicit IApp members expose the Application members through the interface unchanged.
    /// </summary>
    WindowCollection IApp.Windows
    {
      get { return Windows; }
    }

    Window IApp.MainWindow
    {
      get { return MainWindow; }
    }

    void IApp.Shutdown()
    {
      Shutdown();
    }

    void IApp.Shutdown(int v)
    {
      Shutdown(v);
    }

    object IApp.TryFindResource(object v)
    {
      return TryFindResource(v);
    }

    void IApp.DisableSingleInstance()
    {
      base.DisableSingleInstance();
    }

    protected override void LogAdditionalStartupInfo(ILog logger)
    {
      base.LogAdditionalStartupInfo(logger);

      try
      {
        // Check app id file.
        if (File.Exists("steam_appid.txt"))
        {
          var appId = File.ReadAllText("steam_appid.txt");
          Logger.InfoFormat("Steam App Id in file: '{0}'", appId);
        }
        else
        {
          Logger.InfoFormat("Steam App Id file not found");
        }

        // Check env var.
        var envVarAppId = Environment.GetEnvironmentVariable("SteamAppId");
        Logger.InfoFormat("SteamAppId environment variable: '{0}'", envVarAppId ?? "-");
      }
      catch (Exception ex)
      {
        // Lookup errors are logged as warnings and do not interrupt startup logging.
        Logger.WarnFormat("Error detecting current app id: {0}", ex);
      }
    }
  }
}
