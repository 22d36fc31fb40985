// Stand-in for the maker's Utils library (not available): helpers that show folders in Windows
// Explorer (WindowsExplorerHelper, ProcessUtils) and find the parent process.
namespace Utils
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Management;
    using log4net;

    public static class WindowsExplorerHelper
    {
        /// <summary>Opens the folder in Explorer; a missing folder throws.</summary>
        public static void OpenFolder(string folderPath)
        {
            if (!Directory.Exists(folderPath))
                throw new DirectoryNotFoundException(folderPath);
            Process.Start(new ProcessStartInfo("explorer.exe", "\"" + folderPath + "\"") { UseShellExecute = true });
        }
    }

    public static class ProcessUtils
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ProcessUtils));

        /// <summary>Opens the folder in Explorer; false (and a log line) when it fails.</summary>
        public static bool TryShowFolderInExplorer(string folderPath)
        {
            try
            {
                WindowsExplorerHelper.OpenFolder(folderPath);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Warn("Unable to show folder " + folderPath, ex);
                return false;
            }
        }
    }

    public static class ParentProcessUtilities
    {
        /// <summary>The process that started this one, or null if it is gone or unknown.</summary>
        public static Process GetParentProcess()
        {
            try
            {
                int pid = Process.GetCurrentProcess().Id;
                using (var searcher = new ManagementObjectSearcher(
                    "SELECT ParentProcessId FROM Win32_Process WHERE ProcessId = " + pid))
                {
                    foreach (ManagementObject item in searcher.Get())
                    {
                        var parentId = Convert.ToInt32(item["ParentProcessId"]);
                        return Process.GetProcessById(parentId);
                    }
                }
            }
            catch (Exception)
            {
                // The parent may have exited or WMI may be unavailable.
            }
            return null;
        }
    }
}
