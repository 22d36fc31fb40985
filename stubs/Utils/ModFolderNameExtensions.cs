// Stand-in for the maker's Utils library (not available): GetModFolderName, the folder name a mod
// gets on disk from its display name.
namespace Utils
{
    using System.IO;
    using System.Linq;

    public static class ModFolderNameExtensions
    {
        /// <summary>
        /// "@" followed by the name with spaces as underscores and the characters the system
        /// forbids in a file name left out: "My Mod 2" gives "@My_Mod_2".
        /// </summary>
        public static string GetModFolderName(this string displayName)
        {
            var invalid = Path.GetInvalidFileNameChars();
            var name = new string((displayName ?? "").Trim().TrimStart('@')
                .Where(c => !invalid.Contains(c)).ToArray()).Replace(' ', '_');
            return "@" + name;
        }
    }
}
