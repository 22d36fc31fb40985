namespace Launcher.ViewModels.Shell.Banners
{
    /// <summary>
    /// A condition attached to a banner.
    /// </summary>
    public interface IBannerRule
    {
    }
}
