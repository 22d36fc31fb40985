/*
 * A data contract for the fields shared by oEmbed responses, mapping the spec's snake_case JSON
 * names onto properties. Every member is a string, including the cache age and thumbnail sizes, so
 * numeric values need parsing by whoever uses them.
 */
using System;
using System.Runtime.Serialization;

namespace HTMLConverter.OEmbed
{
    [DataContract]
    public class Base
    {
        /// <summary>
        /// http://oembed.com/#section2.3.4
        /// </summary>
        [DataMember(Name = "type")]
        public string Type { get; set; }

        [DataMember(Name = "version")]
        public string Version { get; set; }
        
        [DataMember(Name = "title")]
        public string Title { get; set; }

        [DataMember(Name = "author_name")]
        public string AuthorName { get; set; }
        
        [DataMember(Name = "author_url")]
        public string AuthorUrl { get; set; }

        [DataMember(Name = "provider_name")]
        public string ProviderName { get; set; }
        
        [DataMember(Name = "provider_url")]
        public string ProviderUrl { get; set; }

        /// <summary>
        /// The cache age stays as text; turning it into a lifetime is left to the consumer.
        /// </summary>
        [DataMember(Name = "cache_age")]
        public string CacheAge { get; set; }

        [DataMember(Name = "thumbnail_url")]
        public string ThumbnailUrl { get; set; }

        [DataMember(Name = "thumbnail_width")]
        public string ThumbnailWidth { get; set; }

        [DataMember(Name = "thumbnail_height")]
        public string ThumbnailHeight { get; set; }
    }
}
