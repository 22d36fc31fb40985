namespace Launcher.Extensions
{
    using System.Collections.Generic;
    using System.Linq;

    using Utils.IO.PortableExecutable;

    /// <summary>
    /// A game extension library of a mod: the builds of one DLL, "name.dll" for 32-bit and
    /// "name_x64.dll" for 64-bit games.
    /// </summary>
    public class ExtensionLibrary
    {
        public ExtensionLibrary(string invariantName, IEnumerable<ExtensionLibraryFile> files)
        {
            InvariantName = invariantName;
            Files = files.ToList();
        }

        /// <summary>
        /// The library name without the bitness suffix and extension.
        /// </summary>
        public string InvariantName { get; private set; }

        public IList<ExtensionLibraryFile> Files { get; private set; }

        public bool Has32Bit
        {
            get { return Has(Bitness.Bitness32); }
        }

        public bool Has64Bit
        {
            get { return Has(Bitness.Bitness64); }
        }

        /// <summary>
        /// A file meant for another bitness than it is built for, or not a library at all.
        /// </summary>
        public bool IsCorrupted
        {
            get { return Files.Any(t => !t.IsCorrect); }
        }

        /// <summary>
        /// Whether a build for the bitness is present, whatever its content.
        /// </summary>
        public bool Has(Bitness bitness)
        {
            return Files.Any(t => t.Bitness == bitness);
        }

        /// <summary>
        /// Whether a build for the bitness is present and is really built for it.
        /// </summary>
        public bool HasCorrect(Bitness bitness)
        {
            return Files.Any(t => t.Bitness == bitness && t.IsCorrect);
        }
    }

    /// <summary>
    /// One file of an extension library: the bitness its name asks for and whether the image
    /// matches it.
    /// </summary>
    public class ExtensionLibraryFile
    {
        public ExtensionLibraryFile(string fullName, Bitness bitness, bool isCorrect)
        {
            FullName = fullName;
            Bitness = bitness;
            IsCorrect = isCorrect;
        }

        public string FullName { get; private set; }

        public Bitness Bitness { get; private set; }

        public bool IsCorrect { get; private set; }
    }
}
