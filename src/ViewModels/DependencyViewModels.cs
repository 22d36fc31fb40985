/*
 * View models for list rows, each wrapping one ExtensionInfo. One row offers a Load choice and the
 * other an Unload choice for an affected dependency. Both copy DisplayName from the extension
 * once, at construction.
 */
using System.Windows;
using System.Windows.Controls;
using Launcher.Extensions.Models;
using log4net;
using SharedResources;
using SharedResources.Mvvm;

namespace Launcher.ViewModels
{
    public class DependencyLoadViewItemModel: ViewModel
    {
        private readonly NotifyingProperty<string> DisplayNameProperty = N.Create<string>("DisplayName");
        public string DisplayName { get { return GetValue<string>(DisplayNameProperty); } set { SetValue<string>(DisplayNameProperty,value); } }

        private readonly NotifyingProperty<bool> LoadProperty = N.Create<bool>("Load");
        /// <summary>
        /// Never set by the constructor, so each row starts unchecked (false).
        /// </summary>
        public bool Load { get { return GetValue<bool>(LoadProperty); } set { SetValue<bool>(LoadProperty, value); } }

        /// <summary>
        /// Replaceable after construction, but DisplayName keeps the value copied from the first
        /// extension.
        /// </summary>
        public ExtensionInfo Extension { get; set; }

        public DependencyLoadViewItemModel(ExtensionInfo extension)
        {
            Extension = extension;
            // Reads extension.DisplayName directly, so a null extension throws here.
            DisplayName = extension.DisplayName;
        }
    }

    public class DependencyUnloadAffectedDependencyItemViewModel: ViewModel
    {
        private readonly NotifyingProperty<string> DisplayNameProperty = N.Create<string>("DisplayName");
        public string DisplayName { get { return GetValue<string>(DisplayNameProperty); } set { SetValue<string>(DisplayNameProperty, value); } }

        private readonly NotifyingProperty<bool> UnloadProperty = N.Create<bool>("Unload");
        public bool Unload { get { return GetValue<bool>(UnloadProperty); } set { SetValue<bool>(UnloadProperty, value); } }

        /// <summary>
        /// Readonly, unlike the load row's settable Extension, so this row stays tied to one
        /// extension.
        /// </summary>
        private readonly ExtensionInfo _extension;
        public ExtensionInfo Extension { get { return _extension; } } 


        public DependencyUnloadAffectedDependencyItemViewModel(ExtensionInfo extension)
        {
            _extension = extension;
            // Affected dependencies start marked for unloading, and the user can untick them.
            Unload = true;
            DisplayName = extension.DisplayName;
        }

    }
}
