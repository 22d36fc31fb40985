namespace Launcher.News
{
    /// <summary>
    /// Creates clients that read the feed at the address in the configuration.
    /// </summary>
    public class DefaultLauncherNewsClientFactory : ILauncherNewsClientFactory
    {
        public ILauncherNewsClient Create()
        {
            return new LauncherNewsClient();
        }
    }
}
