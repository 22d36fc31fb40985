namespace Launcher.Extensions
{
    using System;
    using System.IO;
    using System.Linq;

    using Launcher.Extensions.ViewModels;

    using Utils.IO.PortableExecutable;

    /// <summary>
    /// Finds the game extension libraries in the root of a mod folder and reads the bitness of
    /// each file.
    /// </summary>
    public class ExtensionLibrariesChecker
    {
        private const string Suffix64 = "_x64";

        public ExtensionLibrariesCheckResult Check(string modFolderPath)
        {
            var directory = new DirectoryInfo(modFolderPath);
            if (!directory.Exists)
            {
                return new ExtensionLibrariesCheckResult(Enumerable.Empty<ExtensionLibrary>());
            }

            var libraries = directory.EnumerateFiles("*.dll", SearchOption.TopDirectoryOnly)
                .Select(ToLibraryFile)
                .GroupBy(t => t.Item1, StringComparer.OrdinalIgnoreCase)
                .Select(g => new ExtensionLibrary(g.Key, g.Select(t => t.Item2)))
                .ToList();

            return new ExtensionLibrariesCheckResult(libraries);
        }

        private static Tuple<string, ExtensionLibraryFile> ToLibraryFile(FileInfo file)
        {
            var name = Path.GetFileNameWithoutExtension(file.Name);
            var expected = Bitness.Bitness32;
            if (name.EndsWith(Suffix64, StringComparison.OrdinalIgnoreCase))
            {
                name = name.Substring(0, name.Length - Suffix64.Length);
                expected = Bitness.Bitness64;
            }

            var actual = PortableExecutableParser.GetBitness(file.FullName);
            return Tuple.Create(name, new ExtensionLibraryFile(file.FullName, expected, actual == expected));
        }
    }
}
