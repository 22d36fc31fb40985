using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Utils;

namespace Launcher.Controls
{
    /// <summary>
    /// A list box whose items can be dragged onto one another to reorder them (ReorderRequested).
    /// A double click asks to move the item past the end (SpecialMove MoveAfter), Ctrl+Home to the
    /// start (MoveBefore).
    /// </summary>
    public class ReorderListBox : ListBox
    {
        private const string DragFormat = "Launcher.Controls.ReorderListBox.Item";

        private ListBoxItem _dragItem;

        private Point _dragStart;

        public event EventHandler<ReorderEventArgs> ReorderRequested;

        public event EventHandler<SpecialMoveEventArgs> SpecialMove;

        /// <summary>
        /// Whether items dragged from another ReorderListBox may be dropped here as well.
        /// </summary>
        public bool AcceptsOtherListsItems { get; set; }

        public ReorderListBox()
        {
            AllowDrop = true;
        }

        /// <summary>
        /// Forgets a drag that has started, so the next mouse move starts none.
        /// </summary>
        public void BreakReorder()
        {
            _dragItem = null;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            _dragItem = ContainerAt(e.OriginalSource as DependencyObject);
            _dragStart = e.GetPosition(this);
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            if (_dragItem == null || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            var delta = e.GetPosition(this) - _dragStart;
            if (Math.Abs(delta.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(delta.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            var item = _dragItem;
            _dragItem = null;
            DragDrop.DoDragDrop(item, new DataObject(DragFormat, item), DragDropEffects.Move);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            e.Effects = IsOwnItem(e) ? DragDropEffects.Move : DragDropEffects.None;
            e.Handled = true;
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            if (!IsOwnItem(e))
            {
                return;
            }

            var item = (ListBoxItem)e.Data.GetData(DragFormat);
            var target = ContainerAt(e.OriginalSource as DependencyObject);
            e.Handled = true;
            if (target == item)
            {
                return;
            }

            ReorderRequested.Raise(this, new ReorderEventArgs(this, item, target));
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var item = ContainerAt(e.OriginalSource as DependencyObject);
            if (item != null)
            {
                SpecialMove.Raise(this, new SpecialMoveEventArgs(this, item, SpecialMoveType.MoveAfter));
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Home && Keyboard.Modifiers == ModifierKeys.Control)
            {
                var item = ContainerAt(e.OriginalSource as DependencyObject);
                if (item != null)
                {
                    SpecialMove.Raise(this, new SpecialMoveEventArgs(this, item, SpecialMoveType.MoveBefore));
                    e.Handled = true;
                }
            }
        }

        private bool IsOwnItem(DragEventArgs e)
        {
            var owner = ItemsControlFromItemContainer(e.Data.GetData(DragFormat) as ListBoxItem);
            return owner == this || (AcceptsOtherListsItems && owner is ReorderListBox);
        }

        private ListBoxItem ContainerAt(DependencyObject element)
        {
            while (element != null && !(element is ListBoxItem))
            {
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            var item = element as ListBoxItem;
            return item != null && ItemsControlFromItemContainer(item) == this ? item : null;
        }
    }
}
