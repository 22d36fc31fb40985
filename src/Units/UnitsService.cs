/*
 * Fetches player groups from a web API and turns them into Unit objects. Initialize downloads the
 * static asset settings, trying up to three times, and records success or failure in a
 * TaskCompletionSource. GetPlayersGroups waits on that task, requests the groups for a Steam id,
 * and converts each one, filling address templates from the static data. SendRequest puts
 * parameters into :name placeholders in the address, appends the client and app ids as a query
 * string, and wraps any failure in UnitsServiceRequestFailedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Launcher.Units.Dto;
using log4net;
using Newtonsoft.Json;
using Utils.Threading;

namespace Launcher.Units
{
	public class UnitsService : IUnitsService
	{
		private const string OriginUrl = "https://client.gamevendor.example:666";
		private const string UserAgentField = "Arma 3 Launcher";
		private const string ClientId = "<CLIENT_ID>";
		private const string AppId = "<APP_ID>";
		private const string StaticDataQuery = "https://accounts.gamevendor.example/api/v1.0/group/data";
		private const string UserGroupData = "https://accounts.gamevendor.example/api/v1.0/user/steam/:userId/group";

		private readonly AsyncLock _initLock = new AsyncLock();
		/// <summary>
		/// WaitForInit awaits this task. Callers of GetPlayersGroups therefore wait until
		/// Initialize succeeds, or receive the wrapped initialization exception if it faults.
		/// </summary>
		private TaskCompletionSource<bool> _initTcs = new TaskCompletionSource<bool>();
		private StaticData _staticUnitsData;

		/// <summary>
		/// Result is read only after IsCompleted and !IsFaulted are both true, so the read does not
		/// block.
		/// </summary>
		public bool IsInitialized => this._initTcs.Task.IsCompleted && !this._initTcs.Task.IsFaulted && this._initTcs.Task.Result;

		public string UnitsHomepageUrl
		{
			get
			{
				if (this._staticUnitsData == null || this._staticUnitsData.assets == null)
				{
					return null;
				}
				return this._staticUnitsData.assets.baseUrl;
			}
		}
		
		public async Task Initialize()
		{
			// Checked twice: once without the lock for the common already-done case, and again
			// inside the lock, because another caller may have finished initializing while this
			// one waited.
			if (this._initTcs.Task.IsCompleted && !this._initTcs.Task.IsFaulted)
			{
				return;
			}
			using (await this._initLock.LockAsync())
			{
				if (this._initTcs.Task.IsCompleted && (!this._initTcs.Task.IsFaulted))
				{
					return;
				}
				if (this._initTcs.Task.IsFaulted)
				{
					this._initTcs = new TaskCompletionSource<bool>();
				}
				
				const int retries = 3;
				// Three attempts with no delay between them. For example, two failures followed by
				// a success sets the result to true. Three failures fault the task, with the last
				// exception wrapped inside.
				for (var i = 0; i < retries; i++)
				{
					try
					{
						string requestContent = await SendRequest(StaticDataQuery, new Dictionary<string, string>());
						this._staticUnitsData = JsonConvert.DeserializeObject<StaticData>(requestContent);
						// TrySetResult is used because each completion source is completed only once.
						// A faulted source is replaced when Initialize is called again.
						this._initTcs.TrySetResult(true);
						break;
					}
					catch (Exception ex)
					{
						// Earlier failures are swallowed, and only the last attempt's exception is
						// kept.
						if (i == retries - 1)
						{
							this._initTcs.TrySetException(new UnitsServiceInitilizationException("Initialization of Units service failed.", ex));
						}
					}
				}
			}
		}

		private async Task WaitForInit() 
		{
			if (this._initTcs == null) throw new InvalidOperationException("Not initialized");

			await this._initTcs.Task;
		}

        /// <summary>
        /// Size is left unset. A missing server list becomes an empty set instead of null.
        /// </summary>
        private Unit ConvertToUnit(Dto.Group g) {
		    return new Unit {
		        UnitName = g.name,
		        UnitId = g.id.ToString(),
		        UnitPageUrl = FormatAddress(g),
		        WebsiteUrl = g.website_url,
		        LogoImageUrl = FormatLogoImageAddress(g),
		        HeaderImageUrl = FormatHeaderImageAddress(g),
                Servers = new HashSet<UnitServer>(g.servers?.Select(t => new Launcher.Units.UnitServer(t.ip_address, t.port)) ?? Enumerable.Empty<UnitServer>())
		        
            };
        }

		public async Task<IEnumerable<Unit>> GetPlayersGroups(ulong steamId)
		{
			await WaitForInit();
			// The userId entry fills the :userId placeholder in the path.
			var requestContent = await this.SendRequest(UserGroupData, new Dictionary<string, string> { { "userId", $"{steamId}" } });
			var groups = JsonConvert.DeserializeObject<Dto.Group[]>(requestContent);

            // Select is lazy, so each group is converted only when the result is enumerated, and
            // the static data is read at that point.
            return groups.Select(ConvertToUnit);
		}

		public string GetClientId()
		{

			return ClientId;
		}

		/// <summary>
		/// A blank name gives null. Otherwise :groupID in the image base is replaced with the group
		/// id and the file name is appended. For example, base "/img/:groupID/" with id 12 and
		/// "logo.png" gives "/img/12/logo.png".
		/// </summary>
		private string FormatLogoImageAddress(Dto.Group g)
        {
            if (string.IsNullOrWhiteSpace(g.logo_img_name))
            {
                return null;
            }
		    return this._staticUnitsData.assets.images.baseUrl.Replace(":groupID", g.id.ToString()) + g.logo_img_name;
        }

        private string FormatHeaderImageAddress(Dto.Group g)
        {
            if (string.IsNullOrWhiteSpace(g.header_img_name))
            {
                return null;
            }
            return this._staticUnitsData.assets.images.baseUrl.Replace(":groupID", g.id.ToString()) + g.header_img_name;
        }
        /// <summary>
        /// Unlike the image helpers, this tolerates missing static data and a missing profile
        /// template.
        /// </summary>
        private string FormatAddress(Dto.Group g)
		{
            if (_staticUnitsData == null || _staticUnitsData.assets == null)
            {
                return "";
            }
			return (this._staticUnitsData.assets.groupProfileUrl ?? "").Replace(":groupSlug", g.slug);
		}

		/// <summary>
		/// Example: query "/a/:userId/b" with userId 7 becomes
		/// "/a/7/b?client_id=...&amp;app_id=...". Every failure is rethrown as
		/// UnitsServiceRequestFailedException, and that exception carries the HTTP status code
		/// whenever a response exists.
		/// </summary>
		private async Task<string> SendRequest(string query, IDictionary<string, string> parameters)
		{
			using (var client = new WebClient())
			{
				client.Headers.Add("Origin", OriginUrl);
				client.Headers.Add("User-Agent", UserAgentField);
				client.Encoding = Encoding.UTF8;

                var queryBuilder = new StringBuilder(query);
                var foundKeys = new HashSet<string>();

                foreach (KeyValuePair<string, string> kv in parameters)
                {
                    // Replace changes every occurrence of the placeholder in the address.
                    queryBuilder.Replace(":" + kv.Key, kv.Value);

                    // Each key is marked as used whether or not its placeholder was found, so
                    // paramDiff below ends up empty and only client_id and app_id reach the query
                    // string.
                    foundKeys.Add(kv.Key);
                }

				// ParseQueryString("") returns an empty collection whose ToString gives
				// URL-encoded key=value pairs joined by "&".
				NameValueCollection qstring = HttpUtility.ParseQueryString("");
				var paramDiff = parameters.Select(t => t.Key).Except(foundKeys);

				foreach (var paramString in paramDiff)
                {
					qstring[paramString] = parameters[paramString];
                }

                qstring["client_id"] = ClientId;
                qstring["app_id"] = AppId;

				queryBuilder.Append("?");
				queryBuilder.Append(qstring);

				try
				{
					return await client.DownloadStringTaskAsync(queryBuilder.ToString());
				}
				catch (WebException ex)
				{
					// A response is attached only when the server answered. Network failures
					// without one produce an exception with no status code.
					var response = ex.Response as HttpWebResponse;
					if (response != null)
					{
						throw new UnitsServiceRequestFailedException("HTTP request sent to Units API has failed.", ex, (int)response.StatusCode);
					}
					throw new UnitsServiceRequestFailedException("HTTP request sent to Units API has failed.", ex);
				}
				catch (Exception ex)
				{
					throw new UnitsServiceRequestFailedException("HTTP request sent to Units API has failed.", ex);
				}
			}
		}
	}
}
