/*
 * Code-behind that turns drag-and-drop and special-move gestures in the available and loaded
 * extension lists into calls on the launcher view model's ExtensionManagementViewModel. The
 * handlers are attached in the Loaded callback passed to ForceInitialize. A drop reorders through
 * Change, first loading the dragged extension with its dependencies when it is not yet loaded. A
 * special move on the available list loads the extension; on the loaded list it either unloads the
 * extension or pairs it with the first loaded one.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using log4net;
using Utils.Presentation;
using Launcher.Controls;
using Launcher.Extensions.ViewModels;
using Launcher.ViewModels;

namespace CustomControls
{
    public partial class AddonManagement
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public AddonManagement()
        {
            LazyControlInitialization.ForceInitialize(this, null, AddonManagement_Loaded);
        }

        private void AddonManagement_Loaded(object sender, RoutedEventArgs e)
        {
            AddonManagementListBody.ReorderRequested += ReorderListBoxOnReorderRequested;
            AddonManagementListBody.AvailableListBox.SpecialMove += ReorderListBoxOnSpecialMove;
            AddonManagementListBody.LoadedListBox.SpecialMove += LoadedListBoxOnSpecialMove;

            // Marking RequestBringIntoView handled stops it from bubbling past the list boxes, so
            // enclosing scroll viewers do not jump to an item that gets focus.
            AddonManagementListBody.AvailableListBox.RequestBringIntoView += (o, args) =>
                {
                    args.Handled = true;
                };
            AddonManagementListBody.LoadedListBox.RequestBringIntoView += (o, args) =>
                {
                    args.Handled = true;
                };
        }

        private void LoadedListBoxOnSpecialMove(object sender, SpecialMoveEventArgs e)
        {
            var listBox = (ReorderListBox)e.OriginalSource;
            // e.Item is an item container. It is mapped back to its data item, and anything that
            // is not an ExtensionViewModel is ignored.
            var container = listBox.ItemContainerGenerator.ItemFromContainer((DependencyObject)e.Item) as ExtensionViewModel;
            if (container == null)
            {
                return;
            }

            var vm = (ILauncherViewModel)DataContext;
            if (vm == null)
            {
                return;
            }

            // MoveAfter unloads the extension. Any other move type calls Change with the extension
            // and the first loaded one. This is skipped when the extension already is the first
            // one or when nothing is loaded.
            if (e.Type == SpecialMoveType.MoveAfter)
            {
                vm.ExtensionManagementViewModel.Unload(container.ExtensionInfo);
            }
            else
            {
                var firstloaded = vm.ExtensionManagementViewModel.Loaded.FirstOrDefault();
                if (firstloaded != null &&
                    firstloaded.ExtensionInfo != null &&
                    container.ExtensionInfo != firstloaded.ExtensionInfo)
                {
                    vm.ExtensionManagementViewModel.Change(container.ExtensionInfo, firstloaded.ExtensionInfo);
                }
            }
        }

        private async void ReorderListBoxOnSpecialMove(object sender, SpecialMoveEventArgs e)
        {
            var listBox = (ReorderListBox)e.OriginalSource;
            var container = listBox.ItemContainerGenerator.ItemFromContainer((DependencyObject)e.Item) as ExtensionViewModel;

            if (container == null)
                return;

            var vm = (ILauncherViewModel)DataContext;
            // Loads the extension together with its dependencies, unless it is already loaded.
            if (!vm.ExtensionManagementViewModel.IsLoaded(container))
            {
                await vm.ExtensionManagementViewModel.LoadWithDependencies(new[] { container.Identifier });
            }
        }

        private async void ReorderListBoxOnReorderRequested(object sender, ReorderEventArgs e)
        {
            var listBox = (ReorderListBox)e.OriginalSource;
            var vm = (ILauncherViewModel)DataContext;

            // The dragged item may come from the other list, so it is looked up in its own list.
            ExtensionViewModel source = (ExtensionViewModel)ItemsControl.ItemsControlFromItemContainer(e.ItemContainer).ItemContainerGenerator.ItemFromContainer(e.ItemContainer);

            try
            {
                if (e.ToContainer != null) //When moving item
                {
                    ExtensionViewModel target = (ExtensionViewModel)listBox.ItemContainerGenerator.ItemFromContainer(e.ToContainer);
                    if (target == null) //When target isn't set
                    {
                        vm.ExtensionManagementViewModel.Change(source.ExtensionInfo, null);
                        return;
                    }

                    // A drop onto an extension that is not loaded is ignored.
                    if (!target.IsLoaded)
                    {
                        return;
                    }

                    // An unloaded extension dropped onto a loaded one is first checked for
                    // integrity and left alone if it is corrupted. Otherwise it is loaded with its
                    // dependencies, and Change is then called with the target.
                    if (!source.IsLoaded && target.IsLoaded)
                    {
                        vm.ExtensionManager.CheckExtensionIntegrity(source.ExtensionInfo);
                        if (source.IsCorrupted)
                        {
                            return;
                        }

                        if (!vm.ExtensionManagementViewModel.IsLoaded(source))
                        {
                            await vm.ExtensionManagementViewModel.LoadWithDependencies(new[] { source.Identifier });
                        }
                    }

                    vm.ExtensionManagementViewModel.Change(source.ExtensionInfo, target.ExtensionInfo);
                }
                else //If item was dropped directly on list (not on another item).
                {
                    vm.ExtensionManagementViewModel.Change(source.ExtensionInfo, null);
                }
            }
            catch (Exception exception)
            {
                // Any failure, including one from the awaited load, is logged as a warning instead
                // of escaping this async void handler.
                Logger.Warn(exception);
            }
        }
    }
}
