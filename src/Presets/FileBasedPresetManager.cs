/*
 * Stores addon presets as small XML files in one folder. Each user preset lives in its own file
 * named after the preset. One default preset has a fixed file name with a different extension, so
 * the folder scan in LoadPresets does not pick it up. Saving writes the current time and the addon
 * ids, and loading reads them back, rebuilding identifiers through the addon factory. The path
 * helpers create the folder on demand, so even a removal creates an empty folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Launcher.Extensions.Models;
using log4net;
using Utils;

namespace Launcher.Presets
{
    public class FileBasedPresetManager : IPresetManager
    {
        private const string UserPresetExtension = ".preset2";
        private const string DefaultPresetExtension = ".defaultpreset2";

        private const string UserPresetFileMask = "*" + UserPresetExtension;
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        public string PresetFolder { get; set; }

        /// <summary>
        /// Both checks run only here; a later assignment to PresetFolder is not validated.
        /// </summary>
        public FileBasedPresetManager(string presetFolder)
        {
            if (presetFolder == null)
                throw new ArgumentNullException("presetFolder");
            if (string.IsNullOrWhiteSpace(presetFolder))
                throw new ArgumentException("Folder name can't be empty or contain only whitespace characters.", "presetFolder");

            PresetFolder = presetFolder;
        }

        /// <summary>
        /// Lazy iterator: no files are read until enumeration, and a missing folder yields nothing.
        /// Each file that fails to load is logged with a warning and skipped, so one corrupt preset
        /// does not hide the rest.
        /// </summary>
        public IEnumerable<PresetInfo> LoadPresets()
        {
            if (!Directory.Exists(PresetFolder))
                yield break;
            var result = Directory
                .EnumerateFiles(PresetFolder, UserPresetFileMask)
                .Select(f => new FileInfo(f));

            foreach (var file in result)
            {
                PresetInfo preset = null;
                try
                {
                    preset = LoadPreset(file.FullName);
                }
                catch (XmlException ex)
                {
                    Logger.WarnFormat("Loading preset from file failed: '{0}'.", file);
                    Logger.WarnFormat("File is corrupted: {0}:line {1} col {2}", ex.Message, ex.LineNumber,
                        ex.LinePosition);
                }
                catch (Exception ex)
                {
                    Logger.WarnFormat("Loading preset from file failed: '{0}'.", file);
                    Logger.Warn(ex);
                }
                if (preset != null)
                    yield return preset;
            }
        }

        /// <summary>
        /// The file name comes from the preset name, so saving under an existing name overwrites
        /// that file.
        /// </summary>
        public void SavePreset(PresetInfo dto)
        {
            var document = CreatePresetDocument(dto);
            string filePath = GetPresetFullPath(dto);
            document.Save(filePath);
        }

        public void SaveDefaultPreset(PresetInfo dto)
        {
            var document = CreatePresetDocument(dto);
            var defaultPresetFile = GetDefaultPresetFile();
            document.Save(defaultPresetFile);
        }

        /// <summary>
        /// Produces addons-presets holding last-update, set to the current local time, and
        /// published-ids, with one id element per addon in list order.
        /// </summary>
        private XDocument CreatePresetDocument(PresetInfo dto)
        {
            var document = new XDocument(
                new XElement("addons-presets",
                    new XElement("last-update", DateTime.Now),
                    new XElement("published-ids",
                        from id in dto.Addons select new XElement("id", id)
                    )
                )
            );
            return document;
        }

        /// <summary>
        /// Despite the parameter name, the argument is used as a file path; LoadPresets passes each
        /// file's full path.
        /// </summary>
        public PresetInfo LoadPreset(string presetName)
        {
            return LoadFromFile(new PresetInfo(), presetName);
        }

        /// <summary>
        /// Any failure, including a missing file, yields null instead of an exception.
        /// </summary>
        public PresetInfo LoadDefaultPreset()
        {
            try
            {
                return LoadFromFile(new PresetInfo(), GetDefaultPresetFile());
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void RemovePreset(PresetInfo dto)
        {
            File.Delete(GetPresetFullPath(dto));
        }

        private void EnsurePresetFolderExists()
        {
            if (!Directory.Exists(PresetFolder))
                Directory.CreateDirectory(PresetFolder);
        }

        private string GetPresetFullPath(PresetInfo dto)
        {
            EnsurePresetFolderExists();

            return Path.Combine(PresetFolder, dto.PresetName + UserPresetExtension);
        }

        private string GetDefaultPresetFile()
        {
            EnsurePresetFolderExists();

            return Path.Combine(PresetFolder, "arma3" + DefaultPresetExtension);
        }

        /// <summary>
        /// Fills dto from the XML file and returns it. The preset name is the trimmed file name
        /// without its extension, so ' My Mods .preset2' gives 'My Mods'. A missing last-update
        /// element makes the DateTime cast throw. Ids the factory rejects are logged and skipped
        /// while the rest are kept. A missing published-ids element leaves the addon list empty.
        /// </summary>
        private PresetInfo LoadFromFile(PresetInfo dto, string filename)
        {
            if (filename == null)
                throw new ArgumentNullException("filename");
            if (filename.Trim().Length == 0)
                throw new ArgumentException("Filename can't be empty.", "filename");

            var document = XDocument.Load(filename, LoadOptions.PreserveWhitespace);
            if (document.Root == null)
                throw new InvalidOperationException("Preset file is not invalid format.");

            dto.PresetName = Path.GetFileNameWithoutExtension(filename).Trim();
            dto.LastUpdate = (DateTime)document.Root.Element("last-update");

            var publishedIdsParrentElement = document.Root.Element("published-ids");
            if (publishedIdsParrentElement != null)
            {
                foreach (var publishedIdElement in publishedIdsParrentElement.Elements("id"))
                {
                    try
                    {
                        var addonId = AddonIdentifierFactory.Create((string)publishedIdElement);
                        dto.Addons.Add(addonId);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                }
            }

            return dto;
        }
    }
}
