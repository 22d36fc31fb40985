/*
 * Folder counterpart of the file picker: the template's browse button opens an OpenFolderDialog,
 * and each selected folder is trimmed, optionally made relative to RelativeToPath, and stored in
 * the base parameter value, either replacing it or appended to the separator-joined list.
 * GetValues and GetCoerceValue both strip trailing backslashes and spaces from stored entries, and
 * the coerced value is quoted when it contains a space. GetPathToOpenOn picks the dialog's
 * starting folder from the last value and falls back to BasePath.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SharedResources.Win32.FileDialogs;
using log4net;
using Utils;
using Launcher.Properties;

namespace CustomControls
{
    public class FolderValueParameter : FileSystemValueParameter
    {
        public static readonly DependencyProperty BasePathProperty = DependencyProperty.Register("BasePath", typeof(string), typeof(FolderValueParameter), new PropertyMetadata(null));

        /// <summary>
        /// Drives both the dialog's MultiSelect option and whether selections replace the value or
        /// extend it.
        /// </summary>
        [Localizability(LocalizationCategory.NeverLocalize)]
        public bool AllowMultipleFolders
        {
            get { return AllowMultipleItems; }
            set { AllowMultipleItems = value; }
        }

        public string FolderSeparator
        {
            get { return ItemSeparator; }
            set { ItemSeparator = value; }
        }

        [Localizability(LocalizationCategory.NeverLocalize)]
        public bool ShowFiles { get; set; }

        [Localizability(LocalizationCategory.NeverLocalize)]
        public string BasePath { get { return (string)GetValue(BasePathProperty); } set { SetValue(BasePathProperty, value); } }

        [Localizability(LocalizationCategory.NeverLocalize)]
        public bool UseLastBasePath { get; set; }

        /// <summary>
        /// Example: entries C:\My Games\ and D:\Mods with separator ; give C:\My Games;D:\Mods,
        /// which contains a space and so is wrapped in double quotes; if either end already has a
        /// quote, the result is returned as is.
        /// </summary>
        protected override string GetCoerceValue()
        {
            var res = string.Join(ItemSeparator, GetValues().Select(t => t.TrimEnd('\\', ' ')));

            if (!res.StartsWith("\"") && !res.EndsWith("\"") && res.IndexOf(' ') > -1)
            {
                return "\"" + res + "\"";
            }
            return res;
        }

        /// <summary>
        /// Trailing backslashes and spaces are stripped from every entry, so a stored C:\Mods\
        /// matches a newly picked C:\Mods in the duplicate check of ButtonOnClick.
        /// </summary>
        protected override IList<string> GetValues()
        {
            return base.GetValues().Select(t => t.TrimEnd('\\', ' ')).ToList();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Without a Button named PART_BrowseForFolder in the template, nothing opens the
            // dialog.
            var tb = GetTemplateChild("PART_BrowseForFolder") as Button;
            if (tb != null)
            {
                tb.Click += ButtonOnClick;
            }
        }

        /// <summary>
        /// Получить финальный полный, нормализованный путь, по которому выбиралка будет открываться
        /// </summary>
        public virtual string GetPathToOpenOn()
        {
            string lastVal = GetLastValue();

            // A null BasePath is replaced by the process's current directory and stays set on the
            // property, so later reads of BasePath see that value.
            if (BasePath == null) BasePath = System.IO.Directory.GetCurrentDirectory();

            if (string.IsNullOrWhiteSpace(lastVal))
            {
                return BasePath;
            }

            // For an absolute value, an existing file opens the dialog in its folder, while an
            // existing folder opens it one level up, e.g. D:\Mods\Pack gives D:\Mods; a drive root
            // has no parent and falls back to BasePath, as does a path that no longer exists.
            if (System.IO.Path.IsPathRooted(lastVal))
            {
                var fileInfo = new System.IO.FileInfo(lastVal);
                if (fileInfo.Exists && fileInfo.Directory != null && fileInfo.Directory.Exists)
                {
                    return fileInfo.DirectoryName;
                }

                var dirInfo = new System.IO.DirectoryInfo(lastVal);
                if (dirInfo.Exists && dirInfo.Parent != null)
                {
                    return dirInfo.Parent.FullName;
                }
                else
                {
                    return BasePath;
                }
            }

            // Relative values get the same file and folder checks after being combined with
            // BasePath, and the method again falls back to BasePath rather than returning null.
            string fullPath = System.IO.Path.Combine(BasePath, lastVal);
            var pathInfo = new System.IO.FileInfo(fullPath);
            if (pathInfo.Exists && pathInfo.Directory != null && pathInfo.Directory.Exists)
            {
                return pathInfo.DirectoryName;
            }

            var dirRelativeInfo = new System.IO.DirectoryInfo(fullPath);
            if (dirRelativeInfo.Exists && dirRelativeInfo.Parent != null)
            {
                return dirRelativeInfo.Parent.FullName;
            }
            return BasePath;
        }

        private void ButtonOnClick(object sender, RoutedEventArgs routedEventArgs)
        {
            // The old-style dialog is forced by a user setting; InitialFolder comes from
            // GetPathToOpenOn only when UseLastBasePath is set, otherwise it is BasePath as it
            // stands, which may be null.
            var dialog = new OpenFolderDialog { ForceOldDialog = Settings.Default.UseOldFolderSelectionDialog, InitialFolder = UseLastBasePath ? GetPathToOpenOn() : BasePath, MultiSelect = AllowMultipleFolders };

            if (dialog.ShowDialog(System.Windows.Application.Current.MainWindow))
            {
                // In single mode each iteration replaces ParamValue, so the last folder processed
                // is what remains.
                foreach (var folder in dialog.SelectedFolders)
                {
                    var settingValue = folder ?? "";
                    if (TrimWhitespaceAroundSeparator)
                    {
                        settingValue = settingValue.Trim();
                    }

                    if (!string.IsNullOrWhiteSpace(RelativeToPath))
                    {
                        // обрезаем начало, чтобы получить относительный путь
                        settingValue = MakeRelativePath(RelativeToPath.TrimEnd('\\') + @"\", settingValue);
                    }

                    if (!AllowMultipleFolders)
                    {
                        ParamValue = settingValue;
                    }
                    else
                    {
                        // Duplicates are checked against the normalized entries returned by
                        // GetValues.
                        var list = GetValues();

                        if (!list.Contains(settingValue))
                        {
                            list.Add(settingValue);
                        }

                        ParamValue = string.Join(ItemSeparator, list);
                    }
                }
            }
        }
    }
}
