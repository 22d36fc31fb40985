/*
 * Downloads developer news, optionally limited to a page and page size.
 */
namespace Launcher.News
{
    using System.Collections.Generic;

    public interface ILauncherNewsClient
    {
        IEnumerable<DeveloperNewsPostDto> DownloadDevelopmentNews(int? page = null, int? pageSize = null);
    }
}
