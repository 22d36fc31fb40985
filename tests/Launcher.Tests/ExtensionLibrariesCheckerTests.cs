namespace Launcher.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using Launcher.Extensions;
    using Utils.IO.PortableExecutable;
    using Xunit;

    public class ExtensionLibrariesCheckerTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder, so parallel runs never share files. Dispose
        /// deletes it recursively.
        /// </summary>
        private readonly string _modFolder = Path.Combine(Path.GetTempPath(), "launcher-libs-" + Guid.NewGuid().ToString("N"));

        public ExtensionLibrariesCheckerTests()
        {
            Directory.CreateDirectory(_modFolder);
        }

        public void Dispose()
        {
            Directory.Delete(_modFolder, true);
        }

        [Fact]
        public void BitnessOfEachLibraryIsReadFromItsHeader()
        {
            var standIns = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "standins");
            File.Copy(Path.Combine(standIns, "Arma3.exe"), Path.Combine(_modFolder, "ext.dll"));
            File.Copy(Path.Combine(standIns, "Arma3_x64.exe"), Path.Combine(_modFolder, "ext_x64.dll"));
            // A 32-bit image under an _x64 name. Bitness is read from the header, not the name, so
            // the library is present for 64 bits but not with the correct bitness.
            File.Copy(Path.Combine(standIns, "Arma3.exe"), Path.Combine(_modFolder, "wrong_x64.dll"));

            // Entries are keyed by InvariantName, which drops the _x64 suffix, so ext.dll and
            // ext_x64.dll form one entry.
            var libraries = new ExtensionLibrariesChecker().Check(_modFolder).ExtensionLibraries.ToDictionary(l => l.InvariantName);

            Assert.True(libraries["ext"].HasCorrect(Bitness.Bitness32));
            Assert.True(libraries["ext"].HasCorrect(Bitness.Bitness64));
            Assert.True(libraries["wrong"].Has(Bitness.Bitness64));
            Assert.False(libraries["wrong"].HasCorrect(Bitness.Bitness64));
        }
    }
}
