/*
 * Command type carrying no data, a LoadedExtensionCommand that implements IOverrideCommand.
 */
using JetBrains.Annotations;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
	internal class LoadAllExtensionCommand : LoadedExtensionCommand, IOverrideCommand
	{
		#region Constructor

		#endregion
	}
}
