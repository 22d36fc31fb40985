namespace Launcher
{
    /// <summary>
    /// How the dependency dialog was closed.
    /// </summary>
    public enum DependencyLoadViewModelResult
    {
        None,
        NothingToSolve,
        SubscribeAll
    }
}
