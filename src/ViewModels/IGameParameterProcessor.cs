namespace Launcher.ViewModels
{
    /// <summary>
    /// Turns the loaded mods, the connect data and the parameters into the game's command line.
    /// </summary>
    public interface IGameParameterProcessor
    {
        bool CanProcessMods { get; set; }

        string ProcessParameters(IGameParameterProcessorContext context);
    }
}
