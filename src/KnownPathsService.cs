using System;

namespace Launcher
{
    internal class KnownPathsService : IKnownPathsService
    {
        private readonly string _appDirectory;

        public KnownPathsService(string appDirectory)
        {
            _appDirectory = appDirectory;
        }

        public string AppDataFolderPath
        {
            get
            {
                // Resolved on every read, so the path follows the current user's local app-data
                // folder, for example C:\Users\x\AppData\Local\Arma 3 Launcher.
                var localAppData = Environment.GetFolderPath(
                            Environment.SpecialFolder.LocalApplicationData);
                return System.IO.Path.Combine(localAppData, "Arma 3 Launcher");
            }
        }

        /// <summary>
        /// The Logs folder under the app-data folder, the one the logger writes to and the
        /// program clears of dated logs at start.
        /// </summary>
        public string LauncherLogsFolderPath
        {
            get { return System.IO.Path.Combine(AppDataFolderPath, "Logs"); }
        }

        public string AppDirectory
        {
            get { return _appDirectory; }
        }

        public string ProgramDataDirectory
        {
            get
            {
                // Derived from the app directory passed in, so an app directory of D:\Game gives
                // D:\Game\Launcher.
                return System.IO.Path.Combine(_appDirectory, "Launcher");
            }
        }
    }
}
