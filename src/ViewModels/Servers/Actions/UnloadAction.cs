/*
 * A server mod action that only carries the extension it refers to.
 */
using Launcher.Extensions.Models;

namespace Launcher.ViewModels.Servers.Actions
{
    public class UnloadAction : ServerModAction
    {
        public ExtensionInfo ExtensionInfo { get; set; }
    }
}
