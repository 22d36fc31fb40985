/*
 * Exercises a FileBasedPresetManager over a folder unique to each test instance. Presets are
 * saved, listed, renamed by removing and saving again, and deleted. The default preset is kept
 * apart from the named ones, and a broken file is skipped while listing. Dispose deletes the
 * folder, so no state carries over from one test to the next.
 */
using System;
using System.IO;
using System.Linq;
using Launcher.Extensions.Models;
using Launcher.Presets;
using Xunit;

namespace Launcher.Tests
{
    /// <summary>
    /// Presets kept as files in a temp folder by the file-based preset manager.
    /// </summary>
    public class FileBasedPresetManagerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds one instance per test and each instance gets a new Guid, so every test
        /// starts with a folder of its own that does not exist yet.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "presets-" + Guid.NewGuid().ToString("N"));
        private readonly FileBasedPresetManager _manager;

        public FileBasedPresetManagerTests()
        {
            _manager = new FileBasedPresetManager(_folder);
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        private static IAddonIdentifier[] Mods()
        {
            // A fresh array with one Workshop and one local identifier is built on each call, so
            // the comparisons below rest on element equality of the identifiers.
            return new IAddonIdentifier[] { new SteamAddonIdentifier(450814997), new LocalAddonIdentifier(Path.Combine(Path.GetTempPath(), "@local")) };
        }

        [Fact]
        public void SavedPresetIsListedWithItsMods()
        {
            _manager.SavePreset(new PresetInfo("Coop", Mods()));

            var preset = Assert.Single(_manager.LoadPresets());
            Assert.Equal("Coop", preset.PresetName);
            Assert.Equal(Mods(), preset.Addons);
        }

        [Fact]
        public void RenamedPresetIsListedUnderTheNewNameOnly()
        {
            _manager.SavePreset(new PresetInfo("Coop", Mods()));

            // As PresetViewModel renames: the old preset is removed and saved again under the new name.
            _manager.RemovePreset(new PresetInfo("Coop"));
            _manager.SavePreset(new PresetInfo("Weekend", Mods()));

            var preset = Assert.Single(_manager.LoadPresets());
            Assert.Equal("Weekend", preset.PresetName);
            Assert.Equal(Mods(), preset.Addons);
        }

        [Fact]
        public void DeletedPresetIsGoneFromDisk()
        {
            _manager.SavePreset(new PresetInfo("Coop", Mods()));
            _manager.SavePreset(new PresetInfo("Solo"));

            _manager.RemovePreset(new PresetInfo("Coop"));

            Assert.Equal(new[] { "Solo" }, _manager.LoadPresets().Select(t => t.PresetName));
            // A named preset is stored as its name plus ".preset2" in the folder, so removing it
            // must delete that file as well as drop it from the list.
            Assert.False(File.Exists(Path.Combine(_folder, "Coop.preset2")));
        }

        [Fact]
        public void DefaultPresetKeepsTheLoadedModsApartFromTheNamedPresets()
        {
            // Before any save there is no default preset, and null is returned rather than an
            // empty one.
            Assert.Null(_manager.LoadDefaultPreset());

            // The name given here is never checked. Only the mods are compared, and the default
            // must not show up among the named presets.
            _manager.SaveDefaultPreset(new PresetInfo("dummy", Mods()));

            Assert.Equal(Mods(), _manager.LoadDefaultPreset().Addons);
            Assert.Empty(_manager.LoadPresets());
        }

        [Fact]
        public void CorruptedPresetFileIsSkipped()
        {
            _manager.SavePreset(new PresetInfo("Coop", Mods()));
            // The root element is never closed, so the file is invalid XML, yet listing must still
            // return the good preset.
            File.WriteAllText(Path.Combine(_folder, "Broken.preset2"), "<addons-presets>");

            Assert.Equal(new[] { "Coop" }, _manager.LoadPresets().Select(t => t.PresetName));
        }
    }
}
