/*
 * Builds a demo window whose two-by-two table holds four controls. The top left is a grid bound to
 * a SortableBindingCollection of cities. The top right is a list view sorted by header clicks
 * through a ListViewItemSorter. The bottom row has a RichTextBox with one word highlighted and a
 * button that copies the caret's line through RichTextBoxExtensions. All wiring happens in Main
 * before Application.Run, which blocks until the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BelteTia.Example
{
    public class City
    {
        public string Name { get; set; }
        public int Population { get; set; }
    }

    internal static class Program
    {
        /// <summary>
        /// Windows Forms and the clipboard used by the copy button need the main thread to be a
        /// single-threaded apartment.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();

            var form = new Form { Text = "BelteTia example", Size = new Size(640, 480) };
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2 };
            // Two 50 percent columns and two 50 percent rows split the form into four equal cells,
            // and each control is docked to fill its own cell.
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            form.Controls.Add(layout);

            // A header click on the grid sorts the bound list through SortableBindingCollection.
            var grid = new MyDataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
            grid.DataSource = new SortableBindingCollection<City>
            {
                new City { Name = "Oslo", Population = 709000 },
                new City { Name = "Bern", Population = 134000 },
                new City { Name = "Rome", Population = 2750000 }
            };
            layout.Controls.Add(grid, 0, 0);

            // A header click on the list view sorts by that column, a second click reverses.
            var list = new MyListView { Dock = DockStyle.Fill };
            list.Columns.Add("Fruit", 120);
            list.Columns.Add("Colour", 120);
            list.Items.Add(new ListViewItem(new[] { "pear", "green" }));
            list.Items.Add(new ListViewItem(new[] { "apple", "red" }));
            list.Items.Add(new ListViewItem(new[] { "banana", "yellow" }));
            list.CustomListViewItemSorter = new ListViewItemSorter();
            layout.Controls.Add(list, 1, 0);

            var rtb = new RichTextBox { Dock = DockStyle.Fill, Text = "alpha\nbeta\ngamma\nbeta again" };
            RichTextBoxExtensions.Highlight(rtb, Color.Yellow, "beta");
            layout.Controls.Add(rtb, 0, 1);

            var copy = new Button { Text = "Copy current line", AutoSize = true };
            // The lambda captures rtb, so each click copies the line that holds the caret at the
            // moment of the click.
            copy.Click += (sender, e) => RichTextBoxExtensions.CopyCurrentLine(rtb);
            layout.Controls.Add(copy, 1, 1);

            Application.Run(form);
        }
    }
}
