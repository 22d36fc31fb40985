/*
 * Exercises ModFolderIntegrityChecker against folders built under a fresh temp directory, which
 * Dispose deletes with all its contents. The tests fix these outcomes: a folder whose Addons
 * subfolder holds a .pbo file checks as ModOkResult. A folder with no Addons, an Addons holding no
 * package, or a path that does not exist gives a ModCorruptedResult whose Reason names the case,
 * and IsModFolder is false for such a folder.
 */
namespace Launcher.Tests
{
    using System;
    using System.IO;

    using Launcher.Extensions;

    using Xunit;

    public class ModFolderIntegrityCheckerTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "modcheck-" + Guid.NewGuid().ToString("N"));

        public ModFolderIntegrityCheckerTests()
        {
            Directory.CreateDirectory(_root);
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        [Fact]
        public void AFolderWithPackedAddonsIsAMod()
        {
            var mod = Path.Combine(_root, "@good");
            Directory.CreateDirectory(Path.Combine(mod, "Addons"));
            // Sixty-four zero bytes suffice, since this test depends only on the file existing
            // with a .pbo extension.
            File.WriteAllBytes(Path.Combine(mod, "Addons", "good_main.pbo"), new byte[64]);

            var checker = new ModFolderIntegrityChecker();

            Assert.True(checker.IsModFolder(mod));
            Assert.IsType<ModOkResult>(checker.Check(mod));
        }

        [Fact]
        public void MissingAddonsOrPackagesTellWhyTheFolderIsCorrupted()
        {
            var noAddons = Path.Combine(_root, "@noaddons");
            Directory.CreateDirectory(noAddons);
            var empty = Path.Combine(_root, "@empty");
            Directory.CreateDirectory(Path.Combine(empty, "Addons"));
            // A .txt file gives Addons content but no .pbo or .ebo, which is the case
            // NoPboOrEboFoundInAddonsFolder reports.
            File.WriteAllText(Path.Combine(empty, "Addons", "readme.txt"), "no packages here");

            var checker = new ModFolderIntegrityChecker();

            Assert.Equal(ModCorruptionReason.AddonFolderNotFound, ((ModCorruptedResult)checker.Check(noAddons)).Reason);
            Assert.Equal(ModCorruptionReason.NoPboOrEboFoundInAddonsFolder, ((ModCorruptedResult)checker.Check(empty)).Reason);
            // The @gone path is never created, so it gives the reason for a missing file system
            // object.
            Assert.Equal(ModCorruptionReason.FileSystemObjectNotExists, ((ModCorruptedResult)checker.Check(Path.Combine(_root, "@gone"))).Reason);
            Assert.False(checker.IsModFolder(empty));
        }
    }
}
