namespace Launcher.Extensions.ViewModels
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The extension libraries found in one mod folder.
    /// </summary>
    public class ExtensionLibrariesCheckResult
    {
        public ExtensionLibrariesCheckResult(IEnumerable<ExtensionLibrary> extensionLibraries)
        {
            ExtensionLibraries = extensionLibraries.ToList();
        }

        public IList<ExtensionLibrary> ExtensionLibraries { get; private set; }

        /// <summary>
        /// A library that comes only as a 32-bit build.
        /// </summary>
        public bool Any32BitOnly
        {
            get { return ExtensionLibraries.Any(t => t.Has32Bit && !t.Has64Bit); }
        }

        /// <summary>
        /// A library that comes only as a 64-bit build.
        /// </summary>
        public bool Any64BitOnly
        {
            get { return ExtensionLibraries.Any(t => t.Has64Bit && !t.Has32Bit); }
        }
    }
}
