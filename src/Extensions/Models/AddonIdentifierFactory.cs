/*
 * Turns text tokens of the form prefix:data into IAddonIdentifier instances through a static table
 * of generator functions keyed by prefix. The static constructor registers the Steam and Local
 * generators before any call can reach Register or Create. Create looks up the part before the
 * first colon and hands the rest to the matching generator.
 */
using System;
using System.Collections.Generic;
using Utils;

namespace Launcher.Extensions.Models
{
    public static class AddonIdentifierFactory
    {
        #region Static Fields

        /// <summary>
        /// Prefix lookup ignores case, so "steam" and "STEAM" reach the same generator.
        /// </summary>
        private static readonly Dictionary<string, Func<string, IAddonIdentifier>> Registry =
            new Dictionary<string, Func<string, IAddonIdentifier>>(StringComparer.InvariantCultureIgnoreCase);

        private static readonly char[] PrefixDataSeparator = {':'};

        #endregion

        #region Constructors and Destructors

        static AddonIdentifierFactory()
        {
            Register("Steam", t => new SteamAddonIdentifier(ulong.Parse(t)));
            Register("Local", t => new LocalAddonIdentifier(t));
        }

        #endregion

        #region Public Methods and Operators

        public static void Register([NotNull] string prefix, Func<string, IAddonIdentifier> generator)
        {
            if (prefix == null)
            {
                throw new ArgumentNullException("prefix");
            }
            if (string.IsNullOrWhiteSpace(prefix))
            {
                throw new ArgumentException("Prefix can't be empty.", "prefix");
            }
            if (generator == null)
            {
                throw new ArgumentNullException("generator");
            }

            // Dictionary.Add throws on a prefix already present in any casing, so Steam and Local
            // can't be replaced.
            Registry.Add(prefix, generator);
        }

        #endregion

        public static IAddonIdentifier Create([NotNull] string token)
        {
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (string.IsNullOrWhiteSpace(token))
            {
                throw new ArgumentException("Can't create identifier from empty token.", "token");
            }

            // The split limit of 2 keeps later colons in the data, so "Local:a:b" gives prefix
            // "Local" and data "a:b"; a token with no colon yields one part and is rejected.
            var split = token.Split(PrefixDataSeparator, 2, StringSplitOptions.None);
            if (split.Length < 2)
            {
                throw new InvalidOperationException("Token has invalid format.");
            }

            if (!Registry.ContainsKey(split[0]))
            {
                throw new InvalidOperationException("Token has unknown prefix.");
            }

            // For "Steam:123" the Steam generator parses 123 as a ulong, and non-numeric data
            // makes ulong.Parse throw.
            return Registry[split[0]](split[1]);
        }
    }
}
