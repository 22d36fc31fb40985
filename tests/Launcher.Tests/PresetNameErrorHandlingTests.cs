/*
 * Checks PresetNameErrorHandling against two existing presets, Coop and Solo. An accepted name
 * gives the empty string. A refused name gives the matching message from DummyStrings, which the
 * constructor installs as Strings.Instance before each test. That process-wide assignment is why
 * the class joins the Process-wide state collection.
 */
using Launcher.ViewModels;
using Xunit;

namespace Launcher.Tests
{
    /// <summary>
    /// The rules for a new preset name and for a rename, against the presets already there.
    /// </summary>
    [Collection("Process-wide state")]
    public class PresetNameErrorHandlingTests
    {
        private readonly DummyStrings _strings = new DummyStrings();
        /// <summary>
        /// The presets are built with null, since only their Name values take part in these checks.
        /// </summary>
        private readonly PresetViewModel[] _presets = { new PresetViewModel(null) { Name = "Coop" }, new PresetViewModel(null) { Name = "Solo" } };

        public PresetNameErrorHandlingTests()
        {
            Strings.Instance = _strings;
        }

        [Fact]
        public void EmptyNameIsRefused()
        {
            // A name of spaces alone counts as empty.
            Assert.Equal(_strings.PresetNameErrorHandling_ErrorMessage_EmptyPresetNameIsNotAllowed, PresetNameErrorHandling.GetErrorMessageForPresetName("  ", _presets));
        }

        [Fact]
        public void NameLongerThanThirtyCharactersIsRefused()
        {
            // Thirty characters is the longest accepted name; thirty-one gets the limit message.
            Assert.Equal("", PresetNameErrorHandling.GetErrorMessageForPresetName(new string('a', 30), _presets));
            Assert.Equal(_strings.PresetNameErrorHandling_ErrorMessage_PresetNameIsLongerThanLimit, PresetNameErrorHandling.GetErrorMessageForPresetName(new string('a', 31), _presets));
        }

        [Fact]
        public void NameMayHoldOnlyLettersDigitsAndSpaces()
        {
            Assert.Equal("", PresetNameErrorHandling.GetErrorMessageForPresetName("Coop 2", _presets));
            Assert.Equal(_strings.PresetNameErrorHandling_ErrorMessage_PresetNameMayConsistsOnlyOfLettersAndDigits, PresetNameErrorHandling.GetErrorMessageForPresetName("Coop/2", _presets));
            // Clear removes the outer spaces and the '/' and '!' characters, so " Coop/2! "
            // becomes "Coop2".
            Assert.Equal("Coop2", PresetNameErrorHandling.Clear(" Coop/2! "));
        }

        [Fact]
        public void NameOfAnExistingPresetIsRefused()
        {
            Assert.Equal(_strings.PresetNameErrorHandling_ErrorMessage_PresetWithSameNameExists, PresetNameErrorHandling.GetErrorMessageForPresetName("Coop", _presets));
        }

        [Fact]
        public void RenameOntoAnotherPresetIsRefusedButKeepingTheNameIsAllowed()
        {
            // Renaming Coop to Solo collides with the other preset, while keeping Coop or choosing
            // an unused name is valid.
            Assert.Equal(_strings.PresetNameErrorHandling_ErrorMessage_AnotherPresetAlreadyExistsWhenRename, PresetNameErrorHandling.GetErrorMessageForPresetNameForRename("Coop", "Solo", _presets));
            Assert.True(PresetNameErrorHandling.CheckNameIsValidForRename("Coop", "Coop", _presets));
            Assert.True(PresetNameErrorHandling.CheckNameIsValidForRename("Coop", "Weekend", _presets));
        }
    }
}
