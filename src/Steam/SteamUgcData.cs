/*
 * Data contract for the saved UGC download state: a set of per-item records, each holding the
 * published id, the downloading, installed and queued flags, and the install folder.
 * SteamUgcDownloadManager writes it in SaveData and reads it back in PreloadData through a JSON
 * helper.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Launcher.Extensions.Models;
using log4net;
using SteamLayerWrap;
using Utils;

namespace Launcher.Steam
{
    [DataContract]
    public class SteamUgcData
    {
        /// <summary>
        /// SteamUgcDataItem does not override equality, so the set compares records by reference
        /// and keeps two records with the same published id.
        /// </summary>
        [DataMember]
        public HashSet<SteamUgcDataItem> Items { get; set; }

        public SteamUgcData()
        {
            Items = new HashSet<SteamUgcDataItem>();
        }        
    }

    [DataContract]
    public class SteamUgcDataItem
    {
        [DataMember]
        public ulong PublishedId { get; set; }
        [DataMember]
        public bool IsDownloading { get; set; }
        [DataMember]
        public bool IsInstalled { get; set; }
        [DataMember]
        public bool IsQueued { get; set; }
        [DataMember]
        public string InstallDir { get; set; }

        public SteamUgcDataItem() { }

        public SteamUgcDataItem(ulong publishedId)
        {
            PublishedId = publishedId;
        }

        public SteamUgcDataItem(ulong publishedId, bool isDownloading, bool isInstalled, bool isQueued, string installDir)
        {
            this.PublishedId = publishedId;
            this.IsDownloading = isDownloading;
            this.IsInstalled = isInstalled;
            this.IsQueued = isQueued;
            this.InstallDir = installDir;
        }
    }
}
