/*
 * Lookless WPF control that frames one parameter editor with a title, description, sub-note and
 * parameter name, plus IsUsed and IsAlwaysEnabled flags its template can bind. Its look comes from
 * the default style keyed by this type. After the template is applied, hiding the template's
 * overlay check box moves keyboard focus into the editor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace Launcher.Themes.DefaultStyle.Parameters
{
    /// <summary>
    /// Makes a child element written inside the control's XAML tag become the ParameterEditor
    /// value.
    /// </summary>
    [ContentProperty("ParameterEditor")]
    public class TemplateParameterControl : Control
    {
        /// <summary>
        /// Plain dependency properties with no change callbacks; strings default to null and the
        /// two flags to false.
        /// </summary>
        public static readonly DependencyProperty SubNoteProperty =
            DependencyProperty.Register("SubNote", typeof(string), typeof(TemplateParameterControl), new PropertyMetadata(null));

        public static readonly DependencyProperty ParameterEditorProperty =
            DependencyProperty.Register("ParameterEditor", typeof(UIElement), typeof(TemplateParameterControl), new PropertyMetadata(null));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(TemplateParameterControl), new PropertyMetadata(null));

        public static readonly DependencyProperty IsUsedProperty =
            DependencyProperty.Register("IsUsed", typeof(bool), typeof(TemplateParameterControl), new PropertyMetadata(false));

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(TemplateParameterControl), new PropertyMetadata(null));

        public static readonly DependencyProperty ParameterNameProperty =
            DependencyProperty.Register("ParameterName", typeof(string), typeof(TemplateParameterControl), new PropertyMetadata(null));

        public static readonly DependencyProperty IsAlwaysEnabledProperty =
            DependencyProperty.Register("IsAlwaysEnabled", typeof(bool), typeof(TemplateParameterControl), new PropertyMetadata(false));

        static TemplateParameterControl()
        {
            // Makes WPF look up the theme style keyed by this type instead of the base Control
            // style; without a matching style the control has no template to render.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TemplateParameterControl), new FrameworkPropertyMetadata(typeof(TemplateParameterControl)));
        }

        public bool IsAlwaysEnabled
        {
            get { return (bool)GetValue(IsAlwaysEnabledProperty); }
            set { SetValue(IsAlwaysEnabledProperty, value); }
        }

        public string SubNote
        {
            get { return (string)GetValue(SubNoteProperty); }
            set { SetValue(SubNoteProperty, value); }
        }

        public UIElement ParameterEditor
        {
            get { return (UIElement)GetValue(ParameterEditorProperty); }
            set { SetValue(ParameterEditorProperty, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public bool IsUsed
        {
            get { return (bool)GetValue(IsUsedProperty); }
            set { SetValue(IsUsedProperty, value); }
        }

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public string ParameterName
        {
            get { return (string)GetValue(ParameterNameProperty); }
            set { SetValue(ParameterNameProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The part is optional: if the template has no CheckBox by this name, no focus
            // handling is installed.
            var overlayCheckBox = GetTemplateChild("PART_OverlayChechbox") as CheckBox;
            if (overlayCheckBox != null)
            {
                overlayCheckBox.IsVisibleChanged += (sender, args) =>
                {
                    // NewValue holds the new visibility as a boxed bool; focus moves only when the
                    // check box becomes hidden, not when it appears.
                    if (!(bool)args.NewValue)
                    {
                        var editor = ParameterEditor;
                        if (editor != null)
                        {
                            // Focus and Keyboard.Focus target the editor itself, then MoveFocus
                            // with First requests the first element in tab order, for editors that
                            // cannot take focus themselves.
                            editor.Focus();
                            Keyboard.Focus(editor);
                            editor.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                        }
                    }
                };
            }
        }
    }
}
