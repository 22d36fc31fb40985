/*
 * Finds locally known extensions that correspond to a server's mod by Steam id, short hash,
 * signing key names or name. The extensions are copied into a set at construction, and each lookup
 * scans that whole set. Name lookups run through an injected normalizer or a default one. The
 * lookups share no state beyond the set, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Utils;
using Utils.Collections;
using Utils.GameData;
using Launcher.Extensions.Models;

namespace Launcher.ViewModels.Servers
{
    public class ModMatching
    {
        private IModNameNormalizer ModNameNormalizer { get; set; }
        public ISet<ExtensionInfo> Extensions { get; private set; }

        public ModMatching(IEnumerable<ExtensionInfo> allExtensions, IModNameNormalizer normalizer = null)
        {
            // The source sequence is copied, so later changes to it are not seen here.
            Extensions = new HashSet<ExtensionInfo>(allExtensions);
            ModNameNormalizer = normalizer ?? new ModNameNormalizer();
        }

        [CanBeNull]
        public ExtensionInfo GetBySteamId(ulong steamId)
        {
            // A fresh identifier is built for each element and compared by equality. The first hit
            // in set order is returned, or null when none matches.
            return Extensions.FirstOrDefault(e => Equals(e.Identifier, new SteamAddonIdentifier(steamId)));
        }

        [NotNull]
        public ICollection<ExtensionInfo> GetByHash(uint shortHash)
        {
            // Several extensions can share a short hash, so this may return more than one. It
            // returns an empty set when none match.
            return Extensions.Where(t => t.ShortHash == shortHash).ToHashSet();
        }

        [NotNull]
        public ICollection<ExtensionInfo> GetBySignatures(ISet<string> signatures)
        {
            var result = new HashSet<ExtensionInfo>();
            
            var filtered = new HashSet<string>(signatures, StringComparer.InvariantCultureIgnoreCase);
            // The key name "a3" is dropped, compared ignoring case, so it never counts toward a
            // match.
            filtered.Remove("a3");

            foreach (var extension in Extensions)
            {
                (LoggerUtils.CreateForCurrentClass()).DebugFormat("Maching signatures {0}: {1}", extension.DisplayName, extension.Files.Count);
                // Extensions without files are skipped. Otherwise `full` would stay true and they
                // would match any set of signatures.
                if (extension.Files.Count == 0)
                {
                    continue;
                }

                var full = true;

                // Every file needs at least one signature whose key name is in the filtered set.
                // For example, with three files where one has no listed key, `full` ends false and
                // the extension is left out.
                foreach (var fileInfo in extension.Files)
                {
                    IEnumerable<string> intersect = fileInfo.Signatures.Select(t => t.KeyName).Intersect(filtered, StringComparer.InvariantCultureIgnoreCase);
                    full &= intersect.Any();
                }

                // A corrupted extension is excluded even when all of its files match.
                if (full && !extension.IsCorrupted())
                {
                    result.Add(extension);
                }
            }

            return result;
        }

        public ICollection<ExtensionInfo> GetByName(string name)
        {
            // Results are added in three passes of falling strictness: level-1 equality, then
            // level-2 equality, then level-2 substring. Stronger matches therefore come first.
            var result = new OrderedSet<ExtensionInfo>();

            var normName = ModNameNormalizer.Normalize(name);

            var equalLevel1 = Extensions
                    .Where(ext => ext.NormalizedNames.Any(t => string.Equals(t.NormalizedNameLevel1, normName.NormalizedNameLevel1, StringComparison.InvariantCultureIgnoreCase))).ToList();
            result.AddRange(equalLevel1);

            var equalLevel2 = Extensions
                    .Where(ext => ext.NormalizedNames.Any(t => string.Equals(t.NormalizedNameLevel2, normName.NormalizedNameLevel2, StringComparison.InvariantCultureIgnoreCase))).ToList();
            result.AddRange(equalLevel2);

            // This substring test is skipped when the query's level-2 name is empty, because an
            // empty needle would match every name.
            var contains = Extensions
                    .Where(ext => ext.NormalizedNames.Any(t => t.NormalizedNameLevel2 != null && !string.IsNullOrEmpty(normName.NormalizedNameLevel2) && t.NormalizedNameLevel2.IndexOf(normName.NormalizedNameLevel2, StringComparison.InvariantCultureIgnoreCase) >= 0));
            result.AddRange(contains);

            return result;
        }
    }
}
