/*
 * Addon-specific ExtensionInfo that adds a serialized LocalCopy and derives its local name and
 * readiness from the file system.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using Utils;

namespace Launcher.Extensions.Models
{
    [DataContract]
    public class AddonInfo : ExtensionInfo
    {
        [DataMember]
        public FileSystemInfo LocalCopy
        {
            get;
            set;
        }

        #region Propetries

        #region Overrides of ExtensionInfo

        /// <summary>
        /// Returns the full path of the folder above an Addons directory holding the object as a
        /// file, so C:\Game\Addons\f yields C:\Game; anything else yields null.
        /// </summary>
        public override string LocalName
        {
            get
            {
                var info = FileSystemObject as FileInfo;
                if (info != null 
                    && info.Directory != null 
                    && string.Equals(info.Directory.Name, "Addons", StringComparison.InvariantCultureIgnoreCase)
                    && info.Directory.Parent != null)
                {
                    return info.Directory.Parent.FullName;
                }
                return null;
            }
        }

        /// <summary>
        /// Ready only while a LocalCopy is set and exists on disk.
        /// </summary>
        public override bool IsReady
        {
            get
            {
                return LocalCopy != null && LocalCopy.Exists;
            }
        }

        #endregion

        #endregion
    }
}
