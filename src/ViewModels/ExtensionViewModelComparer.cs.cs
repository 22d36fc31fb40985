/*
 * Sorts extension view models with loaded ones first, loaded ones in their loaded-list order and
 * the rest by display name, ignoring case.
 */
using System;
using System.Collections;
using Launcher.Extensions.ViewModels;
using Utils;

namespace Launcher.ViewModels
{
    internal class ExtensionViewModelComparer : IComparer
    {
        private readonly ExtensionManagementViewModel _emViewModel;

        public bool Reversed { get; set; }

        public ExtensionViewModelComparer([NotNull] ExtensionManagementViewModel emViewModel)
        {
            _emViewModel = emViewModel;
        }

        public int Compare(object x, object y)
        {
            // A null or non-ExtensionViewModel argument throws here or on the IsLoaded read below.
            var a = (ExtensionViewModel)x;
            var b = (ExtensionViewModel)y;

            if (a.IsLoaded && !b.IsLoaded)
                return -1;
            if (!a.IsLoaded && b.IsLoaded)
                return 1;

            var stringComparison = a.IsLoaded && b.IsLoaded
                ? _emViewModel.LoadedExtensionsIndexOf(a).CompareTo(_emViewModel.LoadedExtensionsIndexOf(b))
                : string.Compare(a.DisplayName, b.DisplayName, StringComparison.CurrentCultureIgnoreCase);

            // Negation comes after the loaded-first checks, so reversing never places unloaded
            // extensions ahead of loaded ones.
            return Reversed ? -stringComparison : stringComparison;
        }
    }
}
