/*
 * Checks a mod folder's signature files against its packed archives. For each .pbo or .ebo file in
 * the folder's Addons subdirectory, it takes the hash stored in the file's last 20 bytes and
 * reuses cached entries from the PBO registry unless forced. Each .bisign file whose name begins
 * with the archive's full name plus a dot is read through the bisign registry cache and attached
 * to that archive. Every attached signature is then checked with RSA against the archive hash, and
 * keys that verify are recorded on the archive.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using log4net;
using Utils;
using Utils.Collections;
using Utils.GameData;

namespace Launcher.Extensions
{
    internal class ModSignatureCalculator
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();
        private const string HashFunctionName = "SHA1";
        private readonly PboRegistry _pboRegistry;
        private readonly BisignRegistry _bisignRegistry;
        /// <summary>
        /// One RSA provider is shared by all checks, and each check imports its own key blob first.
        /// </summary>
        private readonly RSACryptoServiceProvider _rsa;

        public ModSignatureCalculator([NotNull] PboRegistry pboRegistry, BisignRegistry bisignRegistry)
        {
            if (pboRegistry == null) throw new ArgumentNullException(nameof(pboRegistry));

            _pboRegistry = pboRegistry;
            _bisignRegistry = bisignRegistry;
            _rsa = new RSACryptoServiceProvider();
        }


        /// <summary>
        /// Returns false when the folder or its Addons directory is missing. With force set, cached
        /// archive hashes are re-read and replaced in the registry.
        /// </summary>
        public bool RecalculateSignature(Models.ExtensionInfo extension, bool force = false)
        {
            Stopwatch sw = Stopwatch.StartNew();

            if (extension.FileSystemObject == null)
                return false;

            var dir = (DirectoryInfo)extension.FileSystemObject;
            if (!dir.Exists)
                return false;

            string adddonsPath = Path.Combine(dir.FullName, "Addons");
            if (!Directory.Exists(adddonsPath))
                return false;

            var addons = new DirectoryInfo(adddonsPath);
            ISet<FileInfo> pbosFileInfos = addons.GetFiles("*.pbo").Concat(addons.GetFiles("*.ebo")).ToHashSet();
            ISet<FileInfo> sigFileInfos = addons.GetFiles("*.bisign").ToHashSet();

            var pboInfos = new List<PboMetaData>();

            foreach (FileInfo filename in pbosFileInfos)
            {
                PboMetaData pboInfo = _pboRegistry.Get(filename);
                // An archive whose hash cannot be read is logged and skipped, so it adds nothing
                // to the result.
                if (pboInfo == null || force)
                {
                    try
                    {
                        Logger.InfoFormat("PBO cache miss {0}", filename);
                        byte[] hash = GetHashFromPbo(filename.FullName);
                        pboInfo = new PboMetaData(filename.FullName, hash, filename.LastWriteTimeUtc, filename.Length);
                        _pboRegistry.Add(pboInfo);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn(ex);
                        continue;
                    }
                }
                pboInfos.Add(pboInfo);

                // Paths are compared ignoring case, so an archive already listed on the extension
                // is not added twice.
                if (!extension.Files.Any(t => string.Equals(t.FileName, filename.FullName, StringComparison.InvariantCultureIgnoreCase)))
                    extension.Files.Add(pboInfo);

                // For archive "x.pbo" this matches "x.pbo.key1.bisign" but not "x.pbo1.bisign".
                IEnumerable<FileInfo> matchingSigFileInfos = sigFileInfos.Where(t => t.FullName.StartsWith(filename.FullName + ".", StringComparison.InvariantCultureIgnoreCase));
                foreach (FileInfo sigFileInfo in matchingSigFileInfos)
                {
                    try
                    {
                        BisignMetadata sigFromCacheOrNull = _bisignRegistry.Get(sigFileInfo.FullName);
                        BiSignature sig;
                        if (sigFromCacheOrNull != null)
                        {
                            sig = new BiSignature(sigFromCacheOrNull.KeyName, sigFromCacheOrNull.KeyData, sigFromCacheOrNull.SignatureData);
                        }
                        else
                        {
                            sig = BiSignature.FromFile(sigFileInfo.FullName);
                            _bisignRegistry.Add(new BisignMetadata(sigFileInfo.FullName, sigFileInfo.LastWriteTimeUtc, sigFileInfo.Length, sig.KeyName, sig.PublicKey, sig.Signature2));
                        }
                        pboInfo.Signatures.Add(sig);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn(ex);
                    }
                }
            }

            // Starts false when no archive was read; each signature then ANDs in its result, and
            // any exception forces false.
            bool success = pboInfos.Any();
            foreach (PboMetaData f in pboInfos.OrderBy(t => t.FileName))
            {
                foreach (BiSignature pboSignature in f.Signatures)
                {
                    try
                    {
                        // VerifyHash checks against whichever key was imported last, so the import
                        // must come first.
                        _rsa.ImportCspBlob(pboSignature.PublicKey);
                        bool verified = _rsa.VerifyHash(f.Hash, HashFunctionName, pboSignature.Signature2);
                        if (verified)
                            f.MatchingKeys.Add(new BiKey(pboSignature.KeyName, pboSignature.PublicKey));
                        success &= verified;
                    }
                    catch (Exception ex)
                    {
                        success = false;
                        Logger.Warn(ex);
                    }
                }
            }
            return success;
        }


        /// <summary>
        /// The archive's SHA-1 hash is taken from its trailing 20 bytes. Opening with
        /// FileShare.ReadWrite lets the read proceed while another process has the file open for
        /// writing.
        /// </summary>
        private static byte[] GetHashFromPbo(string filename)
        {
            var sha1 = new byte[20];
            using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fs.Seek(-20, SeekOrigin.End);
                fs.Read(sha1, 0, 20);
            }
            return sha1;
        }
    }
}
