/*
 * Holds text and filter pairs for a file dialog and joins them into one pipe-separated filter
 * string. FileDialogFilterItems only appends, so items keep their insertion order, and
 * FileDialogHelper reads them through the read-only Items view.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Animation;

namespace Launcher.ViewModels
{
    public class FileDialogFilterItem
    {
        public FileDialogFilterItem()
        {
        }

        public FileDialogFilterItem(string text, string filter)
        {
            Text = text;
            Filter = filter;
        }

        public string Text { get; set; }

        public string Filter { get; set; }
    }

    public class FileDialogFilterItems : IEnumerable<FileDialogFilterItem>
    {
        private readonly List<FileDialogFilterItem> _items = new List<FileDialogFilterItem>();

        public IReadOnlyList<FileDialogFilterItem> Items
        {
            get { return _items.AsReadOnly(); }
        }

        public IEnumerator<FileDialogFilterItem> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        public void Add(string text, string filter)
        {
            _items.Add(new FileDialogFilterItem(text, filter));
        }

        public void Add(FileDialogFilterItem item)
        {
            _items.Add(item);
        }

    }

    public static class FileDialogHelper
    {
        public static string Build(FileDialogFilterItems source)
        {
            // Each item becomes Text|Filter, and the items are joined by further pipes, so
            // ("Images", "*.png") and ("All", "*.*") give "Images|*.png|All|*.*"; an empty
            // collection gives an empty string.
            return string.Join("|", source.Items.Select(t => t.Text + "|" + t.Filter));
        }
    }
}
