/*
 * Data stored as JSON by the news cache repository: the posts plus the time the cache was written.
 * Posts starts empty, not null.
 */
using System.Collections.Generic;
using Launcher.News;

namespace Launcher.ViewModels
{
	public class NewsCacheData
	{
		public List<DeveloperNewsPostDto> Posts { get; set; }
		public System.DateTime DateWritten { get; set; }

		public NewsCacheData()
		{
			Posts = new List<DeveloperNewsPostDto>();
		}
	}
}
