namespace Launcher.Tests
{
    using Launcher.ViewModels;
    using Xunit;

    /// <summary>
    /// Play vanilla: the game's command line is built by the launcher's parameter processor from
    /// the parameters page's command line (this class stands for the page).
    /// </summary>
    public class GameParameterProcessorTests : ILegacyGameParametersProvider
    {
        public string GetCommandLine(GamePlatform platform) => "-skipIntro -mod=@a;@b -mod=@c ";

        public GamePlatform GetCurrentPlatform() => GamePlatform.Windows64;

        [Fact]
        public void VanillaPlayLeavesNoModOfTheParametersPage()
        {
            var context = new GameParameterProcessorContext { ParameterProvider = this, ForceVanilla = true };

            Assert.Equal("-skipIntro -mod=", new GameParameterProcessor(null).ProcessParameters(context));
        }
    }
}
