/*
 * A templated filter input whose Text binds two-way by default and drives IsFilterActive, which is
 * true whenever Text has non-whitespace content. After the template is applied, it finds the inner
 * TextBox part and toggles a watermark on it as the text changes. Focus that lands on the control
 * itself is passed on to that TextBox, and ClearFilterCommand empties the text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SharedResources;
using Utils;

namespace Launcher.Controls
{
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    public class FilterBox : Control
    {
        private TextBox _textBoxPart;

        public FilterBox()
        {
            // Setting Text to empty runs the change callback, which drops IsFilterActive to false.
            ClearFilterCommand = new RelayCommand(() => { Text = ""; });
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public bool IsFilterActive
        {
            get { return (bool)GetValue(IsFilterActiveProperty); }
            set { SetValue(IsFilterActiveProperty, value); }
        }

        public string Hint
        {
            get { return (string)GetValue(HintProperty); }
            set { SetValue(HintProperty, value); }
        }

        public ICommand ClearFilterCommand { get; set; }

        /// <summary>
        /// The change callback keeps IsFilterActive in step: "  " gives false and "abc" gives true.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(FilterBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, PropertyChangedCallback));
        private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var filterBox = (FilterBox)dependencyObject;
            filterBox.IsFilterActive = !string.IsNullOrWhiteSpace(filterBox.Text);
        }

        public static readonly DependencyProperty IsFilterActiveProperty = DependencyProperty.Register(
            "IsFilterActive", typeof(bool), typeof(FilterBox), new PropertyMetadata(default(bool)));
        public static readonly DependencyProperty HintProperty = DependencyProperty.Register(
            "Hint", typeof(string), typeof(FilterBox), new PropertyMetadata(default(string)));

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The part is optional; a template without PART_TextBox leaves the field null, and
            // each later step that needs it is skipped.
            _textBoxPart = Template.FindName("PART_TextBox", this) as TextBox;

            if (_textBoxPart != null)
            {
                // Shows the watermark only while the inner box holds nothing but whitespace.
                _textBoxPart.TextChanged += delegate
                {
                    WatermarkService.SetShow(_textBoxPart, string.IsNullOrWhiteSpace(_textBoxPart.Text));
                };
            }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // Redirects only when focus is not already inside the TextBox, because GotFocus
            // bubbles up from the inner box too. Marking the event handled ends this route.
            if (_textBoxPart != null && !_textBoxPart.IsKeyboardFocusWithin)
            {
                e.Handled = true;
                _textBoxPart.Focus();
                WatermarkService.SetShow(_textBoxPart, string.IsNullOrWhiteSpace(_textBoxPart.Text));
            }
        }

        protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnPreviewGotKeyboardFocus(e);
        }

        public void SelectAll()
        {
            if (_textBoxPart != null)
            {
                _textBoxPart.SelectAll();
            }
        }
    }
}
