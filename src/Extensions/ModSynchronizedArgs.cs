/*
 * Event arguments carrying one ExtensionInfo; the constructor stores any value, including null,
 * and Extension stays publicly settable.
 */
using System;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
	public class ModSynchronizedArgs : EventArgs
	{
		#region Constructor

		public ModSynchronizedArgs(ExtensionInfo extension)
		{
			Extension = extension;
		}

		#endregion

		#region Properties

		public ExtensionInfo Extension { get; set; }

		#endregion
	}
}
