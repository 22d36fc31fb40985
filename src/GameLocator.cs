/*
 * Finds the game's install folder by asking four folder locators in a fixed order: the working
 * directory, a registry value, a path under the registry-recorded Steam install, and the entry
 * assembly's folder. It takes the first folder that holds both the 32-bit and 64-bit executables.
 * The factory builds the executable names once. GetGameExecutablePath turns the probe into a
 * result and adds the BattlEye path in the same folder. When no folder qualifies, every path is
 * null and RunError is InstallDirNotFound.
 */
namespace Launcher
{
    using System;
    using System.IO;
    using System.Reflection;

    using log4net;

    using Microsoft.Win32;

    using Utils;
    using Utils.IO.PortableExecutable;

    public class GameLocator : IGameLocator
    {
        private const int FileNotFoundErrCode = 2;

        private static readonly ILog Logger = LogManager.GetLogger("GameLocator");

        private readonly GameLocatorSettings _settings;

        public GameLocator([NotNull] IGameLocatorSettingsFactory settingsFactory)
        {
            if (settingsFactory == null)
            {
                throw new ArgumentNullException("settingsFactory");
            }

            // Settings are created once here and reused by every probe this instance makes.
            _settings = settingsFactory.Create();
        }

        public GameLocatorSettings Settings
        {
            get
            {
                return _settings;
            }
        }

        /// <summary>
        /// RunError is Ok only when a folder with both executables was found; otherwise every
        /// path in the result is null.
        /// </summary>
        public GameLocatorResult GetGameExecutablePath()
        {
            // The probe returns a pair only when both files exist in one folder, so the folder can
            // be taken from either path.
            var locator = ProbeKnownPathsForGameExecutable();

            string gameFolder = null;
            if (locator != null)
            {
                if (locator.Item1 != null)
                {
                    gameFolder = Path.GetDirectoryName(locator.Item1);
                }
                else if (locator.Item2 != null)
                {
                    gameFolder = Path.GetDirectoryName(locator.Item2);
                }
            }
            else
            {
                // An empty pair lets the result below be built without null checks on the tuple.
                locator = new Tuple<string, string>(null, null);
            }
            // The BattlEye path is only combined with the folder, not checked on disk. The bitness
            // argument has no effect when useBattlEye is true.
            string battlEyePath = gameFolder != null ? AssemblyExePath(true, gameFolder, Bitness.Bitness32) : null;

            return new GameLocatorResult
                       {
                           RunError = gameFolder != null ? RunError.Ok : RunError.InstallDirNotFound,
                           GameFolder = gameFolder,
                           GameExecutablePath = locator.Item1,
                           GameExecutablePath64 = locator.Item2,
                           BattlEyeExecutablePath = battlEyePath
                       };
        }

        private Tuple<RunError, Tuple<string, string>> TryGetGamePath()
        {
            var paths = ProbeKnownPathsForGameExecutable();
            // Reports Ok with the found pair, or InstallDirNotFound with a null pair.
            return Tuple.Create(paths == null ? RunError.InstallDirNotFound : RunError.Ok, paths);
        }

        private string AssemblyExePath(bool useBattlEye, string gamePath, Bitness bitness)
        {
            return Path.Combine(gamePath, ExecutableName(useBattlEye, bitness));
        }

        private string ExecutableName(bool useBattlEye, Bitness bitness)
        {
            // The BattlEye name takes precedence. Otherwise Bitness32 gives the 32-bit name and
            // any other bitness gives the 64-bit name.
            if (useBattlEye)
            {
                return _settings.BattlEyeExecutableName;
            }

            if (bitness == Bitness.Bitness32)
            {
                return _settings.GameExecutableName;
            }

            return _settings.GameExecutableName64;
        }

        private Tuple<string, string> ProbeKnownPathsForGameExecutable()
        {
            // The array order sets priority: a qualifying working directory beats the registry
            // entries, and those beat the launcher's own folder.
            IGameDirectoryLocator[] gamePathLocators =
                {
                    new CurrentDirectoryLocator(), new Arma3RegistryLocator(), new Arma3SteamRegistryLocator(), 
                    new LauncherDirectoryLocator() 
                };

            Logger.InfoFormat(
                "Probing for 32-bit: {0}, 64-bit: {1}, BE: {2}", _settings.GameExecutableName, _settings.GameExecutableName64, _settings.BattlEyeExecutableName);

            foreach (IGameDirectoryLocator locator in gamePathLocators)
            {
                string folder = locator.GetPath();
                // Locators that return null or whitespace are logged as not found and skipped.
                if (string.IsNullOrWhiteSpace(folder))
                {
                    Logger.InfoFormat("Locator {0}: Found 32-bit = {1}; Found 64-bit = {3}; Path = {2}", locator, false, "(no path)", false);
                    continue;
                }

                string path = AssemblyExePath(false, folder, Bitness.Bitness32);
                string path64 = AssemblyExePath(false, folder, Bitness.Bitness64);

                bool found = !string.IsNullOrWhiteSpace(path) && File.Exists(path);
                bool found64 = !string.IsNullOrWhiteSpace(path64) && File.Exists(path64);
                Logger.InfoFormat(
                    "Locator {0}: Found 32-bit = {1}; Found 64-bit = {3}; Path = {2}", locator, found, folder, found64);
                Logger.DebugFormat("             32-bit: {1} - {0}", path, found);
                Logger.DebugFormat("             64-bit: {1} - {0}", path64, found64);

                // A folder with only one of the two executables is skipped. Example: a working
                // directory holding only the 32-bit file loses to a registry folder holding both.
                if (found)
                {
                    if (found64)
                    {
                        return Tuple.Create(path, path64);
                    }
                }
            }

            return null;
        }

        internal abstract class GameDirectoryLocator : IGameDirectoryLocator
        {
            public abstract string GetPath();

            /// <summary>
            /// Log lines print each locator through this method, so they show the concrete class
            /// name.
            /// </summary>
            public override string ToString()
            {
                return GetType().Name;
            }
        }

        internal class Arma3RegistryLocator : GameDirectoryLocator
        {
            private const string ArmaInstallDirRegKeyName = @"HKEY_LOCAL_MACHINE\SOFTWARE\selrovel interactive\arma 3";

            private const string ArmaRegValueName = "main";

            public override string GetPath()
            {
                // A missing key or value, a non-string value, or a blank string all yield null.
                string armaInstallPath = Registry.GetValue(ArmaInstallDirRegKeyName, ArmaRegValueName, null) as string;

                if (!string.IsNullOrWhiteSpace(armaInstallPath))
                {
                    return armaInstallPath;
                }

                return null;
            }
        }

        internal class Arma3SteamRegistryLocator : GameDirectoryLocator
        {
            private const string ValveSteamLocalMachineRegistryKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Valve\Steam";

            private const string Arma3PathRelativeToSteamDir = @"SteamApps\common\Arma 3";

            private const string SteamInstallPathRegistryValueName = "InstallPath";

            public override string GetPath()
            {
                string steamInstallPath =
                    (string)Registry.GetValue(ValveSteamLocalMachineRegistryKey, SteamInstallPathRegistryValueName, null);

                if (!string.IsNullOrWhiteSpace(steamInstallPath))
                {
                    // The game folder is assumed to sit at a fixed path below the recorded install
                    // folder, and is returned only if that directory exists.
                    string combinedPath = Path.Combine(steamInstallPath, Arma3PathRelativeToSteamDir);
                    if (Directory.Exists(combinedPath))
                    {
                        return combinedPath;
                    }
                }

                return null;
            }
        }

        internal class CurrentDirectoryLocator : GameDirectoryLocator
        {
            public override string GetPath()
            {
                // This is the process working directory, which can differ from the executable's
                // folder.
                return Directory.GetCurrentDirectory();
            }
        }

        internal class LauncherDirectoryLocator : GameDirectoryLocator
        {
            public override string GetPath()
            {
                try
                {
                    // Any failure, such as having no entry assembly, is caught and reported as no
                    // path.
                    return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                }
                catch (Exception)
                {
                }

                return null;
            }
        }

        private interface IGameDirectoryLocator
        {
            string GetPath();
        }
    }
}
