namespace Launcher.ViewModels
{
    /// <summary>
    /// Marks a game parameter context; it declares no members of its own.
    /// </summary>
    public interface IFluffParameters
    {
    }
}
