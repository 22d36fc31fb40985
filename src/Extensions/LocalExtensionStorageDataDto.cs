/*
 * Serializable record of user-chosen directories, autodetection directories, known local mods and
 * a creation time, written under the 'localStorageData' contract name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Launcher.Extensions
{
    [DataContract(Namespace = "http://dev.arma3.com/scheme/launcher/v1",
        Name = "localStorageData")]
    public class LocalExtensionStorageDataDto
    {
        /// <summary>
        /// DataContractSerializer skips constructors when reading, so lists missing from stored
        /// data stay null; only new instances get empty lists and the current UTC time.
        /// </summary>
        public LocalExtensionStorageDataDto()
        {
            this.DateCreated = DateTime.UtcNow;
            this.Directories = new List<string>();
            this.Autodetection = new List<string>();
            this.DiscoveredMods = new List<string>();
        }

        [DataMember(Name = "userDirectories")]
        public List<string> Directories { get; set; }

        [DataMember(Name = "autodetectionDirectories")]
        public List<string> Autodetection { get; set; }

        [DataMember(Name = "dateCreated")]
        public DateTime DateCreated { get; set; }

        [DataMember(Name = "knownLocalMods")]
        public List<string> DiscoveredMods { get; set; }
    }
}
