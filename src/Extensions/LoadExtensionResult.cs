/*
 * Holds the extensions that could not be loaded; a null input throws, and ToList copies the
 * sequence once so later changes to the source or lazy re-evaluation cannot alter it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
	public class LoadExtensionResult
	{
		#region Constructor

		public LoadExtensionResult([Utils.NotNull] IEnumerable<ExtensionInfo> unableToLoad)
		{
			if(unableToLoad == null) throw new ArgumentNullException("unableToLoad");

			UnableToLoad = unableToLoad.ToList();
		}

		#endregion

		#region Properties

		public IEnumerable<ExtensionInfo> UnableToLoad { get; private set; }

		#endregion
	}
}
