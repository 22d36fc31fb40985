// Stand-in for the maker's Utils library (not available): the caches of PBO hashes and bisign
// contents kept between runs (PboRegistry, BisignRegistry), each entry valid while its file keeps
// its size and write time; saved as one JSON object per line.
namespace Utils
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    using Newtonsoft.Json;

    using Utils.GameData;

    public class PboRegistry
    {
        private readonly ConcurrentDictionary<string, PboMetaData> _records =
            new ConcurrentDictionary<string, PboMetaData>(StringComparer.OrdinalIgnoreCase);

        public void Add(PboMetaData data)
        {
            _records[data.FileName] = data;
        }

        /// <summary>
        /// The cached record of the file, or null when none is cached or the file has changed.
        /// </summary>
        public PboMetaData Get(FileInfo file)
        {
            PboMetaData data;
            if (_records.TryGetValue(file.FullName, out data) && data.Length == file.Length && data.LastWriteTimeUtc == file.LastWriteTimeUtc)
            {
                return new PboMetaData(data.FileName, data.Hash, data.LastWriteTimeUtc, data.Length);
            }
            return null;
        }

        public void Load(Stream stream)
        {
            foreach (var record in RegistryFile.Read<PboRecord>(stream))
            {
                Add(new PboMetaData(record.FileName, record.Hash, record.LastWriteTimeUtc, record.Length));
            }
        }

        public void Save(Stream stream)
        {
            var records = new List<PboRecord>();
            foreach (var data in _records.Values)
            {
                records.Add(new PboRecord { FileName = data.FileName, Hash = data.Hash, LastWriteTimeUtc = data.LastWriteTimeUtc, Length = data.Length });
            }
            RegistryFile.Write(stream, records);
        }

        private class PboRecord
        {
            public string FileName { get; set; }
            public byte[] Hash { get; set; }
            public DateTime LastWriteTimeUtc { get; set; }
            public long Length { get; set; }
        }
    }

    public class BisignRegistry
    {
        private readonly ConcurrentDictionary<string, BisignMetadata> _records =
            new ConcurrentDictionary<string, BisignMetadata>(StringComparer.OrdinalIgnoreCase);

        public void Add(BisignMetadata data)
        {
            _records[data.FileName] = data;
        }

        /// <summary>
        /// The cached contents of the signature file, or null when none is cached or the file has
        /// changed.
        /// </summary>
        public BisignMetadata Get(string path)
        {
            BisignMetadata data;
            if (!_records.TryGetValue(path, out data))
            {
                return null;
            }
            var file = new FileInfo(path);
            return file.Exists && file.Length == data.Length && file.LastWriteTimeUtc == data.LastWriteTimeUtc ? data : null;
        }

        public void Load(Stream stream)
        {
            foreach (var record in RegistryFile.Read<BisignMetadata>(stream))
            {
                Add(record);
            }
        }

        public void Save(Stream stream)
        {
            RegistryFile.Write(stream, _records.Values);
        }
    }

    internal static class RegistryFile
    {
        public static IEnumerable<T> Read<T>(Stream stream)
        {
            var result = new List<T>();
            var reader = new StreamReader(stream, Encoding.UTF8);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }
                try
                {
                    result.Add(JsonConvert.DeserializeObject<T>(line));
                }
                catch (JsonException)
                {
                    // A damaged line loses only its own entry.
                }
            }
            return result;
        }

        public static void Write<T>(Stream stream, IEnumerable<T> records)
        {
            var writer = new StreamWriter(stream, new UTF8Encoding(false));
            foreach (var record in records)
            {
                writer.WriteLine(JsonConvert.SerializeObject(record));
            }
            writer.Flush();
        }
    }
}
