/*
 * Command implementing IOverrideCommand that carries a list of addon identifiers; the constructor
 * stores the given list reference itself, so later edits by the caller are visible.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
	internal class SetLoadedExtensionsExactlyCommand : LoadedExtensionCommand, IOverrideCommand
	{
		#region Constructor

		public SetLoadedExtensionsExactlyCommand([NotNull] IList<IAddonIdentifier> extensions)
		{
			Extensions = extensions;
		}

		#endregion

		#region Properties

		public IList<IAddonIdentifier> Extensions { get; private set; }

		#endregion
	}
}
