/*
 * Compares each mod a server lists against locally known extensions looked up by Steam id. For
 * each mod it records on the mod view model the matched extension, a hash-based match type, and
 * whether every file of that extension carries an accepted server signature. Once all mods are
 * updated, the server view model's status is refreshed once.
 */
using Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using Launcher.Extensions.Models;
using log4net;
using Utils.GameData;

namespace Launcher.ViewModels.Servers
{
    class ServerModMatchHelper
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        public static void UpdateModMatch(Version gameVersion, ServerRegistrationInfo serverRegistrationInfo,
            Dictionary<IAddonIdentifier, ExtensionInfo> extensions)
        {
            foreach (var modViewModel in serverRegistrationInfo.ViewModel.ModList)
            {
                var addonId = new SteamAddonIdentifier(modViewModel.SteamId);

                if (extensions.ContainsKey(addonId))
                {
                    modViewModel.MatchedExtension = extensions[addonId];
                    // An extension with a hash yields SameHash when the mod's Hash equals the
                    // extension's ShortHash, otherwise ApproxHash. An extension without a hash
                    // yields None.
                    if (extensions[addonId].Hash != null)
                    {
                        modViewModel.MatchType = extensions[addonId].Hash != null && modViewModel.Hash == extensions[addonId].ShortHash
                            ? ExtensionMatchType.SameHash
                            : ExtensionMatchType.ApproxHash;
                    }

                    else
                    {
                        modViewModel.MatchType = ExtensionMatchType.None;
                    }
                }

                else
                {
                    // The match is cleared so a stale extension from an earlier update cannot feed
                    // the signature check below.
                    modViewModel.MatchedExtension = null;
                    modViewModel.MatchType = ExtensionMatchType.NotFound;
                }

                // This runs after MatchedExtension is assigned because SignatureMatch reads it, so
                // a NotFound mod always gets false here.
                modViewModel.PassedSignatureCheck = SignatureMatch(modViewModel, serverRegistrationInfo.ViewModel.Signatures);

            }


            // Called after the loop so the status sees every mod's new match data.
            serverRegistrationInfo.ViewModel.RefreshStatus();
        }

        /// <summary>
        /// Returns true only when there is at least one accepted signature and one file, and each
        /// file has a key name in the accepted set. Any exception counts as false.
        /// </summary>
        static bool SignatureMatch(ModViewModel modViewModel, ISet<string> acceptedSignatures)
        {
            try
            {
                if (acceptedSignatures.Count == 0 || modViewModel.MatchedExtension == null || modViewModel.MatchedExtension.Files.Count == 0)
                {
                    return false;
                }

                foreach (var pboData in modViewModel.MatchedExtension.Files)
                {
                    // For example, a file with keys named A and B passes if the set holds B, while
                    // a file with no keys fails the whole mod.
                    var matching = pboData.MatchingKeys.Select(t => t.KeyName)
                                    .Intersect(acceptedSignatures)
                                    .ToArray();
                    if (!matching.Any())
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
