/*
 * Provides BannerRule, an IBannerRule implementation with no members of its own.
 */
namespace Launcher.ViewModels.Shell.Banners
{
    public class BannerRule : IBannerRule
    {
        
    }
}
