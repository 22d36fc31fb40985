/*
 * Deletes an extension's file or folder from disk, reporting the outcome as a bool and logging
 * unexpected failures instead of throwing them.
 */
using System;
using System.IO;
using Launcher.Extensions.Models;
using log4net;

namespace Launcher.Extensions
{
    public static class CommonExtensionUtils
    {
        private static readonly ILog Logger = Utils.LoggerUtils.CreateForCurrentClass();

        /// <summary>
        /// Returns false only when there is no file system object or deletion fails unexpectedly. A
        /// path inside the workshop cache is left in place but still counts as success.
        /// </summary>
        public static bool DeleteFromFileSystem([Utils.NotNull] this ExtensionInfo addon)
        {
            if (addon.FileSystemObject == null)
            {
                return false;
            }

            if (Launcher.ViewModels.WorkshopCacheHelper.IsPathInWorkshopCache(addon.FileSystemObject.FullName))
            {
                return true;
            }

            // Refresh clears FileSystemInfo's cached state so that Exists reflects the disk now.
            // An object that is already gone, or that vanishes and raises a not-found error during
            // Delete, still yields true.
            addon.FileSystemObject.Refresh();
            try
            {
                if (addon.FileSystemObject.Exists)
                {
                    var directoryInfo = addon.FileSystemObject as DirectoryInfo;
                    if (directoryInfo != null)
                    {
                        directoryInfo.Refresh();
                        directoryInfo.Delete(true);
                    }
                    else
                    {
                        addon.FileSystemObject.Delete();
                    }
                }
            }
            catch (DirectoryNotFoundException)
            {
                // ignore this
            }
            catch (FileNotFoundException)
            {
                // ignore this
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }

            return true;
        }
    }
}
