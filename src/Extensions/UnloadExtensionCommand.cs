/*
 * Command carrying one ExtensionInfo, set once in the constructor; unlike the all-extension
 * commands it does not implement IOverrideCommand.
 */
using JetBrains.Annotations;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
	internal class UnloadExtensionCommand : LoadedExtensionCommand
	{
		#region Constructor

		public UnloadExtensionCommand([NotNull] ExtensionInfo extension)
		{
			Extension = extension;
		}

		#endregion

		#region Properties

		public ExtensionInfo Extension { get; private set; }

		#endregion
	}
}
