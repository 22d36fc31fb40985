/*
 * Command type carrying no data; derives from LoadedExtensionCommand and implements
 * IOverrideCommand.
 */
using JetBrains.Annotations;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
	internal class LoadAllWithIntegrityCheckExtensionCommand : LoadedExtensionCommand, IOverrideCommand
	{
		#region Constructor

		#endregion
	}
}
