/*
 * Builds three sets of server keys (official, monetized and banned) from remote JSON lists, and
 * passes a list of known mods to SuggestedModsRegistry. InitializeAsync loads the lists one after
 * another. LoadAsync reuses a cache file for each list when the shared metadata file records a
 * download within the last day. Otherwise it downloads the list and rewrites both the cache and
 * that list's timestamp. Translate turns each address and port pair into a ServerKey and skips
 * entries that fail to parse. Initialized is set only once all four loads have returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Launcher.ViewModels.Servers;
using log4net;
using Utils;
using Utils.IO;

namespace Launcher.Steam.Servers
{
	public class BiServersList
	{
		private static readonly ILog Logger = LogManager.GetLogger("ServerBrowser.Service");

		private readonly HashSet<ServerKey> _monetizedServers = new HashSet<ServerKey>();
		private readonly HashSet<ServerKey> _officialServers = new HashSet<ServerKey>();
		private readonly HashSet<ServerKey> _bannedServers = new HashSet<ServerKey>();

		public bool Initialized { get; private set; }

		/// <summary>
		/// Returns the field itself, so callers see later additions and can change its contents.
		/// </summary>
		public ISet<ServerKey> MonetizedServers
		{
			get { return _monetizedServers; }
		}

		public ISet<ServerKey> OfficialServers
		{
			get { return _officialServers; }
		}

		public ISet<ServerKey> BannedServers
		{
			get { return _bannedServers; }
		}

		public async Task InitializeAsync()
		{
			// All five files share one folder, and Servers.json holds the last-update timestamps
			// for all four lists.
			string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Arma 3 Launcher");

			string mainMetaFilePath = Path.Combine(root, "Servers.json");
			string monetizedMetaFilePath = Path.Combine(root, "Servers.Monetized.json");
			string bannedMetaFilePath = Path.Combine(root, "Servers.Banned.json");
			string officialMetaFilePath = Path.Combine(root, "Servers.Official.json");
			string knownModsMetaFilePath = Path.Combine(root, "Servers.KnownMods.json");

			HashSet<ServerKey> officialServers = _officialServers;
			// The last argument selects the timestamp LoadAsync reads and updates: 1 official, 2
			// monetized, 3 banned. A null result makes Translate yield nothing, so the set stays
			// empty.
			officialServers.AddRange(Translate(await LoadAsync("https://www.game-servers.example/export/servers/official", officialMetaFilePath, mainMetaFilePath, 1)));

			// Failures escaping the known-mods load or the registry update are only logged, so the
			// monetized and banned lists still load.
			try
			{
				IEnumerable<SuggestedModInfo> result = await LoadKnownModsAsync("https://data.game-servers.example/a3data/knownmods.json", knownModsMetaFilePath, mainMetaFilePath);
				SuggestedModsRegistry.Update(result);
			}
			catch (WebException ex)
			{
				Logger.Warn(ex.Message);
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}

			HashSet<ServerKey> monetizedServers = _monetizedServers;
			monetizedServers.AddRange(Translate(await LoadAsync("https://www.game-servers.example/monetization/servers", monetizedMetaFilePath, mainMetaFilePath, 2)));

			HashSet<ServerKey> bannedServers = _bannedServers;
			bannedServers.AddRange(Translate(await LoadAsync("https://www.game-servers.example/export/servers/banned", bannedMetaFilePath, mainMetaFilePath, 3)));

			Initialized = true;
		}

		/// <summary>
		/// Returns the cached or downloaded array, or null when the cache is unusable and the
		/// download fails.
		/// </summary>
		private async Task<BiServerData[]> LoadAsync(string url, string cacheFilePath, string serverMetaFilePath, int i)
		{
			BiServerData[] biServerData = null;
			// The metadata is re-read on every call, and InitializeAsync awaits each load in turn,
			// so timestamps written by earlier loads are kept.
			BiServersMetaData metaData = JsonSerializerHelper.DeserializeFromFile<BiServersMetaData>(serverMetaFilePath, new BiServersMetaData());

			// Any other value of i leaves this year-2000 date, so the cache always counts as
			// stale.
			DateTime dt = new DateTime(2000, 1, 1);
			switch (i)
			{
				case 1:
					dt = metaData.OfficialLastUpdate;
					break;
				case 2:
					dt = metaData.MonetizedLastUpdate;
					break;
				case 3:
					dt = metaData.BannedLastUpdate;
					break;
			}

			// The cache counts as fresh only if it was stored within the last 24 hours; a
			// timestamp 30 hours old makes this false and forces a download.
			bool actual = dt >= DateTime.Now.AddDays(-1);
			bool cacheFileExists = File.Exists(cacheFilePath);
			bool isUpdated = false;
			bool serverListLoaded = false;

			if (actual && cacheFileExists)
			{
				try
				{
					// If this throws, serverListLoaded stays false and control falls through to a
					// download.
					biServerData = JsonSerializerHelper.DeserializeFromFile<BiServerData[]>(cacheFilePath, null);
					serverListLoaded = true;
				}
				catch (Exception ex)
				{
					Logger.Error(ex);
				}
			}

			if (!serverListLoaded)
			{
				try
				{
					// On failure the error is logged, biServerData stays null and isUpdated stays
					// false.
					BiServerData[] bsd = await GetBiServersFromWebAsync<BiServerData[]>(url);
					biServerData = bsd;
					isUpdated = true;
				}
				catch (Exception ex)
				{
					Logger.Error(ex);
				}
			}

			// Only a successful download rewrites the cache and timestamp, so after a failure the
			// next start tries again.
			if (isUpdated)
			{
				try
				{
					// The cache is written before the timestamp, so if writing it throws, the
					// timestamp is not advanced.
					JsonSerializerHelper.SerializeToFile(cacheFilePath, biServerData);

					switch (i)
					{
						case 1:
							metaData.OfficialLastUpdate = DateTime.UtcNow;
							break;
						case 2:
							metaData.MonetizedLastUpdate = DateTime.UtcNow;
							break;
						case 3:
							metaData.BannedLastUpdate = DateTime.UtcNow;
							break;
					}

					JsonSerializerHelper.SerializeToFile(serverMetaFilePath, metaData);
				}
				catch (Exception ex)
				{
					Logger.Error(ex);
				}
			}

			return biServerData;
		}

		/// <summary>
		/// Same cache-or-download scheme as LoadAsync, keyed on KnownModsLastUpdate and the
		/// known-mods cache file.
		/// </summary>
		private async Task<IEnumerable<SuggestedModInfo>> LoadKnownModsAsync(string url, string cacheFilePath, string serverMetaFilePath)
		{
			SuggestedModInfo[] biData = null;
			BiServersMetaData metaData = JsonSerializerHelper.DeserializeFromFile(serverMetaFilePath, new BiServersMetaData());

			bool actual = metaData.KnownModsLastUpdate >= DateTime.Now.AddDays(-1);
			bool cacheFileExists = File.Exists(cacheFilePath);
			bool isUpdated = false;
			bool serverListLoaded = false;

			if (actual && cacheFileExists)
			{
				try
				{
					biData = JsonSerializerHelper.DeserializeFromFile<SuggestedModInfo[]>(cacheFilePath, null);
					serverListLoaded = true;
				}
				catch (Exception ex)
				{
					Logger.Error(ex);
				}
			}

			if (!serverListLoaded)
			{
				try
				{
					SuggestedModInfo[] bsd = await GetBiServersFromWebAsync<SuggestedModInfo[]>(url);
					biData = bsd;
					isUpdated = true;
				}
				catch (Exception ex)
				{
					Logger.Error(ex);
				}
			}

			if (isUpdated)
			{
				try
				{
					JsonSerializerHelper.SerializeToFile(cacheFilePath, biData);
					metaData.KnownModsLastUpdate = DateTime.UtcNow;
					JsonSerializerHelper.SerializeToFile(serverMetaFilePath, metaData);
				}
				catch (Exception ex)
				{
					Logger.Error(ex);
				}
			}

			return biData;
		}

		/// <summary>
		/// Downloads the URL as a string and deserializes it into T. A download that ends as
		/// canceled is logged and rethrown as TimeoutException, and any other error is logged and
		/// rethrown.
		/// </summary>
		private static async Task<T> GetBiServersFromWebAsync<T>(string url)
		{
			try
			{
				var webClient = new WebClient();
				var cts = new CancellationTokenSource(TimeSpan.FromSeconds(5));
				CancellationToken ct = cts.Token;
				// Five seconds after creation the token fires and this callback aborts the
				// client's pending download.
				ct.Register(webClient.CancelAsync);
				string json = await webClient.DownloadStringTaskAsync(url);
				return JsonSerializerHelper.DeserializeFromString<T>(json);
			}
			catch (OperationCanceledException)
			{
				Logger.WarnFormat("Download for '{0}' cancelled due timeout", url);
				throw new TimeoutException();
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
				throw;
			}
		}

		/// <summary>
		/// One entry of a downloaded or cached list; the port stays a string until Translate parses
		/// it.
		/// </summary>
		[DataContract]
		public class BiServerData
		{
			[DataMember(Name = "ip_address")]
			public string IpAddress { get; set; }

			[DataMember(Name = "port")]
			public string Port { get; set; }

			public override string ToString()
			{
				return string.Format("{0}:{1}", IpAddress, Port);
			}
		}

		/// <summary>
		/// The year-2000 defaults make any timestamp that is absent from the file count as stale.
		/// </summary>
		[DataContract]
		public class BiServersMetaData
		{
			public BiServersMetaData()
			{
				MonetizedLastUpdate = new DateTime(2000, 01, 01);
				BannedLastUpdate = new DateTime(2000, 01, 01);
				OfficialLastUpdate = new DateTime(2000, 01, 01);
				KnownModsLastUpdate = new DateTime(2000, 01, 01);
			}

			[DataMember(Name = "monetized_last_update")]
			public DateTime MonetizedLastUpdate { get; set; }

			[DataMember(Name = "banned_last_update")]
			public DateTime BannedLastUpdate { get; set; }

			[DataMember(Name = "official_last_update")]
			public DateTime OfficialLastUpdate { get; set; }

			[DataMember(Name = "knownmods_last_update")]
			public DateTime KnownModsLastUpdate { get; set; }
		}

		private static IEnumerable<ServerKey> Translate(IEnumerable<BiServerData> rawData)
		{
			if (rawData == null)
			{
				yield break;
			}

			foreach (BiServerData data in rawData)
			{
				ServerKey? addr = null;
				try
				{
					var ipBytes = IPAddress.Parse(data.IpAddress).GetAddressBytes();
					Array.Reverse(ipBytes);
					uint ipInt = BitConverter.ToUInt32(ipBytes, 0); 
					var port = ushort.Parse(data.Port);
					addr = new ServerKey(ipInt, port);
				}
				catch (Exception exception)
				{
					Logger.ErrorFormat("Can't add parse server '{0}': {1}", data, exception);
				}
				if (addr != null)
				{
					yield return addr.Value;
				}
			}
		}
	}
}
