using System.IO;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using Utils.IO;

namespace Launcher.Extensions
{
	/// <summary>
	/// Persisted as JSON in the app data folder, and only ModFolder is written or read back.
	/// </summary>
	[DataContract]
	public class SteamExtensionStorageSettingsData
	{
		#region Musí

		[DataMember]
		public string ModFolder { get; set; }

		#endregion
	}

	/// <summary>
	/// Loads and saves the Steam extension storage settings to a single file under the app data
	/// folder.
	/// </summary>
	internal class SteamExtensionStorageSettingsSource
	{
		#region Fields

		private readonly IKnownPathsService _knownPathsService;

		#endregion

		#region Constructor

		public SteamExtensionStorageSettingsSource([NotNull] IKnownPathsService knownPathsService)
		{
			_knownPathsService = knownPathsService;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// If the file yields no data, settings keep their current values instead of being cleared.
		/// </summary>
		public void Update([NotNull] SteamExtensionStorageSettings settings)
		{
			string path = GetPath();

			// The null argument is passed through to the helper as the value used when the file
			// cannot be read.
			var existing = JsonSerializerHelper.DeserializeFromFile<SteamExtensionStorageSettingsData>(path, null);
			if(existing != null)
			{
				settings.ModFolder = existing.ModFolder;
			}
		}

		#endregion

		#region Private methods

		private string GetPath()
		{
			return Path.Combine(_knownPathsService.AppDataFolderPath, "steam.settings.json");
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Only ModFolder is copied into a new data object, so any other state on settings is not
		/// persisted.
		/// </summary>
		public void Save([NotNull] SteamExtensionStorageSettings settings)
		{
			var data = new SteamExtensionStorageSettingsData();
			data.ModFolder = settings.ModFolder;

			JsonSerializerHelper.SerializeToFile(GetPath(), data);
		}

		#endregion
	}
}
