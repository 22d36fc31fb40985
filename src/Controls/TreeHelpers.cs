using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Launcher
{
    /// <summary>
    /// Walks the visual tree.
    /// </summary>
    public static class TreeHelpers
    {
        /// <summary>
        /// The nearest ancestor of the type, or null.
        /// </summary>
        public static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            var parent = GetParent(child);
            while (parent != null && !(parent is T))
            {
                parent = GetParent(parent);
            }
            return parent as T;
        }

        /// <summary>
        /// All descendants of the type, depth first.
        /// </summary>
        public static IEnumerable<T> VisualDescendentsOfType<T>(DependencyObject root) where T : DependencyObject
        {
            if (root == null)
            {
                yield break;
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(root); i++)
            {
                var child = VisualTreeHelper.GetChild(root, i);
                var match = child as T;
                if (match != null)
                {
                    yield return match;
                }

                foreach (var descendant in VisualDescendentsOfType<T>(child))
                {
                    yield return descendant;
                }
            }
        }

        private static DependencyObject GetParent(DependencyObject child)
        {
            if (child is Visual || child is System.Windows.Media.Media3D.Visual3D)
            {
                return VisualTreeHelper.GetParent(child) ?? LogicalTreeHelper.GetParent(child);
            }
            return LogicalTreeHelper.GetParent(child);
        }
    }
}
