/*
 * Moves lists of Steam Workshop mods in and out of the launcher: it pulls Steam IDs out of text,
 * asks Steam which of them are not yet installed, and subscribes to those after the user agrees.
 * Import runs through ExtractSteamIds, GetMissingModDetailsAsync, a confirmation box and
 * SubscribeThemAllAsync. Export writes the current extensions as HTML through HtmlModListBuilder
 * or as plain text. LoadPresetFromFile reads such an HTML preset back by parsing it as XML and
 * reading its data-type markers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Launcher.Extensions.Models;
using Launcher.Steam;
using Microsoft.Win32;
using SharedResources;
using Utils;


namespace Launcher.Extensions.ViewModels
{
  internal class ExtensionListSharer
  {
    private readonly IExtensionManager _extensionManager;
    private readonly IHtmlModListBuilder _htmlModListBuilder;
    private readonly ILauncherSteamFacade _launcherSteamFacade;
    private readonly ILoadedExtensionsManager _loadManager;

    private static readonly log4net.ILog Logger = LoggerUtils.CreateForCurrentClass();

    public ExtensionListSharer(IExtensionManager extensionManager, ILauncherSteamFacade launcherSteamFacade,
      ILoadedExtensionsManager loadManager)
    {
      _extensionManager = extensionManager;
      _launcherSteamFacade = launcherSteamFacade;
      _loadManager = loadManager;

      _htmlModListBuilder = new HtmlModListBuilder();
    }

    public static ISet<ulong> ExtractSteamIds(string fileContent)
    {
      var matches = Regex.Matches(
        fileContent,
        @"((http(s)?://steamcommunity.com/sharedfiles/filedetails/\?id=(?<id>(\d+)))|(steam:(?<id>(\d+))))*",
        RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.Multiline
      );
      var foundIds = new HashSet<ulong>();
      // Because the pattern ends in "*", it also matches the empty string at many positions. Those
      // matches succeed without capturing an id, so the group check below drops them.
      foreach (var match in matches.OfType<Match>().Where(t => t.Success))
      {
        if (match.Groups["id"].Success)
        {
          foundIds.Add(ulong.Parse(match.Groups["id"].Value));
        }
      }
      return foundIds;
    }

    public async Task ImportListOfModsFromTextAsync(string input)
    {
      var ids = ExtractSteamIds(input);
      await ImportListOfModsAsync(ids);
    }

    /// <summary>
    /// With silent set, only the "nothing new" box is skipped; the Steam-offline box is still
    /// shown. Subscribing happens only after the user answers Yes to the list of titles.
    /// </summary>
    public async Task ImportListOfModsAsync(ISet<ulong> ids, bool silent = false)
    {
      var missingModDetailsTask = await GetMissingModDetailsAsync(ids);
      if (!missingModDetailsTask.Item1)
      {
        ModernMessageBox.Show(MessageBoxTemplates.PresetImport_SteamOffline);
        return;
      }
      var missingMods = missingModDetailsTask.Item2;
      if (!missingMods.Any())
      {
        if (!silent)
        {
          ModernMessageBox.Show(MessageBoxTemplates.ModListImport_NothingNewToSubscribe);
        }
        return;
      }
      var missingModsInfo = new StringBuilder();
      foreach (var mod in missingMods)
      {
        missingModsInfo.AppendLine("- " + mod.Title);
      }
      var messageBoxResult =
        ModernMessageBox.Show(MessageBoxTemplates.ModListImport_SubscribeMissingMods, missingModsInfo.ToString());
      if (messageBoxResult == MessageBoxResult.Yes)
      {
        await SubscribeThemAllAsync(missingMods.Select(t => t.PublishedId).ToHashSet());
      }
    }

    /// <summary>
    /// Returns (false, null) when Steam is offline and a lookup is needed, otherwise (true, set).
    /// If every ID is already installed, it returns (true, empty) without querying Steam, even when
    /// Steam is offline.
    /// </summary>
    public async Task<Tuple<bool, ISet<SteamFileInfo>>> GetMissingModDetailsAsync(
      IEnumerable<ulong> ids
      )
    {
      // Installed mods are matched by their Steam publish ID. Only IDs outside this set are sent
      // to Steam.
      var installedMods = _extensionManager.ObservableExtensions.SteamIdentifiers().Select(t => t.PublishId).ToHashSet();
      var foundOnDiskMods = ids.Except(installedMods).ToArray();
      if (foundOnDiskMods.Any())
      {

        if (!_launcherSteamFacade.GetSteamIsOnline())
        {
          return Tuple.Create(false, default(ISet<SteamFileInfo>));
        }
        var unknownMods = await _launcherSteamFacade.RequestUgcDetailAsync(foundOnDiskMods.ToArray(),
          UgcDetailRequestFlags.Children);
        var details = unknownMods.List;
        // Only Workshop items tagged "Mod" (in any letter case) count as missing. Items without
        // that tag are left out of the result.
        var missingMods = details.Where(steamFileInfoWrap =>
            steamFileInfoWrap.Tags.Contains(@"Mod", StringComparer.InvariantCultureIgnoreCase))
          .ToHashSet();
        return Tuple.Create<bool, ISet<SteamFileInfo>>(true, missingMods);
      }
      return Tuple.Create<bool, ISet<SteamFileInfo>>(true, new HashSet<SteamFileInfo>());
    }

    private async Task<bool> SubscribeThemAllAsync(IEnumerable<ulong> modsToSubscribe)
    {
      var tasks = modsToSubscribe.Select(_launcherSteamFacade.SubscribeAsync).ToList();
      var allTasks = Task.WhenAll(tasks);
      // The wait is capped at ten seconds; subscriptions still running after that keep going, but
      // this method returns without waiting for them. True only when every one has succeeded.
      var delayFiveSecondsTask = Task.Delay(TimeSpan.FromSeconds(10));
      await Task.WhenAny(allTasks, delayFiveSecondsTask);
      // Status is checked before Result. Result is read only after a normal completion, so it
      // never blocks here or throws a fault.
      return allTasks.Status == TaskStatus.RanToCompletion && allTasks.Result.All(t => t);
    }

    /// <summary>
    /// Yes exports only the loaded extensions and No exports all of them. Any other answer, or
    /// cancelling the save dialog, ends without writing anything.
    /// </summary>
    public void ExportListOfModsToFileExecute()
    {
      var messageBoxResult = ModernMessageBox.Show(MessageBoxTemplates.ModExport_ExportType);
      bool exportOnlyLoadedMods;
      switch (messageBoxResult)
      {
        case MessageBoxResult.Yes:
          exportOnlyLoadedMods = true;
          break;
        case MessageBoxResult.No:
          exportOnlyLoadedMods = false;
          break;
        default:
          return;
      }
      var dialog = new SaveFileDialog
      {
        Filter = @"HTML file|*.html|Plain text file (*.txt)|*.txt"
      };
      var dialogResult = dialog.ShowDialog();
      if (dialogResult != true) return;
      var loaded = _loadManager.GetLoadedExtensions().ToHashSet();
      var outputMods = exportOnlyLoadedMods
        ? _extensionManager.ObservableExtensions.Where(t => loaded.Contains(t.Identifier))
        : _extensionManager.ObservableExtensions;
      // Sorting by display name gives both output formats the same order.
      var outputModsList = outputMods.OrderBy(t => t.DisplayName).ToList();

      // An .html or .htm extension, in any letter case, selects HTML output. Any other extension,
      // including none, writes plain text.
      var text = (Path.GetExtension(dialog.FileName) ?? "").ToLower();
      if (text == ".html" || text == ".htm")
      {
        var htmlBuilder = new HtmlModListBuilder();
        htmlBuilder.SetMods(outputModsList);
        var doc = htmlBuilder.BuildDocument();
        doc.Save(dialog.FileName);
      }
      else
      {
        var plainTextSB = new StringBuilder();
        plainTextSB.AppendLine("Mods");
        plainTextSB.AppendLine("----");
        foreach (var mod in outputModsList)
        {
          // Each line is "Name, Url", or just "Name" when the extension has no URL.
          plainTextSB.Append(mod.DisplayName);
          if (mod.Url != null)
          {
            plainTextSB.Append(", ").Append(mod.Url);
          }
          plainTextSB.AppendLine();
        }
        File.WriteAllText(dialog.FileName, plainTextSB.ToString());
      }
      if (File.Exists(dialog.FileName))
      {
        // Opens the written file with whatever program the shell associates with its extension.
        System.Diagnostics.Process.Start(dialog.FileName);
      }
    }

    /// <summary>
    /// Wraps LoadPresetFromFile so that any failure, such as input that is not well-formed XML,
    /// gives null instead of an exception.
    /// </summary>
    public PresetTransferInfo TryLoadPresetFromFile(
      string text
      )
    {
      try
      {
        return LoadPresetFromFile(text);
      }
      catch (Exception)
      {
        return null;
      }
    }

    /// <summary>
    /// The input must parse as XML, so HTML that is not well-formed XML throws here. DTDs are
    /// ignored and no external resolver is used.
    /// </summary>
    public PresetTransferInfo LoadPresetFromFile(
      string text)
    {
      XDocument doc;
      var readerSettings = new XmlReaderSettings
      {
        DtdProcessing = DtdProcessing.Ignore,
        XmlResolver = null
      };
      using (var reader = XmlReader.Create(new StringReader(text), readerSettings))
      {
        doc = XDocument.Load(reader);
      }
      var headNodes = doc.XPathSelectElements(@"/html/head/meta");
      var modContainers = doc.XPathSelectElements(@"/html/body//*[@data-type='ModContainer']").ToList();
      var foundMods = new List<IModDescriptor>();
      var presetName = "";
      // Without an "arma:PresetName" meta tag in the head, the preset name stays empty.
      var presetNameMeta = headNodes.FirstOrDefault(t =>
        t.HasAttributes && (string)t.Attribute("name") == @"arma:PresetName");
      if (presetNameMeta != null)
      {
        presetName = (string)presetNameMeta.Attribute("content");
      }
      foreach (var extension in modContainers)
      {
        // Each mod container contributes at most one mod: the first element in it, or the
        // container itself, marked data-type="Link".
        var clickableElement = extension.DescendantsAndSelf().FirstOrDefault(
          t => (string)t.Attribute("data-type") == @"Link");
        if (clickableElement != null && clickableElement.HasAttributes)
        {
          if (clickableElement.Name.LocalName == "a")
          {
            var url = (string)clickableElement.Attribute("href");
            // FirstOrDefault yields 0 when the href holds no Steam ID, so 0 means "none found" and
            // that link is skipped.
            var modId = ExtractSteamIds(url).FirstOrDefault();
            if (modId != default(ulong))
            {
              foundMods.Add(new SteamModDescriptor(modId));
            }
          }
          else if (clickableElement.Attribute("data-meta") != null)
          {
            // A bad data-meta value is logged and that one mod is skipped, so the rest of the
            // preset still loads.
            try
            {
              var meta = (string)clickableElement.Attribute("data-meta");
              foundMods.Add(LocalModDescriptor.FromString(meta));
            }
            catch (Exception e)
            {
              Logger.Error(e);
            }
          }
        }
      }
      return new PresetTransferInfo(presetName, foundMods);
    }

    /// <summary>
    /// Completes when either the monitor's task or the failure signal finishes first. The dialog
    /// waits on that same combined task.
    /// </summary>
    public async Task SubscribeAsync(ISet<ulong> ids)
    {
      var monitor = new ExtensionListMonitor(ids, _extensionManager);
      var subscriptionFailed = new TaskCompletionSource<bool>();
      Task finished = Task.WhenAny(monitor.Task, subscriptionFailed.Task);
      var workingWindow = new Views.SimpleWorkingWindow(finished.GetAwaiter())
      {
        MainLabel = Strings.Addons_Label_Subscribing
      };
      // Not awaited: the subscriptions run while the modal window blocks. The window closes when
      // the monitor task completes, or when a subscription fails or is not answered in time.
      SubscribeThemAllAsync(ids).ContinueWith(t => { if (t.IsFaulted || !t.Result) subscriptionFailed.TrySetResult(false); });
      workingWindow.ShowDialog();
      await finished;
    }

    /// <summary>
    /// Only .html and .htm paths are written. Any other extension returns silently with no file
    /// created.
    /// </summary>
    public void ExportPreset(string path, string presetName, IEnumerable<ExtensionInfo> modsToExport)
    {
      var extension = (Path.GetExtension(path) ?? "").ToLower();
      if (extension != ".html" && extension != ".htm")
      {
        return;
      }
      var htmlBuilder = new HtmlModListBuilder {PresetName = presetName};
      htmlBuilder.SetMods(modsToExport);
      var doc = htmlBuilder.BuildDocument();
      doc.Save(path);
    }
  }
}
