/*
 * Tests MyListView's header-click sorting through ClickableListView, which raises OnColumnClick
 * directly and reads one column's texts in the current item order. The first test sorts by clicks
 * and checks each resulting order. The second checks CustomListViewItemSorter when no sorter is
 * set or when a different comparer is set.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BelteTia.Tests
{
    public class MyListViewTests
    {
        private class ClickableListView : MyListView
        {
            public void ClickColumn(int column)
            {
                OnColumnClick(new ColumnClickEventArgs(column));
            }

            public void Press(ColumnClickEventArgs e)
            {
                OnColumnClick(e);
            }

            public string[] Column(int column)
            {
                // Items are read in their present display order, so the returned array shows the
                // result of the last sort.
                return Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();
            }
        }

        [Fact]
        public void ColumnClickSortsAscendingThenDescendingAndAnotherColumnStartsAscending()
        {
            var list = new ClickableListView();
            list.Columns.Add("Name");
            list.Columns.Add("City");
            list.Items.Add(new ListViewItem(new[] { "bob", "Oslo" }));
            list.Items.Add(new ListViewItem(new[] { "carl", "Bern" }));
            list.Items.Add(new ListViewItem(new[] { "anna", "Rome" }));
            list.CustomListViewItemSorter = new ListViewItemSorter();

            using (Shown.Show(list))
            {
                // Windows raises ColumnClick only for clickable headers; Mono raises it for any.
                Assert.Equal(ColumnHeaderStyle.Clickable, list.HeaderStyle);
                list.ClickColumn(1);
                Assert.Equal(new[] { "Bern", "Oslo", "Rome" }, list.Column(1));
                // On the repeat click, column 1 goes from Bern, Oslo, Rome to Rome, Oslo, Bern.
                // The following click on column 0 comes out ascending, so the descending direction
                // is not carried over to a new column.
                list.ClickColumn(1);
                Assert.Equal(new[] { "Rome", "Oslo", "Bern" }, list.Column(1));
                list.ClickColumn(0);
                Assert.Equal(new[] { "anna", "bob", "carl" }, list.Column(0));
            }
        }

        [Fact]
        public void CustomSorterIsNullWithoutASorterOrWithAForeignComparer()
        {
            var list = new ClickableListView();
            list.Columns.Add("Name");
            list.Items.Add("b");
            list.Items.Add("a");
            Assert.Null(list.CustomListViewItemSorter);

            // StringComparer.Ordinal is an IComparer, so the ListView accepts it as a sorter. It
            // is not a ListViewItemSorter, though, so the custom property still returns null.
            list.ListViewItemSorter = StringComparer.Ordinal;
            Assert.Null(list.CustomListViewItemSorter);
            Assert.Throws<ArgumentNullException>(() => list.Press(null));
        }
    }
}
