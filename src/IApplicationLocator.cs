namespace Launcher
{
    /// <summary>
    /// Gives access to the running application.
    /// </summary>
    public interface IApplicationLocator
    {
        IApp Current { get; }
    }
}
