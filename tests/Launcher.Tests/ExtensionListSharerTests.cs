/*
 * Checks the import side of mod-list sharing. LoadPresetFromFile turns a preset page's meta tags
 * and ModContainer rows into a preset name and a list of Workshop and local mod descriptors.
 * TryLoadPresetFromFile gives null for text that is not such a page. The static ExtractSteamIds
 * collects Workshop ids from free text. Each test builds its own sharer with no managers.
 */
namespace Launcher.Tests
{
    using System.Linq;

    using Launcher.Extensions.ViewModels;

    using Xunit;

    /// <summary>
    /// Importing a shared mod list: a preset page read back into Workshop and local mods, and
    /// Workshop ids pulled out of pasted text. Reading uses none of the sharer's managers, so none
    /// are given. (A page written with mods needs ExtensionInfo, which can't load under Mono.)
    /// </summary>
    public class ExtensionListSharerTests
    {
        private static ExtensionListSharer CreateSharer()
        {
            // All three constructor arguments are null, so these tests pass only while reading and
            // id extraction never touch the managers.
            return new ExtensionListSharer(null, null, null);
        }

        [Fact]
        public void APresetPageGivesItsNameItsWorkshopModsAndItsLocalMods()
        {
            // The descriptor's string form is written into the data-meta attribute below, and the
            // " | 2" in its display name shows that such characters survive the round trip.
            var local = new LocalModDescriptor("My Mod | 2", "@my_mod", null);
            var page =
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><html><head>" +
                "<meta name=\"arma:Type\" content=\"preset\" /><meta name=\"arma:PresetName\" content=\"Weekend\" />" +
                "</head><body><table>" +
                "<tr data-type=\"ModContainer\"><td data-type=\"DisplayName\">CBA</td>" +
                "<td><a href=\"https://steamcommunity.com/sharedfiles/filedetails/?id=450814997\" data-type=\"Link\">link</a></td></tr>" +
                "<tr data-type=\"ModContainer\"><td data-type=\"DisplayName\">My Mod</td>" +
                "<td><span data-type=\"Link\" data-meta=\"" + local + "\">@my_mod</span></td></tr>" +
                "<tr data-type=\"ModContainer\"><td><span data-type=\"Link\" data-meta=\"unreadable\">x</span></td></tr>" +
                "</table></body></html>";

            // Three rows go in and two come out. The row whose data-meta cannot be read is dropped
            // instead of failing the whole load, and the rows keep page order, so the Workshop
            // link comes first.
            var preset = CreateSharer().LoadPresetFromFile(page);

            Assert.Equal("Weekend", preset.PresetName);
            Assert.Equal(2, preset.ModDescriptors.Count);
            Assert.Equal(450814997UL, ((SteamModDescriptor)preset.ModDescriptors[0]).SteamId);
            var readLocal = (LocalModDescriptor)preset.ModDescriptors[1];
            // A null Url comes back as null, not as an empty string.
            Assert.Equal(new[] { "My Mod | 2", "@my_mod", null }, new[] { readLocal.DisplayName, readLocal.ModFolderName, readLocal.Url });
        }

        [Fact]
        public void APresetPageWrittenByTheBuilderIsReadBackWithItsName()
        {
            // The page is an empty builder with only a name. The declaration is prepended because
            // XDocument.ToString leaves it out, and with it the text matches what a saved file
            // would hold.
            var page = new HtmlModListBuilder { PresetName = "Weekend" }.BuildDocument();

            var preset = CreateSharer().LoadPresetFromFile(page.Declaration + page.ToString());

            Assert.Equal("Weekend", preset.PresetName);
            Assert.Empty(preset.ModDescriptors);
        }

        [Fact]
        public void TextThatIsNoPageGivesNoPreset()
        {
            // Text with a Workshop id in steam: form is still not a page, so the Try variant gives
            // null instead of a preset.
            Assert.Null(CreateSharer().TryLoadPresetFromFile("steam:450814997, and more"));
        }

        [Fact]
        public void WorkshopIdsArePulledFromLinksAndSteamNotationOnce()
        {
            var text = "Mods\n----\nCBA, https://steamcommunity.com/sharedfiles/filedetails/?id=450814997\n" +
                       "ACE, http://steamcommunity.com/sharedfiles/filedetails/?id=463939057\n" +
                       "again steam:450814997 and steam:843577117; not 12345 nor id=999";

            var ids = ExtensionListSharer.ExtractSteamIds(text);

            // Both http and https links count, and so does steam: notation. A bare number and an
            // id= with no link are ignored, and 450814997, which appears twice, is returned once.
            // Sorting makes the check independent of the order the ids come back in.
            Assert.Equal(new ulong[] { 450814997, 463939057, 843577117 }, ids.OrderBy(t => t).ToArray());
        }
    }
}
