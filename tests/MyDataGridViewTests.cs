/*
 * Tests how MyDataGridView handles a right mouse press. ClickableGrid calls the protected
 * OnMouseDown directly, and FirstEventAfterRightClick captures the grid's state at the first
 * CurrentCellChanged that the press raises. NewGrid builds four rows in full-row selection with
 * column 0 hidden, so the first visible cell of any row is in column 1.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BelteTia.Tests
{
    public class MyDataGridViewTests
    {
        private class ClickableGrid : MyDataGridView
        {
            public void RightClick(int column, int row)
            {
                Rectangle cell = GetCellDisplayRectangle(column, row, false);
                // The press lands two pixels right of and below the cell's top-left corner, so the
                // point lies within that cell's display rectangle.
                OnMouseDown(new MouseEventArgs(MouseButtons.Right, 1, cell.X + 2, cell.Y + 2, 0));
            }

            public void Press(MouseEventArgs e)
            {
                OnMouseDown(e);
            }
        }

        /// <summary>
        /// Mono's own mouse handling runs after the grid's, so what the grid did is read at the first
        /// CurrentCellChanged the click raises: the current cell's position and the selected rows then.
        /// </summary>
        private static string FirstEventAfterRightClick(ClickableGrid grid, int column, int row)
        {
            string seen = null;
            EventHandler record = (sender, e) =>
            {
                // Only the first event is kept, because later CurrentCellChanged events from the
                // same click would otherwise overwrite it. The method returns null if no event
                // fires.
                if (seen == null)
                {
                    seen = grid.CurrentCell.ColumnIndex + "," + grid.CurrentCell.RowIndex + " rows " + string.Join(" ", grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i));
                }
            };
            grid.CurrentCellChanged += record;
            grid.RightClick(column, row);
            return seen;
        }

        private static ClickableGrid NewGrid()
        {
            var grid = new ClickableGrid { AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            grid.Columns.Add("Hidden", "Hidden");
            grid.Columns.Add("Name", "Name");
            grid.Columns.Add("City", "City");
            grid.Columns[0].Visible = false;
            for (int i = 0; i < 4; i++)
            {
                grid.Rows.Add("h" + i, "n" + i, "c" + i);
            }
            return grid;
        }

        [Fact]
        public void RightClickSelectsTheRowAloneAtItsFirstVisibleCell()
        {
            var grid = NewGrid();
            using (Shown.Show(grid))
            {
                grid.Rows[0].Selected = true;
                // Row 0 was selected beforehand, but a right click on cell 2,2 leaves row 2 as the
                // only selected row. It also moves the current cell to column 1, the row's first
                // visible cell, giving "1,2 rows 2".
                Assert.Equal("1,2 rows 2", FirstEventAfterRightClick(grid, 2, 2));
            }
        }

        [Fact]
        public void RightClickInsideASelectionKeepsIt()
        {
            var grid = NewGrid();
            using (Shown.Show(grid))
            {
                grid.CurrentCell = grid.Rows[1].Cells[1];
                grid.Rows[1].Selected = true;
                grid.Rows[2].Selected = true;
                // Row 2 already belongs to the two-row selection, so the click keeps both rows 1
                // and 2 selected.
                Assert.EndsWith("rows 1 2", FirstEventAfterRightClick(grid, 2, 2));
            }
        }

        [Fact]
        public void NullMouseArgsThrow()
        {
            // No form is needed here: a null argument is expected to throw even on a grid that was
            // never shown.
            Assert.Throws<ArgumentNullException>(() => new ClickableGrid().Press(null));
        }
    }
}
