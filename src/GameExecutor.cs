/*
 * Launches the game, either directly or through the BattlEye launcher, and tracks whether game
 * processes are running. RunGame starts the chosen executable. In the launcher case, a background
 * task reads status bytes and length-prefixed messages from the launcher's redirected output and,
 * on LaunchingGame, polls for the new game process. Tracked game processes sit in a locked list
 * that their Exited handler shrinks, while a five-second polling loop started by Init catches the
 * case where no game or BattlEye process remains. IsGameRunning becomes false only through
 * FireGameNotRunningEvent, under a shared lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;
using log4net;
using Utils;

namespace Launcher
{
    /// <summary>
    ///     Handles all interaction with the game process and it's running state + families like BattlEye.
    /// </summary>
    public class GameExecutor : IGameExecutor
    {
        /// <summary>
        /// Upper bound, in milliseconds, that CloseGameInstancies waits for each process after
        /// asking it to close, before killing it.
        /// </summary>
        private const int WaitForGameExitTimeoutMs = 5000;

        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        private readonly IGameLocator _locator;
        /// <summary>
        /// Game processes watched through their Exited event. Every access goes through Do, so the
        /// exit handler, the BattlEye reader task and Init don't touch the list at once.
        /// GrabGameProcessAsync uses it to tell known processes from the one BattlEye just started.
        /// </summary>
        private readonly LockedWrapper<List<Process>> _gameProcesses = new LockedWrapper<List<Process>>(new List<Process>());
        /// <summary>
        /// Serializes the check-and-clear of IsGameRunning, which is reached from the polling loop
        /// and from the exit handler on different threads, so the false transition is raised once.
        /// </summary>
        private readonly object _gameMonitorLock = new object();
        /// <summary>
        /// Created unstarted and started by Init, so a second Init makes Task.Start throw. The
        /// wrapped method is async void, so the task itself completes at the first await and the
        /// loop continues as continuations.
        /// </summary>
        private readonly Task _gameMonitorTask;

        /// <summary> Gets whether the game process is running. </summary>
        public bool IsGameRunning { get; private set; }

        /// <summary> Fired when the running state of the game changed. </summary>
        public event EventHandler<GameStateChangedArgs> IsGameRunningChanged;

        /// <summary> Fired when the associated game process exited. </summary>
        public event EventHandler<GameProcessExitEventArgs> GameProcessExited;

        /// <summary> Fired when the BattlEye status has been changed. </summary>
        public event EventHandler<BattlEyeEventArgs> BattlEyeStatusChanged;

        /// <summary> Called after a process was just started, just after the actual game process is. </summary>
        public event EventHandler<GameProcessStartedEventArgs> GameProcessStarted;

        /// <summary> The last parameters used to run the game. </summary>
        public string LastParameters { get; private set; }
        /// <summary>
        /// Platform of the last RunGame call, reused together with LastParameters for a re-run.
        /// </summary>
        public GamePlatform LastPlatform { get; set; }

        /// <summary> The BattlEye process instance, if any. </summary>
        public Process BattlEyeProcess { get; private set; }

        /// <summary> Fired when the BattlEye process instance is changed. </summary>
        public event EventHandler BattlEyeProcessChanged;

        public GameExecutor([NotNull] IGameLocator locator)
        {
            if (locator == null) throw new ArgumentNullException("locator");
            _locator = locator;
            _gameMonitorTask = new Task(GameProcessMonitoring, TaskCreationOptions.LongRunning);
        }

        /// <summary>
        /// Runs forever. Every five seconds it looks up game processes (filtered as in
        /// FindGameProcesses) and BattlEye launcher processes by name and passes them all to
        /// FireGameNotRunningEvent. An exception in one round is logged and the next round still
        /// runs.
        /// </summary>
        async void GameProcessMonitoring()
        {
            while (true)
            {
                try
                {
                    var gameProcesses = FindGameProcesses();
                    var battlEyeProcesses = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(_locator.Settings.BattlEyeExecutableName));

                    // Only the empty case has an effect here. This loop never sets IsGameRunning
                    // to true; Init and RunGame do that.
                    FireGameNotRunningEvent(gameProcesses.Concat(battlEyeProcesses));
                }
                catch (Exception exc)
                {
                    Logger.Warn(exc);
                }

                await Task.Delay(TimeSpan.FromSeconds(5));
            }
        }

        /// <summary>
        /// Moves IsGameRunning from true to false and raises IsGameRunningChanged when given a null
        /// or empty sequence. A non-empty sequence, or a state that is already false, changes
        /// nothing. Example: the last tracked game exits, the exit handler passes the now empty
        /// list, and true becomes false with one event.
        /// </summary>
        void FireGameNotRunningEvent(IEnumerable<Process> gameProcesses)
        {
            lock (_gameMonitorLock)
            {
                if (gameProcesses == null || !gameProcesses.Any())
                {
                    if (IsGameRunning)
                    {
                        IsGameRunning = false;
                        IsGameRunningChanged.Raise(this, new GameStateChangedArgs(IsGameRunning));
                    }
                }
            }
        }

        /// <summary> Executes the startup task. </summary>
        public void Init()
        {
            // Starts polling first. The lookup below then adopts game processes that were running
            // before the launcher, so their exits are reported too.
            _gameMonitorTask.Start();

            var processes = FindGameProcesses();
            if (processes.Length == 0)
            {
                return;
            }
            // Set here without raising IsGameRunningChanged.
            IsGameRunning = true;

            foreach (var proc in processes)
            {
                try
                {
                    // A failure on one process is logged, and the remaining processes are still
                    // monitored.
                    MonitorGameProcess(proc);
                }
                catch (Exception exc)
                {
                    Logger.Warn(exc);
                }
            }
        }

        /// <summary> Gets whether the game process is started in the current user session. </summary>
        /// <returns> True if the game process is started in the current user session; Otherwise False. </returns>
        public bool GetRunningGameInstanciesInCurrentSession()
        {
            // Server and buldozer instances are already removed by FindGameProcesses, so they
            // don't count.
            var processes = this.FindGameProcesses();
            return processes.Any(process => process.SessionId == Process.GetCurrentProcess().SessionId);
        }

        /// <summary> Closes all games instancies running in the current session. </summary>
        /// <returns> True on success; otherwise, False. </returns>
        public bool CloseGameInstancies()
        {
            try
            {
                // Game processes in other user sessions are left untouched.
                var currentSessionGameProcesses = this.FindGameProcesses().Where(process => process.SessionId == Process.GetCurrentProcess().SessionId).ToList();
                if (!currentSessionGameProcesses.Any())
                    return true;

                // Try to gracefully close the game processes
                foreach (var process in currentSessionGameProcesses)
                {
                    // CloseMainWindow returns false when the process has no main window or the
                    // close message can't be sent. The process is then killed and false is
                    // returned at once, so any later processes in the list are not handled.
                    if (!process.CloseMainWindow())
                    {
                        process.Kill(); // Force kill if failed to close
                        return false;
                    }

                    // Wait for process to exit
                    if (!process.WaitForExit(WaitForGameExitTimeoutMs))
                    {
                        // The process is still running after WaitForGameExitTimeoutMs, so it is
                        // killed, and the result is false even if the kill works.
                        process.Kill(); // Force kill if not exited in specified timeout
                        return false;
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                // Any exception ends here, such as Kill on a process that already exited, and the
                // method returns false.
                Logger.Error("Unable to kill the game process:", exc);
            }

            return false;
        }


        /// <summary>
        /// Collects processes named after the 32-bit and 64-bit executables from settings, skipping
        /// any name that is empty or whitespace. Processes in other sessions are only logged, not
        /// removed. A WMI query then reads each match's command line and drops those containing
        /// -server or -buldozer, ignoring case. If the query fails, the unfiltered list is
        /// returned.
        /// </summary>
        private Process[] FindGameProcesses()
        {
            var p1 = !string.IsNullOrWhiteSpace(_locator.Settings.GameExecutableName)
                        ? Process.GetProcessesByName(Path.GetFileNameWithoutExtension(_locator.Settings.GameExecutableName))
                        : Enumerable.Empty<Process>();
            var p2 = !string.IsNullOrWhiteSpace(_locator.Settings.GameExecutableName64)
                         ? Process.GetProcessesByName(Path.GetFileNameWithoutExtension(_locator.Settings.GameExecutableName64))
                         : Enumerable.Empty<Process>();
            var processes = p1.Concat(p2).ToList();

            try
            {
                int currentSessionID = Process.GetCurrentProcess().SessionId;
                var processesInDifferentSession =
                    processes.Where(p => p.SessionId != currentSessionID).ToList();
                processesInDifferentSession.ForEach(
                    pid => Logger.InfoFormat("Game 3 process id = {0} is running in a different session {1}", pid.Id, pid.SessionId)
                    );
            }
            catch (Exception e)
            {
                Logger.Warn(e);
            }

            try
            {
                // WMI's Name property holds the file name with its extension, unlike
                // GetProcessesByName above. The settings values are therefore used whole, escaped
                // for the quoted literal.
                var gameParameter = string.Format("select ProcessId,CommandLine from Win32_Process where Name='{0}' OR Name='{1}'",
            EscapeWql(_locator.Settings.GameExecutableName), EscapeWql(_locator.Settings.GameExecutableName64));
                var searcher = new ManagementObjectSearcher(gameParameter);
                var ret = searcher.Get();
                // From the few running game processes instructed to ignore this param, assemble a list of pids.
                var idsOfProcessesWithIgnoredParam = ret.Cast<ManagementObject>()
                    .Select(retObject => new { pid = (uint)retObject["ProcessId"], retObject })
                    .Select(a => new { a.pid, commandLine = (string)a.retObject["CommandLine"] })
                    .Where(a => a.commandLine != null && (a.commandLine.IndexOf("-buldozer", StringComparison.InvariantCultureIgnoreCase) > -1 || a.commandLine.IndexOf("-server", StringComparison.InvariantCultureIgnoreCase) > -1))
                    .Select(a => a.pid)
                    .ToHashSet();

                // Remove any game process containing -server or -buldozer
                processes.RemoveAll(p => idsOfProcessesWithIgnoredParam.Contains((uint)p.Id));
            }
            catch (Exception e)
            {
                Logger.Warn(e);
            }

            return processes.ToArray();
        }

        /// <summary>
        /// Fits a value inside a single-quoted WQL string: each backslash is doubled and each
        /// single quote gets a backslash, so a'b.exe becomes a\'b.exe. Null stays null.
        /// </summary>
        static string EscapeWql(string value)
        {
            return value == null ? null : value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        ///     Re-run the game using the last user's given parameters.
        /// </summary>
        public RunError ReRunGameWithLastParametersWithoutBattlEye()
        {
            return RunGame(LastParameters, false, BattlEyeLogMode.DisplayConsoleWindow, LastPlatform);
        }

        /// <summary> Runs the game. </summary>
        /// <param name="parameters"> The command line parameters. </param>
        /// <param name="useBattlEye"> True to use the BE launcher; otherwise, False. </param>
        /// <param name="battlEyeLogMode"></param>
        /// <param name="platform"> The platform (x86, x64). </param>
        /// <returns> A <see cref="RunError" /> value indicating the operation result. </returns>
        public RunError RunGame(string parameters, bool useBattlEye, BattlEyeLogMode battlEyeLogMode, GamePlatform platform)
        {
            // Mode flag for the BattlEye launcher: "0" for DisplayConsoleWindow, "1" for any other
            // mode.
            string battlEyeLogModeParam = battlEyeLogMode == BattlEyeLogMode.DisplayConsoleWindow ? "0" : "1";
            // Kept before the BattlEye prefix is added, so the elevation fallback can rebuild the
            // arguments without prefixing them twice.
            string originalUserParameters = parameters;

            // Stored before any validation, so even a call that later fails is what a re-run
            // repeats.
            LastParameters = parameters;
            LastPlatform = platform;

            var wasElevated = false;
            if (useBattlEye)
            {
                // Check if the -server parameter was given.
                // If so, avoid using BattlEye since it'll be pointless
                var serverParamExists = CmdLineParametersHelper.ParametersContainsServerParameter(parameters);

                // A server start never goes through BattlEye, even when the caller asks for it.
                useBattlEye &= !serverParamExists;
            }

            var locatorResult = _locator.GetGameExecutablePath();
            if (locatorResult.RunError != RunError.Ok)
                return locatorResult.RunError;

            // Any platform other than Windows32 uses the 64-bit executable path.
            var gameExecutablePath = platform == GamePlatform.Windows32 ? locatorResult.GameExecutablePath : locatorResult.GameExecutablePath64;

            if (!File.Exists(gameExecutablePath))
                return RunError.GameExecutableNotFound;

            if (useBattlEye && !File.Exists(locatorResult.BattlEyeExecutablePath))
                return RunError.BEExeNotFound;

            string executablePath = useBattlEye
                                        ? locatorResult.BattlEyeExecutablePath
                                        : gameExecutablePath;

            if (useBattlEye)
            {
                var processName = platform == GamePlatform.Windows32 ? _locator.Settings.GameExecutableName : _locator.Settings.GameExecutableName64;

                // Prefixes the user parameters with the launcher arguments and the executable name
                // from settings. Example: mode "0", name game.exe and parameters -mod=x give "2 1
                // 0 -exe game.exe -mod=x".
                parameters = string.Format("{0} {1} {2} -exe {3} ", "2", "1", battlEyeLogModeParam, processName) + parameters;
            }

            try
            {
                var gameProcessInfo = new ProcessStartInfo(executablePath, parameters);

                if (useBattlEye)
                {
                    // The launcher runs from its own directory. Redirecting output requires
                    // UseShellExecute to be false, and that output is the status stream
                    // MonitorBattlEyeProcess reads.
                    gameProcessInfo.WorkingDirectory = Path.GetDirectoryName(executablePath) ?? "";
                    gameProcessInfo.UseShellExecute = false;
                    gameProcessInfo.RedirectStandardOutput = true;
                }

                Logger.InfoFormat("", false);
                Logger.InfoFormat("", false);
                Logger.InfoFormat("Starting the game, process path: {0}", executablePath);
                Logger.InfoFormat("                   parameters:   {0}", parameters);
                Logger.InfoFormat("", false);

                Process gameProcess = null;
                try
                {
                    gameProcess = StartProcess(gameProcessInfo);
                }
                catch (Win32Exception e)
                {
                    // 740 is the Windows error for a program that needs elevation. Without shell
                    // execute Process.Start can't elevate, so the start is retried through the
                    // shell.
                    if (e.NativeErrorCode == 740)
                    {
                        Logger.InfoFormat("Elevation is required to run the game, falling back to shell execute. Communication with BattlEye or Game process will not be possible.");
                        
                        var processName = platform == GamePlatform.Windows32 ? _locator.Settings.GameExecutableName : _locator.Settings.GameExecutableName64;
                        // Shell execute can't redirect output, so the mode flag is forced to "0"
                        // and the arguments are rebuilt from the untouched user parameters.
                        gameProcessInfo.Arguments = string.Format("{0} {1} {2} -exe {3} ", "2", "1", "0", processName) + originalUserParameters; // We can't detect BE without logging
                        
                        Logger.InfoFormat("                   parameters:   {0}", gameProcessInfo.Arguments);
                        gameProcessInfo.UseShellExecute = true;
                        gameProcessInfo.RedirectStandardOutput = false;
                        gameProcess = StartProcess(gameProcessInfo);

                        // Makes the method return OkElevated instead of Ok.
                        wasElevated = true;
                    }
                    else
                        throw;
                }

                // Process.Start can return null when no new process is started; nothing is
                // monitored then.
                if (gameProcess != null)
                    try
                    {
                        // With BattlEye, the returned process is the launcher. The game process is
                        // found later, once the launcher reports LaunchingGame.
                        if (useBattlEye)
                            MonitorBattlEyeProcess(gameProcess);
                        else
                            MonitorGameProcess(gameProcess);
                    }
                    catch (Exception exc)
                    {
                        Logger.Warn(exc);
                    }

                // The running state is set and announced as soon as a start succeeds, without
                // waiting for the game process itself.
                if (!IsGameRunning)
                {
                    IsGameRunning = true;
                    IsGameRunningChanged.Raise(this, new GameStateChangedArgs(IsGameRunning));
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
                var win32 = exc as Win32Exception;
                // 0x4C7 is the Windows error for an operation cancelled by the user, such as a
                // declined elevation prompt, and maps to Cancelled. Every other failure maps to
                // Failed.
                return ((win32 != null) && (win32.NativeErrorCode == 0x4C7)) ? RunError.Cancelled : RunError.Failed;
            }

            return wasElevated ? RunError.OkElevated : RunError.Ok;
        }

        /// <summary>
        /// Raises GameProcessStarted after each start, including the elevated retry, with the file
        /// that was run. If Process.Start throws, no event is raised.
        /// </summary>
        Process StartProcess(ProcessStartInfo gameProcessInfo)
        {
            var newProcess = Process.Start(gameProcessInfo);
            GameProcessStarted.Raise(this, new GameProcessStartedEventArgs { FileName = gameProcessInfo.FileName });
            return newProcess;
        }

        void MonitorGameProcess(Process process)
        {
            try
            {
                process.Exited += GmaeProcessExitedHandler;

                // Added to the list before EnableRaisingEvents, so the exit handler finds the
                // process there when it removes it.
                _gameProcesses.Do(list => list.Add(process));
                process.EnableRaisingEvents = true;
            }
            catch (Win32Exception e)
            {
                // Error 5 is access denied, which the log treats as an elevated game. Other Win32
                // errors are logged as warnings.
                if (e.NativeErrorCode == 5)
                    Logger.Info("Launcher is unable to monitor a game process because it can't access it. The game process is probably elevated. (ACCESS_DENIED 0x80004005)");
                else
                    Logger.Warn(e);
            }
            catch (Exception exc)
            {
                Logger.Warn(exc);
            }
        }

        /// <summary>
        /// Ignores null and a launcher with the same Id as the current one, so each launcher gets
        /// one reader task. Otherwise it publishes the launcher through BattlEyeProcess and starts
        /// a background task. That task reads the launcher's output as bytes, where each byte is a
        /// status code optionally followed by a length-prefixed message.
        /// </summary>
        void MonitorBattlEyeProcess(Process battlEyeProcess)
        {
            if (battlEyeProcess == null)
                return;

            if(BattlEyeProcess != null && battlEyeProcess.Id == BattlEyeProcess.Id)
                return;

            BattlEyeProcess = battlEyeProcess;
            battlEyeProcess.EnableRaisingEvents = true;
            BattlEyeProcessChanged.Raise(this, EventArgs.Empty);

            Task.Run(async () =>
            {
                try
                {
                    int data;

                    // ReadByte blocks until the launcher writes; -1 means its output has ended.
                    data = battlEyeProcess.StandardOutput.BaseStream.ReadByte();
                    Logger.DebugFormat("BattlEye output code read: 0x{0:X}", data);

                    while (data > -1)
                    {
                        var code = (BattlEyeStatusCode) data;
                        Logger.DebugFormat("BattlEye return a new status (code: 0x{0:X}, status: {0})", code);

                        var messages = new List<string>();

                        // A message is read only for codes that declare at least one. A failed
                        // read still raises the status, with an empty list.
                        if (code.NumberOfMessages() > 0)
                        {
                            string message;
                            var read = ReadMessageFromBattlEyeStatus(battlEyeProcess, out message);

                            if (read)
                            {
                                Logger.Debug(message);
                                messages.Add(message);
                            }
                        }

                        BattlEyeStatusChanged.Raise(this, new BattlEyeEventArgs(code, messages));

                        // The await keeps the reader off the output until the search ends, which
                        // can take up to about 25 seconds.
                        if (code == BattlEyeStatusCode.LaunchingGame)
                        {
                            var gameProcess = await GrabGameProcessAsync().ConfigureAwait(false);

                            if (gameProcess == null)
                            {
                                Logger.Error("Unable to grab the game process started using BattlEye launcher process. Mod management might be still accessible.");
                            }
                            else
                                try
                                {
                                    MonitorGameProcess(gameProcess);
                                }
                                catch (Exception exc)
                                {
                                    Logger.Warn(exc);
                                }
                        }

                        data = battlEyeProcess.StandardOutput.BaseStream.ReadByte();
                        Logger.DebugFormat("BattlEye output code read: 0x{0:X}", data);
                    }

                    // End of output is taken as the launcher finishing, so the published process
                    // is cleared. An exception skips this and is only logged.
                    BattlEyeProcess = null;
                    BattlEyeProcessChanged.Raise(this, EventArgs.Empty);
                }
                catch (Exception exc)
                {
                    Logger.Error(exc);
                }
            });
        }

        /// <summary>
        /// Reads one length-prefixed message: a single byte gives the length (0 to 255), followed
        /// by that many UTF-8 bytes. Example: byte 5 then the bytes of hello yield "hello". End of
        /// stream or an error before the length gives false with null. A stream ending inside the
        /// message gives false with an empty string. Length 0 gives true with an empty message.
        /// </summary>
        static bool ReadMessageFromBattlEyeStatus(Process battlEyeProcess, out string message)
        {
            var stream = battlEyeProcess.StandardOutput.BaseStream;
            int data;
            try
            {
                data = stream.ReadByte();
                if (data == -1)
                {
                    message = null;
                    return false;
                }
            }
            catch (Exception)
            {
                message = null;
                return false;
            }

            int length;

            try
            {
                length = data;

                var offset = 0;
                var arr = new byte[length];

                // Read may return fewer bytes than requested, so the loop below keeps reading
                // until the whole length has arrived.
                int ret = stream.Read(arr, 0, length);

                offset += ret;

                while (offset < length)
                {
                    ret = stream.Read(arr, offset, length - offset);
                    if (ret <= 0)
                    {
                        message = "";
                        return false;
                    }
                    offset += ret;
                }

                message = Encoding.UTF8.GetString(arr);

                return true;
            }
            catch (Exception)
            {
                message = "";
                return false;
            }
        }

        /// <summary>
        /// Polls up to 50 times, 500 ms apart (about 25 seconds), for a process with either game
        /// executable name whose Id isn't in the tracked list. Returns the first such process, or
        /// null. It doesn't filter by session or command line.
        /// </summary>
        async Task<Process> GrabGameProcessAsync()
        {
            for (var attempts = 0; attempts < 50; attempts++)
            {
                await Task.Delay(TimeSpan.FromMilliseconds(500));

                Process newProc = null;
                // The lookup runs under the list lock, so the exit handler can't change the list
                // during the comparison.
                _gameProcesses.Do(list =>
                {
                    // Find the game process
                    var processes1 = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(_locator.Settings.GameExecutableName));
                    var processes2 = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(_locator.Settings.GameExecutableName64));

                    newProc = processes1.Concat(processes2).FirstOrDefault(p => list.All(ap => ap.Id != p.Id));
                });

                if (newProc != null)
                    return newProc;
            }

            return null;
        }

		/// <summary>
		/// Runs when a tracked process exits. It logs the exit code, warns in debug mode if the
		/// process ran under ten seconds, raises GameProcessExited, then drops the process from the
		/// list. Once the list is empty, the running state is cleared through
		/// FireGameNotRunningEvent, which takes the monitor lock while the list lock is still held.
		/// </summary>
		void GmaeProcessExitedHandler(object sender, EventArgs e)
		{
			var proc = (Process)sender;
			Logger.InfoFormat("Game exited (with exit code: {0})", proc.ExitCode);
			if (Logger.IsDebugEnabled)
			{
				var ts = proc.ExitTime - proc.StartTime;
				// Let's call it a crash if the game was running for less then 10 sec.
				if (ts < TimeSpan.FromSeconds(10))
				{
					Logger.WarnFormat("The game was running for less then 10 sec. crash? [exitcode]={0}",
						proc.ExitCode);
				}
			}

			GameProcessExited.Raise(this, new GameProcessExitEventArgs(proc));

			_gameProcesses.Do(list =>
			{
				list.Remove(proc);

                // The empty list counts as no game running, so IsGameRunning turns false if it was
                // true.
                if (list.Count == 0)
                    FireGameNotRunningEvent(list);
			});
		}
    }
}
