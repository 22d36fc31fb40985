/*
 * Code-behind for the loading indicator shown while a single news post loads. Its storyboard runs
 * only while the control is visible and is stopped again whenever it is hidden.
 */
using System.Windows;

namespace Launcher.Controls
{
    /// <summary>
    /// Interaction logic for NewsPostLoadingBox.xaml
    /// </summary>
    public partial class NewsPostLoadingBox
    {
        public NewsPostLoadingBox()
        {
            InitializeComponent();
            IsVisibleChanged += OnIsVisibleChanged;
        }

        /// <summary>
        /// Fetched from this control's resources by key on each access, so the XAML must declare a
        /// storyboard under this exact name.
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
