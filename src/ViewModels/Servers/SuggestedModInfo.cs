/*
 * Describes one suggested mod as a data contract: a required name plus optional alternative names,
 * Workshop ID and two links, each with a fixed serialized name and order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Stores all the information required to match an installed mod
    /// with data taken from the web service.
    /// </summary>
    [DataContract]
    class SuggestedModInfo
    {
        [DataMember(Name = "name", Order = 1, IsRequired = true, EmitDefaultValue = true)]
        public string ModName { get; set; }

        [DataMember(Name = "alternativeNames", Order = 2, IsRequired = false, EmitDefaultValue = false)]
        public HashSet<string> AlternativeModNames { get; set; }

        /// <summary>
        /// Because EmitDefaultValue is false, a null value is left out when serialized, and the
        /// nullable type keeps an absent ID apart from zero.
        /// </summary>
        [DataMember(Name = "workshopId", Order = 3, IsRequired = false, EmitDefaultValue = false)]
        public ulong? WorkshopId { get; set; }

        [DataMember(Name = "downloadUrl", Order = 4, IsRequired = false, EmitDefaultValue = false)]
        public string DownloadUrl { get; set; }

        [DataMember(Name = "websiteUrl", Order = 5, IsRequired = false, EmitDefaultValue = false)]
        public string WebsiteUrl { get; set; }
    }
}
