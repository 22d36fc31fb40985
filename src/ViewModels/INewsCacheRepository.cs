namespace Launcher.ViewModels
{
    /// <summary>
    /// Stores the news posts seen last, so the news page can show them before the feed answers.
    /// </summary>
    public interface INewsCacheRepository
    {
        /// <summary>
        /// Returns null when there is no readable cache.
        /// </summary>
        NewsCacheData Load();

        void Persist(NewsCacheData cache);
    }
}
