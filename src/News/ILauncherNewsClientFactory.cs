/*
 * Creates ILauncherNewsClient instances for callers.
 */
namespace Launcher.News
{
    public interface ILauncherNewsClientFactory
    {
        ILauncherNewsClient Create();
    }
}
