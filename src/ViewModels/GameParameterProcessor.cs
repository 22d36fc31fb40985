/*
 * Supplies the base game parameter processor with the paths of the mods currently loaded in the
 * extension management view model.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Launcher.Extensions.ViewModels;

#endregion

namespace Launcher.ViewModels
{
    internal class GameParameterProcessor : GameParameterProcessorBase
    {
        private readonly IExtensionManagementViewModel _extensionManagementViewModel;

        public GameParameterProcessor(IExtensionManagementViewModel extensionManagementViewModel)
        {
            _extensionManagementViewModel = extensionManagementViewModel;
        }

        protected override List<string> GetLoadedMods()
        {
            // When CanProcessMods is false, an empty list is returned without querying the view
            // model; otherwise each loaded mod item contributes only its Path.
            var mods = CanProcessMods
                ? _extensionManagementViewModel.GetLoadedMods()
                    .Select(loadedModItem => loadedModItem.Path)
                    .ToList()
                : new List<string>();
            return mods;
        }
    }
}
