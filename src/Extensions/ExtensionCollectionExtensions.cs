using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
	/// <summary>
	///   Extension methods for collections of <see cref="ExtensionInfo" />.
	/// </summary>
	public static class ExtensionCollectionExtensions
	{
		/// <summary>
		///   Filters all Steam extensions from extensions.
		/// </summary>
		/// <param name="collection">Data.</param>
		/// <returns><see cref="ExtensionInfo" /> having <see cref="SteamAddonIdentifier" />.</returns>
		[NotNull, Pure]
		public static IEnumerable<ExtensionInfo> FilterSteamExtensions([NotNull] this IEnumerable<ExtensionInfo> collection)
		{
			// Keeps whole ExtensionInfo items, unlike SteamIdentifiers, which returns only the
			// identifiers.
			return collection.Where(t => t.Identifier is SteamAddonIdentifier);
		}

		/// <summary>
		///   Filters all Local extensions from extensions.
		/// </summary>
		/// <param name="collection">Data.</param>
		/// <returns><see cref="ExtensionInfo" /> having <see cref="LocalAddonIdentifier" />.</returns>
		[NotNull, Pure]
		public static IEnumerable<ExtensionInfo> FilterLocalExtensions([NotNull] this IEnumerable<ExtensionInfo> collection)
		{
			// Items whose Identifier is null or of any other type are dropped, because `is` is
			// false for them.
			return collection.Where(t => t.Identifier is LocalAddonIdentifier);
		}

		/// <summary>
		///   Gets the steam identifiers
		/// </summary>
		/// <param name="collection">Data.</param>
		/// <returns>Steam identifiers.</returns>
		[NotNull, Pure]
		public static IEnumerable<SteamAddonIdentifier> SteamIdentifiers([NotNull] this IEnumerable<ExtensionInfo> collection)
		{
			// OfType skips null identifiers as well as non-Steam ones, so the result can be
			// shorter than the input.
			return collection
				.Select(t => t.Identifier)
				.OfType<SteamAddonIdentifier>();
		}


		/// <summary>
		///   Gets the publish ids of the steam extensions
		/// </summary>
		/// <param name="collection">Data.</param>
		/// <returns>Publish ids.</returns>
		[NotNull, Pure]
		public static IEnumerable<ulong> PublishIds([NotNull] this IEnumerable<ExtensionInfo> collection)
		{
			// Duplicate publish ids are kept, because nothing here removes repeats.
			return collection
				.Select(t => t.Identifier)
				.OfType<SteamAddonIdentifier>()
				.Select(t => t.PublishId);
		}

		/// <summary>
		///   Gets the local identifiers
		/// </summary>
		/// <param name="collection">Data.</param>
		/// <returns>Local identifiers.</returns>
		[NotNull, Pure]
		public static IEnumerable<LocalAddonIdentifier> LocalIdentifiers([NotNull] this IEnumerable<ExtensionInfo> collection)
		{
			// Like every method here, the query is deferred and runs again each time it is
			// enumerated.
			return collection
				.Select(t => t.Identifier)
				.OfType<LocalAddonIdentifier>();
		}
	}
}
