/*
 * Extends the shared oEmbed fields with the html markup and its width and height, all kept as
 * strings.
 */
using System;
using System.Runtime.Serialization;

namespace HTMLConverter.OEmbed
{
    [DataContract]
    public class Rich : Base
    {
        [DataMember(Name = "html")]
        public String Html { get; set; }

        [DataMember(Name = "width")]
        public string Width { get; set; }

        [DataMember(Name = "height")]
        public string Height { get; set; }
    }
}
