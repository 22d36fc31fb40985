using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Launcher.ViewModels
{
    /// <summary>
    /// The news page: the posts of the current page and how many of them are new.
    /// </summary>
    public interface INewsViewModel
    {
        ObservableCollection<DeveloperNewsPostViewModel> NewsPosts { get; }

        int UnreadNewsPostsCount { get; }

        Task InitializeAsync();

        void SaveCache();
    }
}
