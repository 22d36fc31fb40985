/*
 * Lets the data contract serializers treat a serialized array of news posts as this list type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Launcher.News {
  [CollectionDataContract]
  // ReSharper disable once InconsistentNaming
  internal class DeveloperNewsContainerDto : List<DeveloperNewsPostDto> {
  }
}
