/*
 * Turns a downloaded preview file into an extension's thumbnail. It moves the file to 'thumbnail'
 * plus its extension in the same folder and shrinks it to 256 by 128. It then records the file
 * handle and cached file on the Steam storage info and hands the new image to the extension
 * through Execute.Context. Any failure along the way is logged and swallowed, so the caller never
 * sees an exception.
 */
using System;
using System.IO;
using System.Windows.Media;
using Launcher.Extensions.Models;
using log4net;
using Utils;
using Utils.Presentation;

namespace Launcher.Extensions
{
    using System.Windows;

    internal class ThumbnailProcessor : IThumbnailProcessorForSes
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        private static readonly Size ThumbnailSize = new Size(256, 128);

        public void ProcessDownloadedThumbnail(ExtensionInfo extension, string downloadedFileSystemObjectPath, ulong fileHandle)
        {
            try
            {
                FileInfo backgroundFile = new FileInfo(downloadedFileSystemObjectPath);
                string backgroundFilePath = GetSafePathForThumbnail(backgroundFile.FullName);

                // An older thumbnail is removed first because FileInfo.MoveTo fails when the
                // target already exists.
                if (File.Exists(backgroundFilePath))
                {
                    File.Delete(backgroundFilePath);
                }

                // Refresh re-reads the file's state, which FileInfo otherwise keeps from when the
                // object was created.
                backgroundFile.Refresh();
                if (backgroundFile.Exists)
                {
                    backgroundFile.MoveTo(backgroundFilePath);
                    Logger.DebugFormat("Background file moved to '{0}'.", backgroundFilePath);
                    BitmapImageHelper.ResizeImage(backgroundFilePath, (int) ThumbnailSize.Width, (int) ThumbnailSize.Height);
                    
                    SteamStorageInfo extensionStorageInfo = (SteamStorageInfo)extension.StorageInfo;
                    extensionStorageInfo.PreviewImageFileHandle = fileHandle;
                    extensionStorageInfo.CachedPreviewImage = null;
                    extensionStorageInfo.CachedPreviewImage = new FileInfo(backgroundFilePath);

                    ImageSource thumbnailImageSource = BitmapImageHelper.CreateImageSource(backgroundFilePath);
                    // The image source is built here; only the assignment to the extension runs
                    // through Execute.Context.
                    Execute.Context.InvokeAsync(() => extension.ForcePreviewImage(thumbnailImageSource));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        
        /// <summary>
        /// Example: 'C:\mods\x\preview.jpg' gives 'C:\mods\x\thumbnail.jpg'. A root path such as
        /// 'C:\' has no directory and throws ArgumentException.
        /// </summary>
        private static string GetSafePathForThumbnail(string filePath)
        {
            if (filePath == null) throw new ArgumentNullException("filePath");
            string destinationDirectoryPath = Path.GetDirectoryName(filePath);

            if (destinationDirectoryPath == null)
            {
                throw new ArgumentException("Destination path doesn't contain valid file name.", "filePath");
            }

            string extension = Path.GetExtension(filePath);
            return Path.Combine(destinationDirectoryPath, "thumbnail" + extension);
        }
    }
}
