/*
 * Command implementing IOverrideCommand that carries a list of addon identifiers; the constructor
 * keeps the caller's list reference, so changes made to that list afterwards show through
 * Extensions.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
	internal class SetLoadedExtensionsCommand : LoadedExtensionCommand, IOverrideCommand
	{
		#region Constructor

		public SetLoadedExtensionsCommand([NotNull] IList<IAddonIdentifier> extensions)
		{
			Extensions = extensions;
		}

		#endregion

		#region Properties

		//Public for messages
		public IList<IAddonIdentifier> Extensions { get; private set; }

		#endregion
	}
}
