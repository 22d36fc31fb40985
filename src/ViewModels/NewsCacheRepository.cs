/*
 * Reads and writes the news cache as JSON in News.json inside the app-data folder. Load treats a
 * missing or unreadable file as no cache and returns null. Persist overwrites the file and lets
 * any I/O or serialization error reach the caller.
 */
using System;
using System.IO;
using Launcher.News;
using log4net;
using Utils;
using Utils.IO;

namespace Launcher.ViewModels
{
	internal class NewsCacheRepository : INewsCacheRepository
	{
		private const string NewsJsonFileName = "News.json";
		private readonly IKnownPathsService _knownPathsService;
		private static readonly ILog Logger = LogManager.GetLogger("News");

		public NewsCacheRepository([NotNull] IKnownPathsService knownPathsService)
		{
			if (knownPathsService == null)
			{
				throw new ArgumentNullException("knownPathsService");
			}

			_knownPathsService = knownPathsService;
		}

		public NewsCacheData Load()
		{
			try
			{
				// When no file exists, Load returns null without logging. Read or parse errors are
				// logged as a warning and also give null.
				if (File.Exists(GetCacheFile()))
				{
					return JsonSerializerHelper.DeserializeFromString<NewsCacheData>(File.ReadAllText(GetCacheFile()));
				}
			}
			catch (Exception ex)
			{
				Logger.ErrorFormat("Error occcured while loading cache:");
				Logger.Warn(ex);
			}
			return null;
		}

		public void Persist(NewsCacheData cache)
		{
			File.WriteAllText(GetCacheFile(), JsonSerializerHelper.SerializeToString(cache));
		}

		protected string GetCacheFile()
		{
			return Path.Combine(_knownPathsService.AppDataFolderPath, NewsJsonFileName);
		}
	}
}
