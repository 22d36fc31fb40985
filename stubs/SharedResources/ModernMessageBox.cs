// Stand-in for the maker's SharedResources library (not available).
// Holds ModernMessageBox: a WPF message box (caption, text, optional icon, buttons) that
// returns the pressed button.

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace SharedResources
{
    public static class ModernMessageBox
    {
        /// <summary>Shows a template; <paramref name="args"/> fill the text's placeholders.</summary>
        public static MessageBoxResult Show(MessageBoxTemplate template, params object[] args)
        {
            if (template == null) throw new ArgumentNullException(nameof(template));
            return Show(null, template.FormatText(args), template.Caption, template.Buttons, MessageBoxImage.None);
        }

        /// <summary>Shows <paramref name="text"/> with an OK button.</summary>
        public static MessageBoxResult Show(string text, string caption)
        {
            return Show(null, text, caption, MessageBoxButton.OK, MessageBoxImage.None);
        }

        /// <summary>Shows <paramref name="text"/> with the given buttons and no caption.</summary>
        public static MessageBoxResult Show(string text, MessageBoxButton buttons)
        {
            return Show(null, text, "", buttons, MessageBoxImage.None);
        }

        /// <summary>
        /// Shows a message box owned by <paramref name="owner"/> (null: the application's active
        /// or main window) and returns the pressed button. Runs on the UI thread.
        /// </summary>
        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton buttons, MessageBoxImage image)
        {
            var dispatcher = owner?.Dispatcher ?? Application.Current?.Dispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                return dispatcher.Invoke(() => Show(owner, text, caption, buttons, image));
            }

            var window = new MessageBoxWindow(text, caption, buttons, image);
            var ownerWindow = owner ?? FindOwner();
            if (ownerWindow != null && ownerWindow != window && PresentationSource.FromVisual(ownerWindow) != null)
            {
                window.Owner = ownerWindow;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                window.ShowInTaskbar = false;
            }
            else
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            window.ShowDialog();
            return window.Result;
        }

        private static Window FindOwner()
        {
            var app = Application.Current;
            if (app == null)
            {
                return null;
            }

            return app.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive && w.IsVisible)
                   ?? (app.MainWindow != null && app.MainWindow.IsVisible ? app.MainWindow : null);
        }

        /// <summary>The message box window: icon and text above a right-aligned row of buttons.</summary>
        private sealed class MessageBoxWindow : Window
        {
            private readonly MessageBoxResult _closeResult;

            public MessageBoxWindow(string text, string caption, MessageBoxButton buttons, MessageBoxImage image)
            {
                Title = caption ?? string.Empty;
                SizeToContent = SizeToContent.WidthAndHeight;
                ResizeMode = ResizeMode.NoResize;
                MinWidth = 300;
                MaxWidth = 640;

                var body = new DockPanel { Margin = new Thickness(16) };

                var iconSource = GetIcon(image);
                if (iconSource != null)
                {
                    var icon = new Image
                    {
                        Source = iconSource,
                        Width = 32,
                        Height = 32,
                        Margin = new Thickness(0, 0, 12, 0),
                        VerticalAlignment = VerticalAlignment.Top
                    };
                    DockPanel.SetDock(icon, Dock.Left);
                    body.Children.Add(icon);
                }

                body.Children.Add(new TextBlock
                {
                    Text = text ?? string.Empty,
                    TextWrapping = TextWrapping.Wrap,
                    VerticalAlignment = VerticalAlignment.Center
                });

                var buttonRow = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    Margin = new Thickness(16, 0, 16, 16)
                };

                switch (buttons)
                {
                    case MessageBoxButton.OKCancel:
                        AddButton(buttonRow, "OK", MessageBoxResult.OK, true, false);
                        AddButton(buttonRow, "Cancel", MessageBoxResult.Cancel, false, true);
                        _closeResult = MessageBoxResult.Cancel;
                        break;
                    case MessageBoxButton.YesNo:
                        AddButton(buttonRow, "Yes", MessageBoxResult.Yes, true, false);
                        AddButton(buttonRow, "No", MessageBoxResult.No, false, true);
                        _closeResult = MessageBoxResult.No;
                        break;
                    case MessageBoxButton.YesNoCancel:
                        AddButton(buttonRow, "Yes", MessageBoxResult.Yes, true, false);
                        AddButton(buttonRow, "No", MessageBoxResult.No, false, false);
                        AddButton(buttonRow, "Cancel", MessageBoxResult.Cancel, false, true);
                        _closeResult = MessageBoxResult.Cancel;
                        break;
                    default:
                        AddButton(buttonRow, "OK", MessageBoxResult.OK, true, true);
                        _closeResult = MessageBoxResult.OK;
                        break;
                }

                var root = new DockPanel();
                DockPanel.SetDock(buttonRow, Dock.Bottom);
                root.Children.Add(buttonRow);
                root.Children.Add(body);
                Content = root;

                // Closing with the window's X counts as the cancelling button.
                Result = _closeResult;
            }

            public MessageBoxResult Result { get; private set; }

            private void AddButton(Panel row, string label, MessageBoxResult result, bool isDefault, bool isCancel)
            {
                var button = new Button
                {
                    Content = label,
                    MinWidth = 80,
                    Margin = new Thickness(8, 0, 0, 0),
                    Padding = new Thickness(8, 2, 8, 2),
                    IsDefault = isDefault,
                    IsCancel = isCancel
                };
                button.Click += (sender, args) =>
                {
                    Result = result;
                    Close();
                };
                row.Children.Add(button);
            }

            private static BitmapSource GetIcon(MessageBoxImage image)
            {
                System.Drawing.Icon icon;
                switch (image)
                {
                    case MessageBoxImage.Error:
                        icon = System.Drawing.SystemIcons.Error;
                        break;
                    case MessageBoxImage.Question:
                        icon = System.Drawing.SystemIcons.Question;
                        break;
                    case MessageBoxImage.Warning:
                        icon = System.Drawing.SystemIcons.Warning;
                        break;
                    case MessageBoxImage.Information:
                        icon = System.Drawing.SystemIcons.Information;
                        break;
                    default:
                        return null;
                }

                return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
        }
    }
}
