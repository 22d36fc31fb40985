/*
 * Feeds paths to SmartLocalModImporter.AddLocalModsFromPaths and compares its results with the
 * directories that RecordingLocalStorage received through AddDirectory. MakeMod builds a folder
 * with an Addons subfolder under a temp root that Dispose deletes, adding one .pbo file when
 * asked. A path may be a mod, the mod's Addons folder, or a folder of mods. Each result carries
 * its check outcome, and in these tests only folders that pass reach the storage.
 */
namespace Launcher.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;

    using Launcher.Extensions;
    using Launcher.Extensions.Models;
    using Launcher.Properties;
    using Launcher.ViewModels;

    using Utils.Collections;

    using Xunit;

    /// <summary>
    /// Adding local mod folders: the importer checks each path and hands the good ones to the local
    /// storage, as the mods page's "add local mod" does. LocalExtensionStorage itself holds a list
    /// of ExtensionInfo, which can't load under Mono, so a storage that records what it was given
    /// stands in for it.
    /// </summary>
    public class SmartLocalModImporterTests : IDisposable
    {
        /// <summary>
        /// A GUID-named folder for each test instance keeps tests from sharing files.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "modimport-" + Guid.NewGuid().ToString("N"));
        private readonly RecordingLocalStorage _storage = new RecordingLocalStorage();

        public SmartLocalModImporterTests()
        {
            Directory.CreateDirectory(_root);
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        private string MakeMod(string relativePath, bool withPackage)
        {
            var mod = Path.Combine(_root, relativePath);
            Directory.CreateDirectory(Path.Combine(mod, "Addons"));
            if (withPackage)
            {
                // Without a package, Addons stays empty, which the checker reports as
                // NoPboOrEboFoundInAddonsFolder.
                File.WriteAllBytes(Path.Combine(mod, "Addons", "main.pbo"), new byte[64]);
            }
            return mod;
        }

        private SmartLocalModImporter.TupleT[] Import(params string[] paths)
        {
            // AppSettings wraps the process-wide Settings.Default and PresetSettings.Default;
            // ToArray runs the whole enumeration, so every path is handled before the assertions
            // read _storage.
            return new SmartLocalModImporter(new AppSettings(Settings.Default, PresetSettings.Default), _storage)
                .AddLocalModsFromPaths(paths).ToArray();
        }

        [Fact]
        public void AGoodFolderIsAddedAndACorruptedOneIsOnlyReported()
        {
            var good = MakeMod("@good", true);
            var corrupted = MakeMod("@corrupted", false);

            var results = Import(good, corrupted);

            // Each path gives a result, the corrupted folder included.
            Assert.Equal(2, results.Length);
            Assert.IsType<ModOkResult>(results[0].CheckResult);
            Assert.Equal(ModCorruptionReason.NoPboOrEboFoundInAddonsFolder, ((ModCorruptedResult)results[1].CheckResult).Reason);
            // Only the good folder reached AddDirectory.
            Assert.Equal(new[] { good }, _storage.Added);
        }

        [Fact]
        public void AnAddonsFolderGivesItsModAndAFolderOfModsGivesItsGoodMods()
        {
            var picked = MakeMod("@picked", true);
            var first = MakeMod(Path.Combine("collection", "@first"), true);
            var second = MakeMod(Path.Combine("collection", "@second"), true);
            MakeMod(Path.Combine("collection", "@broken"), false);

            // The first path is picked's Addons folder and resolves to picked itself; the second
            // is a folder holding three mod folders.
            var results = Import(Path.Combine(picked, "Addons"), Path.Combine(_root, "collection"));

            // The collection's mods are sorted ordinally before comparing, so the check does not
            // depend on the order in which they were found.
            Assert.Equal(picked, _storage.Added[0]);
            Assert.Equal(new[] { first, second }, _storage.Added.Skip(1).OrderBy(t => t, StringComparer.Ordinal).ToArray());
            // Every result is ModOkResult, so @broken inside the collection shows up neither in
            // the results nor in the storage.
            Assert.All(results, t => Assert.IsType<ModOkResult>(t.CheckResult));
        }

        /// <summary>
        /// AddDirectory records its argument. The events drop their subscribers and the flags read
        /// false. The other members throw NotSupportedException, so any call the importer is not
        /// expected to make fails the test.
        /// </summary>
        private sealed class RecordingLocalStorage : ILocalExtensionStorage
        {
            /// <summary>
            /// The list is public so the tests can read the directories in the order they were
            /// added.
            /// </summary>
            public readonly List<string> Added = new List<string>();

            public void AddDirectory(string directory)
            {
                Added.Add(directory);
            }

            public event EventHandler<ModSynchronizedArgs> ModSynchronized { add { } remove { } }
            public event EventHandler<ModSynchronizedArgs> ModInstalled { add { } remove { } }
            public event EventHandler ExtensionListChanged { add { } remove { } }
            public event EventHandler Started { add { } remove { } }
            public ISet<DirectoryInfo> Directories { get { throw new NotSupportedException(); } }
            public NotifyingReadOnlyObservableCollection<FileSystemWatcher> Watchers { get { throw new NotSupportedException(); } }
            public IExtensionManager Owner { get; set; }
            public bool CanRepairExtension { get { return false; } }
            public bool CanRemoveExtension { get { return false; } }
            public IEnumerable<ExtensionInfo> Extensions { get { throw new NotSupportedException(); } }
            public bool IsArmaRunning { set { } }
            public bool IsPreloaded { get { return false; } }
            public bool IsRunning { get { return false; } }
            public void SuppressChangeNotification() { throw new NotSupportedException(); }
            public void ResumeChangeNotification(bool clearNotifications = false) { throw new NotSupportedException(); }
            public void UpdateExcludedFiles(string[] excludedFolderPaths) { throw new NotSupportedException(); }
            public void AddFileSystemObject(string path) { throw new NotSupportedException(); }
            public void AddWatcher(string path) { throw new NotSupportedException(); }
            public void RemoveWatcher(string path) { throw new NotSupportedException(); }
            public IEnumerable<DirectoryInfo> ListWatcherPaths() { throw new NotSupportedException(); }
            public void RequestExtensionListUpdate() { throw new NotSupportedException(); }
            public void RemoveExtension(ExtensionInfo extension) { throw new NotSupportedException(); }
            public void RepairExtension(ExtensionInfo extension) { throw new NotSupportedException(); }
            public IModIntegrityCheckerResult CheckExtensionIntegrity(ExtensionInfo extension) { throw new NotSupportedException(); }
            public Task PreloadData(string data) { throw new NotSupportedException(); }
            public string SaveData() { throw new NotSupportedException(); }
            public Task RunAsync() { throw new NotSupportedException(); }
            public void Shutdown() { throw new NotSupportedException(); }
        }
    }
}
