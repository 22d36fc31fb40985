/*
 * Turns news JSON, given as text or as a stream, into a sequence of posts. The text overload
 * encodes the string, as UTF-8 unless an encoding is passed, and hands the bytes to the stream
 * overload, which reads a news container with the data-contract JSON serializer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Launcher.News
{
    internal class DeveloperNewsJsonDeserializer : IDeveloperNewsDeserializer
    {
        public IEnumerable<DeveloperNewsPostDto> Parse(string data, Encoding encoding = null)
        {
            encoding = encoding ?? Encoding.UTF8;
            using (var stream = new MemoryStream(encoding.GetBytes(data)))
            {
                return Parse(stream);
            }
        }

        public IEnumerable<DeveloperNewsPostDto> Parse(Stream data)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            var dataDeserializer = new DataContractJsonSerializer(typeof(DeveloperNewsContainerDto));
            return (DeveloperNewsContainerDto)dataDeserializer.ReadObject(data);
        }
    }
}
