/*
 * Lets the user pick a file through the standard open-file dialog and writes the choice into the
 * parameter value held by the FileSystemValueParameter base. OnApplyTemplate wires the template's
 * browse button to ButtonOnClick. That handler picks the dialog's starting folder from
 * GetPathToOpenOn when UseLastBasePath is set, otherwise from BasePath. It then optionally trims
 * the chosen path and makes it relative to RelativeToPath, and finally either replaces the value
 * or appends to the separator-joined list when multiple files are allowed. Filter, BasePath and
 * RootPath are dependency properties, while the multi-file flag and separator pass through to base
 * members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using SharedResources;
using Launcher;
using Utils;
using log4net;
using System.IO;
using Application = System.Windows.Application;

namespace CustomControls
{
    /// <summary>
    ///     Значение команды соответствующее выбираемому файлу
    /// </summary>
    public class FileValueParameter : FileSystemValueParameter
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        public static readonly DependencyProperty FilterProperty = DependencyProperty.Register("Filter", typeof(string), typeof(FileValueParameter),new PropertyMetadata(null));

        public string Filter
        {
            get { return (string)GetValue(FilterProperty); }
            set { SetValue(FilterProperty, value); }
        }

        /// <summary>
        /// Forwards to the base AllowMultipleItems, so this name and the base member always read
        /// the same flag.
        /// </summary>
        [Localizability(LocalizationCategory.NeverLocalize)]
        public bool AllowsMultipleFiles
        {
            get { return AllowMultipleItems; }
            set { AllowMultipleItems = value; }
        }

        /// <summary>
        /// Separator used when several files are joined into ParamValue; stored in the base
        /// ItemSeparator.
        /// </summary>
        [Localizability(LocalizationCategory.NeverLocalize)]
        public string FileSeparator
        {
            get { return ItemSeparator; }
            set { ItemSeparator = value; }
        }


        public static readonly DependencyProperty BasePathProperty =
            DependencyProperty.Register("BasePath", typeof (string), typeof (FileValueParameter), new PropertyMetadata(null));

        [Localizability(LocalizationCategory.NeverLocalize)]
        public string BasePath { get { return (string)GetValue(BasePathProperty); } set { SetValue(BasePathProperty, value); } }

        public static readonly DependencyProperty RootPathProperty =
            DependencyProperty.Register("RootPath", typeof(string), typeof(FileValueParameter), new PropertyMetadata(null));

        public string RootPath { get { return (string)GetValue(RootPathProperty); } set { SetValue(RootPathProperty, value); } }

        /// <summary>
        /// Plain CLR property, not bindable; when true, ButtonOnClick tries to start the dialog in
        /// the folder of the last chosen file.
        /// </summary>
        public bool UseLastBasePath { get; set; }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // If the template has no element named PART_BrowseForFile, or it is not a Button, no
            // click handler is attached and the dialog cannot be opened from this control.
            var tb = GetTemplateChild("PART_BrowseForFile") as Button;
            if (tb != null)
            {
                tb.Click += ButtonOnClick;
            }
        }

        /// <summary>
        ///     Получить финальный полный, нормализованный путь, по которому выбиралка будет открываться
        /// </summary>
        public virtual string GetPathToOpenOn()
        {
            string lastVal = GetLastValue();

            if (string.IsNullOrWhiteSpace(lastVal))
            {
                return BasePath;
            }

            // An absolute value counts only if that file still exists; a missing file yields null,
            // which makes ButtonOnClick fall back to BasePath.
            if (Path.IsPathRooted(lastVal))
            {
                var fileInfo = new FileInfo(lastVal);
                if (fileInfo.Exists && fileInfo.Directory != null && fileInfo.Directory.Exists)
                {
                    return fileInfo.DirectoryName;
                }
                else
                {
                    return null;
                }
            }

            // Relative values are resolved against BasePath; without a BasePath there is nothing
            // to resolve against, so null is returned.
            if (BasePath == null)
            {
                return null;
            }
            // Example: BasePath C:\Game and last value bin\app.exe combine to C:\Game\bin\app.exe;
            // if that file exists the result is C:\Game\bin, otherwise null.
            string fullPath = Path.Combine(BasePath, lastVal);
            var rooted = new FileInfo(fullPath);
            if (rooted.Exists && rooted.Directory != null && rooted.Directory.Exists)
            {
                return rooted.DirectoryName;
            }
            return null;
        }

        private void ButtonOnClick(object sender, RoutedEventArgs routedEventArgs)
        {
            try
            {
                var dialog = new OpenFileDialog { Filter = Filter, CheckFileExists = true };
                // Priority: the folder of the last chosen file, then BasePath if it is an existing
                // folder; if neither applies, InitialDirectory stays unset and the dialog uses its
                // own default.
                if (UseLastBasePath && GetPathToOpenOn() != null)
                {
                    dialog.InitialDirectory = GetPathToOpenOn();
                }
                else if (!string.IsNullOrWhiteSpace(BasePath) && System.IO.Directory.Exists(BasePath))
                {
                    dialog.InitialDirectory = BasePath;
                }

                var dialogResult = dialog.ShowDialog();
                // Only a true result counts; cancel (false) and a null result leave ParamValue
                // untouched.
                if (dialogResult.GetValueOrDefault() && dialogResult.HasValue)
                {
                    var settingValue = dialog.FileName ?? "";
                    if (TrimWhitespaceAroundSeparator)
                    {
                        settingValue = settingValue.Trim();
                    }

                    // RelativeToPath is normalized to exactly one trailing backslash first, so
                    // C:\Game and C:\Game\ both become C:\Game\ before being passed to
                    // MakeRelativePath.
                    if (!string.IsNullOrWhiteSpace(RelativeToPath))
                    {
                        // обрезаем начало, чтобы получить относительный путь
                        settingValue = MakeRelativePath(RelativeToPath.TrimEnd('\\') + @"\", settingValue);
                    }

                    if (!AllowsMultipleFiles)
                    {
                        ParamValue = settingValue;
                    }
                    else
                    {
                        // A file already in the list is not added again, so picking it twice
                        // rewrites the same joined value.
                        var list = GetValues();

                        if (!list.Contains(settingValue))
                        {
                            list.Add(settingValue);
                        }

                        ParamValue = string.Join(FileSeparator, list);
                    }
                }
            }
            catch (COMException e)
            {
                // COM failures from the dialog are logged as warnings; only the one error code
                // checked below also shows the UnableToDisplayCommonDialog system message.
                Logger.Warn(e);
                if (e.ErrorCode == -2147221231)
                {
                    WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.UnableToDisplayCommonDialog);
                }
            }
            catch (Exception ex)
            {
                // Any other exception is logged and swallowed, so a failed pick never propagates
                // out of the click handler.
                Logger.Error(ex);
            }
        }
    }
}
