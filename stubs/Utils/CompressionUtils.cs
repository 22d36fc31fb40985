// Stand-in for the maker's Utils library (not available): CompressionUtils.CreateZip, which packs
// a list of files into a zip archive.
namespace Utils
{
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;

    public static class CompressionUtils
    {
        /// <summary>
        /// Writes the files (flat, by file name) into a new zip. Level 0 stores, 1-5 is fastest,
        /// 6-9 optimal. With <paramref name="readOpenFiles"/> files still open for writing (live
        /// log files) are read with shared access instead of failing.
        /// </summary>
        public static void CreateZip(string zipFilePath, IEnumerable<string> files, int compressionLevel, bool readOpenFiles)
        {
            var level = compressionLevel <= 0 ? CompressionLevel.NoCompression
                : compressionLevel < 6 ? CompressionLevel.Fastest
                : CompressionLevel.Optimal;
            var share = readOpenFiles ? FileShare.ReadWrite | FileShare.Delete : FileShare.Read;
            var names = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);

            using (var zipStream = new FileStream(zipFilePath, FileMode.CreateNew, FileAccess.Write))
            using (var archive = new ZipArchive(zipStream, ZipArchiveMode.Create))
            {
                foreach (var file in files)
                {
                    var fullPath = Path.GetFullPath(file);
                    if (string.Equals(fullPath, Path.GetFullPath(zipFilePath), System.StringComparison.OrdinalIgnoreCase))
                        continue;
                    var name = Path.GetFileName(fullPath);
                    if (!names.Add(name))
                        continue;
                    var entry = archive.CreateEntry(name, level);
                    entry.LastWriteTime = File.GetLastWriteTime(fullPath);
                    using (var input = new FileStream(fullPath, FileMode.Open, FileAccess.Read, share))
                    using (var output = entry.Open())
                        input.CopyTo(output);
                }
            }
        }
    }
}
