/*
 * Checks candidate preset names and builds the error text shown to the user. An empty string means
 * the name is accepted. The private Core method checks form (non-blank, allowed characters, at
 * most 30 characters). The public methods add a duplicate-name check against existing presets, and
 * the rename variant lets a preset keep its own name. Clear strips a raw name down to the allowed
 * characters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Launcher.ViewModels
{
	static class PresetNameErrorHandling
	{
		/// <summary>
		/// Whole name must be one or more word characters or spaces; \w already includes digits, so
		/// "My Preset 2" matches and "My-Preset" does not.
		/// </summary>
		internal static readonly Regex PatternRegex = new Regex(@"^([\w\d ])+$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
		internal static readonly Regex ReplacementRegex = new Regex(@"[^\w\d ]", RegexOptions.Compiled | RegexOptions.IgnoreCase);

		private const int PresetNameMaximumLength = 30;
		private const string PresetNameAllowedPattern = @"^([\w\d ])+$";
		private const string ReplacementPattern = @"[^\w\d ]";

		public static string GetErrorMessageForPresetName(string name, IEnumerable<PresetViewModel> presets)
		{
			// The presets are materialized once, so a lazy sequence is not enumerated again by the
			// duplicate check.
			var presetsAsIList = presets as IList<PresetViewModel> ?? presets.ToList();
			string val = Core(name, presetsAsIList);
			if (!String.IsNullOrWhiteSpace(val))
			{
				return val;
			}

			// The duplicate test is case-sensitive: "alpha" does not clash with an existing
			// "Alpha".
			if (presetsAsIList.Any(t => t.Name == name))
			{
				return Strings.PresetNameErrorHandling_ErrorMessage_PresetWithSameNameExists;
			}

			return "";
		}

		public static string GetErrorMessageForPresetNameForRename(string currentName, string name, IEnumerable<PresetViewModel> presets)
		{
			if (presets == null)
			{
				throw new ArgumentNullException("presets");
			}

			var presetsAsIList = presets as IList<PresetViewModel> ?? presets.ToList();
			string val = Core(name, presetsAsIList);
			if (!String.IsNullOrWhiteSpace(val))
			{
				return val;
			}

			// The clash check is skipped when only the case changes, so renaming "alpha" to
			// "Alpha" passes even though "alpha" exists.
			if (!String.Equals(name, currentName, StringComparison.InvariantCultureIgnoreCase) && presetsAsIList.Any(t => t.Name == name))
			{
				return Strings.PresetNameErrorHandling_ErrorMessage_AnotherPresetAlreadyExistsWhenRename;
			}

			return "";
		}

		internal static bool CheckNameIsValid(string currentName, IEnumerable<PresetViewModel> presets)
		{
			// Checks only the form rules, not whether the name is already taken.
			return String.IsNullOrWhiteSpace(Core(currentName, presets));
		}

		internal static bool CheckNameIsValidForRename(string currentName, string rename, IEnumerable<PresetViewModel> presets)
		{
			return String.IsNullOrWhiteSpace(GetErrorMessageForPresetNameForRename(currentName, rename, presets));
		}

		private static string Core(string name, IEnumerable<PresetViewModel> presets)
		{
			if (String.IsNullOrWhiteSpace(name))
			{
				return Strings.PresetNameErrorHandling_ErrorMessage_EmptyPresetNameIsNotAllowed;
			}

			if (!PatternRegex.IsMatch(name))
			{
				return Strings.PresetNameErrorHandling_ErrorMessage_PresetNameMayConsistsOnlyOfLettersAndDigits;
			}

			// The length is checked after the pattern, so a 31-character name of valid characters
			// fails here.
			if (name.Length > PresetNameMaximumLength)
			{
				return Strings.PresetNameErrorHandling_ErrorMessage_PresetNameIsLongerThanLimit;
			}

			return "";
		}

		public static string Clear(string baseName)
		{
			// Removes the disallowed characters and then trims; "  My-Preset! " becomes
			// "MyPreset". The length is not limited.
			return ReplacementRegex.Replace(baseName, "").Trim();
		}
	}
}
