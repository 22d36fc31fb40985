using Launcher.Extensions.Models;

namespace Launcher.ViewModels.Servers.Actions
{
    /// <summary>
    /// An action that has a library extension loaded for the server.
    /// </summary>
    public interface ILoadModAction : IServerModAction
    {
        ExtensionInfo Extension { get; }
    }
}
