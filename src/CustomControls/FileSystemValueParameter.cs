using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace CustomControls {
    public abstract class FileSystemValueParameter : ValueParameter {
        // Determines whether the parameter supports multiple items.
        [Localizability(LocalizationCategory.NeverLocalize)]
        protected bool AllowMultipleItems { get; set; }

        /// <summary>
        /// Dependency property for <see cref="RelativeToPath"/>.
        /// </summary>
        public static readonly DependencyProperty RelativeToPathProperty =
            DependencyProperty.Register("RelativeToPath", typeof(string), typeof(FileSystemValueParameter),
                new PropertyMetadata(null));

        // The character that the parameter value is split into multiple items at.
        public static readonly DependencyProperty ItemSeparatorProperty =
            DependencyProperty.Register("ItemSeparator", typeof(string), typeof(FileSystemValueParameter),
                new PropertyMetadata(null));

        public string ItemSeparator {
            get { return (string)GetValue(ItemSeparatorProperty); }
            set { SetValue(ItemSeparatorProperty, value); }
        }
        
        // Determines whether the value should be trimmed around the <see cref="ItemSeparator"/>.
        [Localizability(LocalizationCategory.NeverLocalize)]
        public bool TrimWhitespaceAroundSeparator { get; set; }

        // Determines the path the path should be made relative to.
        [Localizability(LocalizationCategory.NeverLocalize)]
        public string RelativeToPath {
            get { return (string)GetValue(RelativeToPathProperty); }
            set { SetValue(RelativeToPathProperty, value); }
        }

        protected virtual string GetLastValue() {
            var value = ParamValue ?? "";

            // Process files separated by the separator
            return AllowMultipleItems ? GetValues().LastOrDefault() ?? "" : value;
        }

        // Splits the parameter by the item separator and trims the values, if allowed.
        protected virtual IList<string> GetValues() {
            string s = ParamValue;
            if (s == null) s = "";
            // Empty items are dropped, so doubled separators add nothing.
            return s.Split(new[] { ItemSeparator }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s1 => TrimWhitespaceAroundSeparator ? s1.Trim() : s1).ToList();
        }

        // Adds quotation marks around the if it contains spaces.
        protected override string GetCoerceValue() {
            string s = (ParamValue ?? "").Trim();
            // Values quoted at either end are left as they are; only unquoted values with a space
            // get quotes, for example C:\My Mods becomes "C:\My Mods".
            return !s.StartsWith("\"") && !s.EndsWith("\"") && s.IndexOf(' ') > -1 ? "\"" + s + "\"" : s;
        }

        // Makes the specified path relative to the p, or returns the path if not possible.
        protected static string MakeRelativePath(string basePath, string targetPath) {
            if (IsSubpath(basePath, targetPath)) {
                // Both paths must be absolute, or the Uri constructor throws.
                Uri baseUri = new Uri(basePath, UriKind.Absolute);
                Uri targetUri = new Uri(targetPath, UriKind.Absolute);
                Uri relativeUri = baseUri.MakeRelativeUri(targetUri);

                // Unescaping turns %20 and similar back into plain characters.
                return Uri.UnescapeDataString(relativeUri.ToString());
            }
            // Paths outside the base are returned whole, with backslashes.
            return targetPath.Replace('/', '\\');
        }

        private static bool IsSubpath(string basePath, string targetPath) {
            var sepChars = new[] { '/', '\\' };

            // Get the two directories.
            var commonUri = new System.IO.DirectoryInfo(basePath);
            var otherUri = new System.IO.DirectoryInfo(targetPath);

            var goodPath = false;
            // Walks up the parents of the target; the target itself equal to the base does not
            // count.
            while (otherUri.Parent != null) {
                // Trailing separators are trimmed and case is ignored so C:\Game\ and c:\game
                // match.
                if (otherUri.Parent.FullName.Trim(sepChars).Equals(commonUri.FullName.Trim(sepChars),
                    StringComparison.InvariantCultureIgnoreCase)) {
                    goodPath = true;
                    break;
                }
                otherUri = otherUri.Parent;
            }

            return goodPath;
        }
    }
}
