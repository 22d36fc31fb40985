/*
 * Describes one developer news post for data contract serialization. Each DataMember Name binds a
 * property to a snake_case wire name, so a property can be renamed without changing the format it
 * reads.
 */
using System.Runtime.Serialization;

namespace Launcher.News {
  [DataContract]
  public class DeveloperNewsPostDto {
    #region Properties

    [DataMember( Name = "id" )]
    public int Id { get; set; }

    [DataMember( Name = "title" )]
    public string Title { get; set; }

    /// <summary>
    /// The dates and the published value are kept as raw strings; nothing here parses or checks
    /// them.
    /// </summary>
    [DataMember( Name = "created_at" )]
    public string CreatedAt { get; set; }

    [DataMember( Name = "excerpt" )]
    public string Excerpt { get; set; }

    [DataMember( Name = "content" )]
    // ReSharper disable once InconsistentNaming
    public string Content { get; set; }

    [DataMember( Name = "published" )]
    public string Published { get; set; }

    [DataMember( Name = "url" )]
    public string Url { get; set; }

    /// <summary>
    /// This and PostThumb are typed as object, so no fixed shape is declared for the image values
    /// here.
    /// </summary>
    [DataMember( Name = "post_header_image" )]
    public object PostHeaderImage { get; set; }

    /// <summary>
    /// AnimationInterval and Id are ints, so a non-numeric value in the data fails deserialization
    /// of the whole post.
    /// </summary>
    [DataMember( Name = "animation_interval" )]
    public int AnimationInterval { get; set; }

    [DataMember( Name = "author" )]
    public string Author { get; set; }

    [DataMember( Name = "post_thumb" )]
    public object PostThumb { get; set; }

    [DataMember( Name = "type" )]
    public string Type { get; set; }

    [DataMember( Name = "updated_at" )]
    public string UpdatedAt { get; set; }

    [DataMember( Name = "public_date" )]
    public string PublicDate { get; set; }

    #endregion // Properties
  }
}
