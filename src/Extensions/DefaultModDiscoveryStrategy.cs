/*
 * Finds mods under RootDirectory by taking every file that matches the search pattern and sits in
 * a folder named "Addons", compared without regard to case. Files are grouped by the folder above
 * Addons, whose path is compared without regard to case. Each group becomes one
 * CustomModDescriptor holding that folder path, its file paths and the root path. Addons folders
 * whose parent IsSame reports as Arma3FolderPath are left out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Utils;
using Utils.IO;

namespace Launcher.Extensions
{
	/// <summary>
	/// Default implementation of IModDiscoveryStrategy
	/// </summary>
	public class DefaultModDiscoveryStrategy : IModDiscoveryStrategy
	{
		public DirectoryInfo RootDirectory { get; set; }
		public DirectoryInfo Arma3FolderPath { get; set; }

		public DefaultModDiscoveryStrategy(DirectoryInfo rootDirectory, DirectoryInfo arma3FolderPath)
		{
			RootDirectory = rootDirectory;
			Arma3FolderPath = arma3FolderPath;
		}

		public IEnumerable<CustomModDescriptor> FindMods()
		{
			var rootDirInfo = RootDirectory;
			// The search pattern matches more files than wanted, so the list is filtered by folder structure.
			var list = rootDirInfo
				.EnumerateFiles("*.?bo", SearchOption.AllDirectories)
				.Where(HasAddonFolderStructure)
				.Distinct()
				.Select(fileInfo => new
				{
					PboFile = fileInfo.FullName,
					AddonFolder = fileInfo.Directory,
					ParentParentDirectory =
					fileInfo.Directory.Parent
				})
				.ToLookup(t => t.ParentParentDirectory.FullName, StringComparer.InvariantCultureIgnoreCase);
			// The lookup is built at once, but this Select runs again on each enumeration and so
			// gives new descriptors each time.
			return list.Select(t => new CustomModDescriptor(t.Key, t.Select(u => u.PboFile).ToList(), RootDirectory.FullName));
		}

		private bool HasAddonFolderStructure([NotNull] FileInfo pboFileInfo)
		{
			if (pboFileInfo == null) throw new ArgumentNullException("pboFileInfo");

			return pboFileInfo.Directory != null
			       && pboFileInfo.Directory.Parent != null
			       && string.Equals(pboFileInfo.Directory.Name, "Addons", StringComparison.InvariantCultureIgnoreCase)
			       && !pboFileInfo.Directory.Parent.IsSame(Arma3FolderPath);
		}
	}
}
