/*
 * Display data for a mod's integrity state: a status plus a text and a description. The Ok and
 * Unknown factories build the two states that have no text. They use empty strings rather than
 * null, so consumers never get null text from them.
 */
namespace Launcher.Extensions.ViewModels {
    public class ModCorruptionViewModel {
        public ModCorruptionViewModelStatus Status { get; set; }
        public string DisplayString { get; set; }
        public string DisplayDescription { get; set; }

        public ModCorruptionViewModel(
            ModCorruptionViewModelStatus status, string displayString, string displayDescription) {
            Status = status;
            DisplayString = displayString;
            DisplayDescription = displayDescription;
        }

        public static ModCorruptionViewModel Ok() {
            return new ModCorruptionViewModel(ModCorruptionViewModelStatus.OK, "", "");
        }

        public static ModCorruptionViewModel Unknown() {
            return new ModCorruptionViewModel(ModCorruptionViewModelStatus.Unknown, "", "");
        }
    }
}
