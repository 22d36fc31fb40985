namespace Launcher.Views
{
    using Launcher.Extensions.ViewModels;

    /// <summary>
    /// Dependency status of a mod without dependencies.
    /// </summary>
    public class NoDependenciesDependencyStatusViewModel : DependencyStatusViewModel
    {
    }

    /// <summary>
    /// Dependency status of a mod whose dependencies are all present and loaded.
    /// </summary>
    public class SatisfiedDependenciesDependencyStatusViewModel : DependencyStatusViewModel
    {
    }

    /// <summary>
    /// Dependency status of a mod with dependencies missing or not loaded.
    /// </summary>
    public class MissingDependenciesDependencyStatusViewModel : DependencyStatusViewModel
    {
    }
}
