namespace CustomControls
{
    /// <summary>
    /// Interaction logic for News.xaml
    /// </summary>
    public partial class News 
    {
        public News()
        {
            // Plain host for the layout defined in News.xaml.
            InitializeComponent();
        }
    }
}
