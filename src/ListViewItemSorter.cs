using System;
using System.Collections;
using System.Windows.Forms;

namespace BelteTia
{
    /// <summary>
    /// Compares two list view items by the text of their subitem in one column, in either order.
    /// </summary>
    public class ListViewItemSorter : IComparer
    {
        private int _ColumnIndex;
        public int ColumnIndex
        {
            get { return _ColumnIndex; }
            set { _ColumnIndex = value; }
        }

        private bool _Descending;
        public bool Descending
        {
            get { return _Descending; }
            set { _Descending = value; }
        }

        public int Compare(object x, object y)
        {
            int result = string.Compare(((ListViewItem)x).SubItems[ColumnIndex].Text, ((ListViewItem)y).SubItems[ColumnIndex].Text, StringComparison.CurrentCulture);
            return Descending ? -result : result;
        }
    }
}
