/*
 * An extension entry for a mod, adding a name, its directory and a list of contained add-ons to
 * the base extension data.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Utils;
using Utils.Collections;
using Utils.IO;

namespace Launcher.Extensions.Models
{
    [DataContract]
    public class ModInfo : ExtensionInfo
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DirectoryInfo Directory { get; set; }

        [DataMember]
        [NotNull]
        public IList<AddonInfo> Addons { get; private set; }

        /// <summary>
        /// Addons starts as an empty list so callers can add to it without a null check. The
        /// identifier constructor chains here to get the same start.
        /// </summary>
        public ModInfo()
        {
            Addons = new List<AddonInfo>();
        }

        public ModInfo(IAddonIdentifier identifier):this()
        {
            Identifier = identifier;
        }

        public override string ToString()
        {
            // Falls back to (no id) when no identifier is set.
            return Identifier?.ToString()??"(no id)";
        }
    }
}
