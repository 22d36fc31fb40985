// Stand-in for the maker's Utils library (not available): the hash of a mod folder, a SHA1 over
// the hashes stored at the end of its PBO files in file-name order (ModHashCalculatorFactory).
namespace Utils.GameData
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;

    public static class ModHashCalculatorFactory
    {
        public static ModHashCalculator CreateDefault()
        {
            return new ModHashCalculator(null);
        }

        /// <summary>
        /// A calculator that takes PBO hashes from the registry where it has them.
        /// </summary>
        public static ModHashCalculator CreateDefault(PboRegistry pboRegistry)
        {
            return new ModHashCalculator(pboRegistry);
        }
    }

    public class ModHashCalculator
    {
        private readonly PboRegistry _pboRegistry;

        public ModHashCalculator(PboRegistry pboRegistry)
        {
            _pboRegistry = pboRegistry;
        }

        public ModHashes CalculateHash(string modFolderPath)
        {
            var addons = Path.Combine(modFolderPath, "addons");
            var files = Directory.Exists(addons)
                ? new DirectoryInfo(addons).GetFiles("*.pbo").Concat(new DirectoryInfo(addons).GetFiles("*.ebo")).OrderBy(t => t.Name, StringComparer.OrdinalIgnoreCase).ToList()
                : new System.Collections.Generic.List<FileInfo>();

            using (var sha1 = SHA1.Create())
            {
                foreach (var file in files)
                {
                    var hash = GetPboHash(file);
                    sha1.TransformBlock(hash, 0, hash.Length, null, 0);
                }
                sha1.TransformFinalBlock(new byte[0], 0, 0);
                return new ModHashes(sha1.Hash);
            }
        }

        private byte[] GetPboHash(FileInfo file)
        {
            var cached = _pboRegistry != null ? _pboRegistry.Get(file) : null;
            if (cached != null)
            {
                return cached.Hash;
            }

            var hash = new byte[20];
            using (var stream = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                if (stream.Length >= hash.Length)
                {
                    stream.Seek(-hash.Length, SeekOrigin.End);
                    stream.Read(hash, 0, hash.Length);
                }
            }
            if (_pboRegistry != null)
            {
                _pboRegistry.Add(new PboMetaData(file.FullName, hash, file.LastWriteTimeUtc, file.Length));
            }
            return hash;
        }
    }

    public class ModHashes
    {
        public ModHashes(byte[] shortHash)
        {
            ShortHash = shortHash;
        }

        public byte[] ShortHash { get; private set; }
    }
}
