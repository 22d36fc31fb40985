/*
 * Opens a URL through BrowserUtils and, when a statistics facade is assigned, queues a
 * hyperlink-opened analytics event for the attempt. A shared Default instance is exposed. Both
 * overloads queue the event whether or not the browser opened, and return the browser call's
 * result.
 */
using System;
using Launcher.Statistics;
using log4net;
using Utils;

namespace Launcher
{
	public class LauncherWebBrowserHelper
	{
		private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();
		private static readonly LauncherWebBrowserHelper DefaultInstance = new LauncherWebBrowserHelper();

		public static LauncherWebBrowserHelper Default
		{
			get { return DefaultInstance; }
		}

		[CanBeNull]
		public IStatisticsFacade StatisticsFacade { get; set; }

		/// <summary>
		/// The source type is fixed to "Unknown" and no link text or metadata is sent; any
		/// exception from QueueEvent reaches the caller.
		/// </summary>
		public bool TryOpenUrl(string uri)
		{
			bool success = BrowserUtils.TryOpenUrl(uri);

			// Track this click on the tracking service, if possible and enabled...
			if(StatisticsFacade != null)
			{
				StatisticsFacade.QueueEvent(new Statistics.Events.LauncherHyperlinkOpened {Uri = uri, SourceType = "Unknown"});
			}

			return success;
		}

		public bool TryOpenUrl(string uri, string linkText, string sourceType, string sourceMeta)
		{
			bool success = BrowserUtils.TryOpenUrl(uri);

			// Track this click on the tracking service, if possible and enabled...
			if(StatisticsFacade != null)
			{
				// A tracking failure is logged and swallowed so the browser result is still
				// returned.
				try
				{
					StatisticsFacade.QueueEvent(new Statistics.Events.LauncherHyperlinkOpened {Uri = uri, Text = linkText, SourceType = sourceType, SourceMeta = sourceMeta});
				} catch(Exception e)
				{
					Logger.Error(e);
				}
			}

			return success;
		}
	}
}
