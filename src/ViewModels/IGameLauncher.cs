using System.Threading.Tasks;

namespace Launcher.ViewModels
{
    /// <summary>
    /// Starts the game for the server browser and the other places that join or host a game.
    /// </summary>
    public interface IGameLauncher
    {
        Task PlayAsync(IGameParameterProcessorContext context, GameLauncherInvocationSource source);
    }
}
