/*
 * Parses developer news posts from a string, with an optional encoding, or from a stream, and
 * returns them as an enumerable.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Launcher.News
{
    internal interface IDeveloperNewsDeserializer
    {
        IEnumerable<DeveloperNewsPostDto> Parse(string data, Encoding encoding = null);
        IEnumerable<DeveloperNewsPostDto> Parse(Stream data);
    }
}
