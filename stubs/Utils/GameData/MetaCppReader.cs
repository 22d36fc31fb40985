// Stand-in for the maker's Utils library (not available): reads a Workshop mod's meta.cpp
// ("key = value;" lines: protocol, publishedid, name, timestamp).
namespace Utils.GameData
{
    using System;
    using System.Globalization;
    using System.IO;

    public class MetaCppReader
    {
        public MetaCppInfo Load(string path)
        {
            var info = new MetaCppInfo();
            foreach (var rawLine in File.ReadAllLines(path))
            {
                var line = rawLine.Trim().TrimEnd(';').Trim();
                var separator = line.IndexOf('=');
                if (separator <= 0)
                {
                    continue;
                }
                var key = line.Substring(0, separator).Trim();
                var value = line.Substring(separator + 1).Trim().Trim('"');
                if (string.Equals(key, "timestamp", StringComparison.OrdinalIgnoreCase))
                {
                    ulong timestamp;
                    if (ulong.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out timestamp))
                    {
                        info.Timestamp = timestamp;
                    }
                }
            }
            return info;
        }
    }

    public class MetaCppInfo
    {
        public ulong Timestamp { get; set; }
    }
}
