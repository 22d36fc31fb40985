// Stand-in for the maker's Utils library (not available): what is known of a PBO file and its
// signatures (PboMetaData, BiSignature read from a .bisign file, BisignMetadata, BiKey).
namespace Utils.GameData
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;

    using Utils.Collections.Concurrent;

    /// <summary>
    /// A PBO file with the SHA1 stored at its end, and the signatures and keys found for it.
    /// </summary>
    public class PboMetaData
    {
        public PboMetaData(string fileName, byte[] hash, DateTime lastWriteTimeUtc, long length)
        {
            FileName = fileName;
            Hash = hash;
            LastWriteTimeUtc = lastWriteTimeUtc;
            Length = length;
            Signatures = new ConcurrentSet<BiSignature>();
            MatchingKeys = new ConcurrentSet<BiKey>();
        }

        public string FileName { get; private set; }

        public byte[] Hash { get; private set; }

        public DateTime LastWriteTimeUtc { get; private set; }

        public long Length { get; private set; }

        public ConcurrentSet<BiSignature> Signatures { get; private set; }

        /// <summary>
        /// Keys whose signature verified against the hash.
        /// </summary>
        public ConcurrentSet<BiKey> MatchingKeys { get; private set; }
    }

    /// <summary>
    /// A signature from a .bisign file: the signing key's name and public key (a CSP public key
    /// blob) and the second signature (big-endian, as RSACryptoServiceProvider expects it).
    /// </summary>
    public class BiSignature
    {
        public BiSignature(string keyName, byte[] publicKey, byte[] signature2)
        {
            KeyName = keyName;
            PublicKey = publicKey;
            Signature2 = signature2;
        }

        public string KeyName { get; private set; }

        public byte[] PublicKey { get; private set; }

        public byte[] Signature2 { get; private set; }

        /// <summary>
        /// Reads a .bisign file: zero-terminated key name, length-prefixed public key blob,
        /// length-prefixed signature 1, version, length-prefixed signature 2 and 3 (signatures are
        /// stored little-endian).
        /// </summary>
        public static BiSignature FromFile(string path)
        {
            using (var reader = new BinaryReader(File.OpenRead(path), Encoding.ASCII))
            {
                var name = new StringBuilder();
                char c;
                while ((c = reader.ReadChar()) != '\0')
                {
                    name.Append(c);
                }

                var publicKey = ReadBlock(reader);
                ReadBlock(reader);
                reader.ReadUInt32();
                var signature2 = ReadBlock(reader);
                return new BiSignature(name.ToString(), publicKey, Enumerable.Reverse(signature2).ToArray());
            }
        }

        private static byte[] ReadBlock(BinaryReader reader)
        {
            var length = reader.ReadInt32();
            if (length < 0 || length > reader.BaseStream.Length - reader.BaseStream.Position)
            {
                throw new InvalidDataException("Bad block length in a bisign file.");
            }
            return reader.ReadBytes(length);
        }
    }

    /// <summary>
    /// A cached signature file: path, time and size it was read at, and its contents.
    /// </summary>
    public class BisignMetadata
    {
        public BisignMetadata(string fileName, DateTime lastWriteTimeUtc, long length, string keyName, byte[] keyData, byte[] signatureData)
        {
            FileName = fileName;
            LastWriteTimeUtc = lastWriteTimeUtc;
            Length = length;
            KeyName = keyName;
            KeyData = keyData;
            SignatureData = signatureData;
        }

        public string FileName { get; private set; }

        public DateTime LastWriteTimeUtc { get; private set; }

        public long Length { get; private set; }

        public string KeyName { get; private set; }

        public byte[] KeyData { get; private set; }

        public byte[] SignatureData { get; private set; }
    }

    /// <summary>
    /// A public key by name.
    /// </summary>
    public class BiKey
    {
        public BiKey(string keyName, byte[] publicKey)
        {
            KeyName = keyName;
            PublicKey = publicKey;
        }

        public string KeyName { get; private set; }

        public byte[] PublicKey { get; private set; }
    }
}
