using System;
using System.Collections.Generic;
using System.Linq;

namespace Launcher.Extensions.ViewModels
{
    /// <summary>
    /// A mod named in a shared mod list or preset.
    /// </summary>
    public interface IModDescriptor
    {
    }

    /// <summary>
    /// A Workshop mod, by its published id.
    /// </summary>
    public class SteamModDescriptor : IModDescriptor
    {
        public SteamModDescriptor(ulong steamId)
        {
            SteamId = steamId;
        }

        public ulong SteamId { get; private set; }
    }

    /// <summary>
    /// A local mod, by its name and folder name (and the web page it came from, if known). Written
    /// to a shared list as "local:" and the three parts, each URI-escaped, joined by '|'.
    /// </summary>
    public class LocalModDescriptor : IModDescriptor
    {
        private const string Prefix = "local:";

        public LocalModDescriptor(string displayName, string modFolderName, string url)
        {
            DisplayName = displayName;
            ModFolderName = modFolderName;
            Url = url;
        }

        public string DisplayName { get; private set; }

        public string ModFolderName { get; private set; }

        public string Url { get; private set; }

        /// <summary>
        /// Reads the form ToString writes; throws FormatException for anything else.
        /// </summary>
        public static LocalModDescriptor FromString(string text)
        {
            if (text == null || !text.StartsWith(Prefix, StringComparison.Ordinal))
            {
                throw new FormatException("Not a local mod descriptor.");
            }

            var parts = text.Substring(Prefix.Length).Split('|');
            if (parts.Length != 3)
            {
                throw new FormatException("A local mod descriptor has three parts.");
            }

            var values = parts.Select(Uri.UnescapeDataString).ToArray();
            return new LocalModDescriptor(values[0], values[1], values[2].Length == 0 ? null : values[2]);
        }

        public override string ToString()
        {
            return Prefix + string.Join("|", new[] { DisplayName, ModFolderName, Url }.Select(t => Uri.EscapeDataString(t ?? "")));
        }
    }

    /// <summary>
    /// A mod list or preset read from a shared file.
    /// </summary>
    public class PresetTransferInfo
    {
        public PresetTransferInfo(string presetName, IEnumerable<IModDescriptor> modDescriptors)
        {
            PresetName = presetName;
            ModDescriptors = modDescriptors.ToList();
        }

        /// <summary>
        /// Empty for a plain mod list.
        /// </summary>
        public string PresetName { get; private set; }

        public IList<IModDescriptor> ModDescriptors { get; private set; }
    }
}
