/*
 * Event arguments wrapping one SynchronizationResult of ExtensionInfo; the constructor only
 * forwards it to the generic EventArgs base.
 */
using System;
using Launcher.Extensions.Models;
using Utils;
using Utils.Collections;

namespace Launcher.Extensions
{
	public class SynchronizationResultEventArgs : EventArgs<SynchronizationResult<ExtensionInfo>>
	{
		#region Constructor

		public SynchronizationResultEventArgs(SynchronizationResult<ExtensionInfo> input)
			: base(input)
		{
		}

		#endregion
	}
}
