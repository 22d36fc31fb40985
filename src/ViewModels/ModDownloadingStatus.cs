/*
 * Holds a Steam download's megabyte counts, mod name and percentage with the display text, and the
 * constructor stores that percentage in the inherited Progress.
 */
namespace Launcher.ViewModels
{
    internal class ModDownloadingStatus : StringModStatus
    {
        public double DoneMb { get; set; }
        public double TotalMb { get; set; }
        public string ModName { get; set; }

        public ModDownloadingStatus(double doneMb, double totalMb, double progress, string modName, string text) : base(text)
        {
            DoneMb = doneMb;
            TotalMb = totalMb;
            Progress = progress;
            ModName = modName;
        }
    }
}
