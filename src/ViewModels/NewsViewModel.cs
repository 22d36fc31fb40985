/*
 * Shows developer news one page of PageSize posts at a time. InitializeAsync first shows the
 * cached posts and records their ids, then downloads page 1 on a worker task. Each load replaces
 * NewsPosts through the UI context, flagging as new every post whose id was not in that cache, and
 * the last page 1 read is what SaveCache persists. The paging commands load pages, and IsLoading
 * turns their can-execute checks false during a load. A failure sets HasError, and TryAgainCommand
 * repeats the last requested page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Launcher.News;
using Launcher.Statistics;
using Launcher.Statistics.Events;
using log4net;
using SharedResources;
using SharedResources.Mvvm;
using Utils.Threading;

namespace Launcher.ViewModels
{
    /// <summary>
    /// The news page: shows the cached posts first, then reads the feed one page at a time. Posts
    /// not in the cache of the last run count as new.
    /// </summary>
    public class NewsViewModel : ViewModel, INewsViewModel
    {
        /// <summary>
        /// Posts per request, the number of cached posts shown at start, and the count NewsPosts
        /// must reach to enable GoToNextPageCommand.
        /// </summary>
        private const int PageSize = 10;
        private static readonly ILog Logger = LogManager.GetLogger("News");

        private readonly INewsCacheRepository _cacheRepository;
        private readonly ILauncherNewsClientFactory _clientFactory;
        private readonly IContext _uiContext;
        private readonly IStatisticsFacade _statisticsFacade;

        /// <summary>
        /// Filled once in InitializeAsync and never changed afterwards, so IsNew is always judged
        /// against the cache read at start.
        /// </summary>
        private readonly HashSet<int> _cachedPostIds = new HashSet<int>();
        /// <summary>
        /// The first page as last read from the feed; null until a read succeeds.
        /// </summary>
        private List<DeveloperNewsPostDto> _latestPosts;
        /// <summary>
        /// Set before each download, so TryAgainCommand repeats a page that failed even though
        /// CurrentPage still shows the old one.
        /// </summary>
        private int _requestedPage = 1;
        private int _currentPage = 1;
        private bool _isLoading;
        private bool _hasError;

        public NewsViewModel(INewsCacheRepository cacheRepository, ILauncherNewsClientFactory clientFactory, IContext uiContext, IStatisticsFacade statisticsFacade)
        {
            if (cacheRepository == null) throw new ArgumentNullException("cacheRepository");
            if (clientFactory == null) throw new ArgumentNullException("clientFactory");
            if (uiContext == null) throw new ArgumentNullException("uiContext");

            _cacheRepository = cacheRepository;
            _clientFactory = clientFactory;
            _uiContext = uiContext;
            // The statistics facade is not checked and may be null; PostOnPropertyChanged then
            // queues no event.
            _statisticsFacade = statisticsFacade;

            NewsPosts = new ObservableCollection<DeveloperNewsPostViewModel>();

            // First and previous are disabled on page 1, so no page below 1 is requested; from
            // page 2, previous loads page 1.
            GoToFirstPageCommand = new RelayCommand(() => LoadPageAsync(1), () => !IsLoading && CurrentPage > 1);
            GoToPreviousPageCommand = new RelayCommand(() => LoadPageAsync(CurrentPage - 1), () => !IsLoading && CurrentPage > 1);
            // A full page suggests that more posts follow.
            GoToNextPageCommand = new RelayCommand(() => LoadPageAsync(CurrentPage + 1), () => !IsLoading && NewsPosts.Count >= PageSize);
            TryAgainCommand = new RelayCommand(() => LoadPageAsync(_requestedPage), () => !IsLoading);
            // Clears IsNew only on the posts shown. It does not touch _cachedPostIds, so a page
            // loaded again shows those posts as new again.
            MarkAllAsReadCommand = new RelayCommand(() =>
            {
                foreach (var post in NewsPosts)
                {
                    post.IsNew = false;
                }
            });
        }

        public ObservableCollection<DeveloperNewsPostViewModel> NewsPosts { get; private set; }

        public int UnreadNewsPostsCount
        {
            // Counted from the current page only, not from all pages; page 2 holding 3 posts not
            // in the cache gives 3.
            get { return NewsPosts.Count(t => t.IsNew); }
        }

        /// <summary>
        /// One-based number of the page shown.
        /// </summary>
        public int CurrentPage
        {
            get { return _currentPage; }
            private set { SetValue(ref _currentPage, value); }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            private set { SetValue(ref _isLoading, value); }
        }

        /// <summary>
        /// True when the last read of the feed failed; TryAgainCommand repeats it.
        /// </summary>
        public bool HasError
        {
            get { return _hasError; }
            private set { SetValue(ref _hasError, value); }
        }

        public RelayCommand GoToFirstPageCommand { get; private set; }

        public RelayCommand GoToPreviousPageCommand { get; private set; }

        public RelayCommand GoToNextPageCommand { get; private set; }

        public RelayCommand TryAgainCommand { get; private set; }

        public RelayCommand MarkAllAsReadCommand { get; private set; }

        public async Task InitializeAsync()
        {
            // A null cache or one without posts shows nothing until the feed answers.
            var cache = _cacheRepository.Load();
            if (cache != null && cache.Posts != null)
            {
                foreach (var post in cache.Posts)
                {
                    _cachedPostIds.Add(post.Id);
                }
                // All of these show as not new, because their ids were just added above.
                ShowPosts(cache.Posts.Take(PageSize));
            }

            // Load errors are caught inside and set HasError, so this await does not throw on a
            // failed download.
            await LoadPageAsync(1);
        }

        /// <summary>
        /// Keeps the first page of the feed as the cache for the next run. Nothing is written
        /// before the feed has been read.
        /// </summary>
        public void SaveCache()
        {
            // Only page-1 downloads set this. The cache therefore holds the newest first page even
            // after paging, and it is not overwritten while no first-page read has succeeded.
            var latestPosts = _latestPosts;
            if (latestPosts == null)
            {
                return;
            }

            _cacheRepository.Persist(new NewsCacheData { Posts = latestPosts, DateWritten = DateTime.Now });
        }

        private async Task LoadPageAsync(int page)
        {
            _requestedPage = page;
            // Must come before the await, so the commands turn disabled before the download
            // starts.
            SetLoading(true);
            HasError = false;
            try
            {
                var client = _clientFactory.Create();
                // The download and ToList run on a worker task. Errors from the client surface at
                // this await and go to the catch.
                var posts = await Task.Run(() => client.DownloadDevelopmentNews(page, PageSize).ToList());

                if (page == 1)
                {
                    _latestPosts = posts;
                }

                // On failure neither of these runs, so the previous page stays shown with HasError
                // set.
                ShowPosts(posts);
                CurrentPage = page;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                HasError = true;
            }
            finally
            {
                // Clears loading on both success and failure, so TryAgainCommand is enabled again
                // after an error.
                SetLoading(false);
            }
        }

        private void ShowPosts(IEnumerable<DeveloperNewsPostDto> posts)
        {
            // The list is built before NewsPosts is touched, so a post that fails conversion drops
            // out alone.
            var viewModels = new List<DeveloperNewsPostViewModel>();
            foreach (var post in posts)
            {
                try
                {
                    var viewModel = DeveloperNewsPostViewModel.FromDto(post);
                    viewModel.IsNew = !_cachedPostIds.Contains(post.Id);
                    viewModels.Add(viewModel);
                }
                catch (Exception ex)
                {
                    // A post with a date that does not parse is left out; the rest are shown.
                    Logger.Warn(ex);
                }
            }

            // The collection is replaced, and the commands are updated, through the UI context
            // passed in.
            _uiContext.Invoke(() =>
            {
                foreach (var old in NewsPosts)
                {
                    // Detached so the dropped view models no longer update the count or queue
                    // analytics events.
                    old.PropertyChanged -= PostOnPropertyChanged;
                }
                NewsPosts.Clear();
                foreach (var viewModel in viewModels)
                {
                    viewModel.PropertyChanged += PostOnPropertyChanged;
                    NewsPosts.Add(viewModel);
                }
                // The count is computed, so it must be announced after the collection changes. The
                // next-page command also depends on NewsPosts.Count.
                NotifyPropertyChanged("UnreadNewsPostsCount");
                UpdateCommands();
            });
        }

        private void PostOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var post = (DeveloperNewsPostViewModel)sender;
            if (e.PropertyName == "IsNew")
            {
                NotifyPropertyChanged("UnreadNewsPostsCount");
            }
            else if (e.PropertyName == "IsExpanded" && post.IsExpanded && _statisticsFacade != null)
            {
                // Queued only when a post becomes expanded, not when it collapses. PostType is
                // null for a post without Source.
                _statisticsFacade.QueueEvent(new LauncherNewsPostOpened
                {
                    PostId = post.Id.ToString(),
                    PostTitle = post.Title,
                    PostType = post.Source != null ? post.Source.Type : null
                });
            }
        }

        private void SetLoading(bool isLoading)
        {
            IsLoading = isLoading;
            _uiContext.Invoke(UpdateCommands);
        }

        /// <summary>
        /// MarkAllAsReadCommand is not updated because it has no can-execute condition.
        /// </summary>
        private void UpdateCommands()
        {
            GoToFirstPageCommand.Update();
            GoToPreviousPageCommand.Update();
            GoToNextPageCommand.Update();
            TryAgainCommand.Update();
        }
    }
}
