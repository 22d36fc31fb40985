/*
 * Carries one integer, LastDisplayedIntro, as a plain settable setting.
 */
namespace Launcher.ViewModels
{
    public class IntroSettings
    {
        public int LastDisplayedIntro { get; set; }
    }
}
