using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Launcher.Extensions.Models;
using Utils;

namespace Launcher.Extensions.Models
{
    /// <summary>
    /// Persisted container of Steam extension DTOs, a creation time and a set of strings marked for
    /// loading after download; the set drops duplicates. The constructor's empty collections and
    /// UTC time apply only to new instances, since deserialization skips constructors.
    /// </summary>
    [DataContract(Namespace = "http://dev.arma3.com/scheme/launcher/v1")]
    public class SteamStorageData
    {
        [DataMember]
        public List<ExtensionInfoDto> Extensions { get; set; }

        [DataMember]
        public DateTime DateCreated { get; set; }

        [DataMember]
        public HashSet<String> MarkAsLoadedAfterDownload { get; set; }

        public SteamStorageData()
        {
            this.DateCreated = DateTime.UtcNow;
            this.Extensions  = new List<ExtensionInfoDto>();
            this.MarkAsLoadedAfterDownload = new HashSet<String>();
        }
    }
}
