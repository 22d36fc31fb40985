/*
 * Code-behind for a loading indicator whose animation runs only while the control is visible: each
 * visibility change either starts or stops the storyboard kept in the control's resources.
 */
using System.Windows;

namespace Launcher.Controls
{
    /// <summary>
    /// Interaction logic for NewsLoadingBox.xaml
    /// </summary>
    public partial class NewsLoadingBox
    {
        public NewsLoadingBox()
        {
            InitializeComponent();
            IsVisibleChanged += OnIsVisibleChanged;
        }

        /// <summary>
        /// Looked up by key on every access, so the storyboard must be declared in this control's
        /// resources under exactly this name.
        /// </summary>
        private System.Windows.Media.Animation.Storyboard LoadingAnimationStoryboard { get { return (System.Windows.Media.Animation.Storyboard)Resources["LoadingAnimationStoryboard"]; } }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                LoadingAnimationStoryboard.Begin();
            }
            else
            {
                LoadingAnimationStoryboard.Stop();
            }
        }
    }
}
