/*
 * Sets up a details-view ListView with single selection and clickable headers, where a header
 * click drives sorting through a ListViewItemSorter. A click on a new column sets that column
 * ascending, a repeated click flips the direction, and Sort() then reorders the items. The sorter
 * is reached through a typed property that hides any other kind of comparer.
 */
using System.Windows.Forms;

namespace BelteTia
{
    public class MyListView : ListView
    {
        public MyListView()
        {
            View = View.Details;
            MultiSelect = false;
            HeaderStyle = ColumnHeaderStyle.Clickable;
            DoubleBuffered = true;
            BorderStyle = BorderStyle.FixedSingle;
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            if (e == null)
            {
                throw new System.ArgumentNullException("e");
            }

            // Sorting happens only when the sorter is a BelteTia ListViewItemSorter; any other
            // comparer leaves the click to the base handler alone.
            if (CustomListViewItemSorter != null)
            {
                // For example, when the list is sorted on column 2 ascending, a second click on
                // column 2 switches it to descending, and a click on column 0 then sorts column 0
                // ascending.
                if (e.Column != CustomListViewItemSorter.ColumnIndex)
                {
                    CustomListViewItemSorter.ColumnIndex = e.Column;
                    CustomListViewItemSorter.Descending = false;
                }
                else
                {
                    CustomListViewItemSorter.Descending = !CustomListViewItemSorter.Descending;
                }

                Sort();
            }

            base.OnColumnClick(e);
        }

        public ListViewItemSorter CustomListViewItemSorter
        {
            get
            {
                // Returns null when no sorter is set or when it is a different comparer.
                if (ListViewItemSorter != null && ListViewItemSorter is BelteTia.ListViewItemSorter)
                {
                    return (ListViewItemSorter)ListViewItemSorter;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Assigning null removes the sorter, which ends sorting on header clicks.
                ListViewItemSorter = value;
            }
        }
    }
}
