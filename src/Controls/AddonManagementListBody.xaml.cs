/*
 * Code-behind for a list body control that passes reorder requests from its inner LoadedListBox on
 * through its own ReorderRequested event, so owners subscribe here instead of to the inner list.
 */
using System.Windows.Controls;
using Utils;

namespace Launcher.Controls
{
    /// <summary>
    /// Interaction logic for AddonManagementListBody.xaml
    /// </summary>
    public partial class AddonManagementListBody : UserControl
    {
        public AddonManagementListBody()
        {
            InitializeComponent();
            LoadedListBox.ReorderRequested += ReorderListBoxOnReorderRequested;
        }

        void ReorderListBoxOnReorderRequested(object sender, ReorderEventArgs e)
        {
            // The sender is passed on unchanged, so handlers receive the inner list box as sender,
            // not this control.
            ReorderRequested.Raise(sender, e); 
        }

        public event System.EventHandler<ReorderEventArgs> ReorderRequested;
    }
}
