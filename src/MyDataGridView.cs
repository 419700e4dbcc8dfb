/*
 * Sets up a DataGridView with double-buffered drawing, columns sized to fit all cells, striped
 * rows, flat headers and no row resizing. A right click on a cell of a row that is not selected
 * first makes that row the only selection and moves the current cell into it. The base handler
 * then runs for every click.
 */
using System.Windows.Forms;

namespace BelteTia
{
    public class MyDataGridView : DataGridView
    {
        public MyDataGridView()
        {
            DoubleBuffered = true;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.WhiteSmoke;
            // Tab moves focus out of the grid instead of from cell to cell.
            StandardTab = true;
            AllowUserToResizeRows = false;

            BackgroundColor = System.Drawing.SystemColors.Control;
            // Turned off so the header border and alignment set below are used instead of the
            // system theme.
            EnableHeadersVisualStyles = false;
            ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ShowCellToolTips = false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e == null)
            {
                throw new System.ArgumentNullException("e");
            }

            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                DataGridView.HitTestInfo hit = HitTest(e.X, e.Y);

                if (hit.Type == DataGridViewHitTestType.Cell)
                {
                    // A row that is already selected is left alone, so an existing multi-row
                    // selection survives the right click.
                    if (!Rows[hit.RowIndex].Selected)
                    {
                        ClearSelection();

                        DataGridViewRow row = Rows[hit.RowIndex];
                        row.Selected = true;

                        // Uses the first visible cell because a hidden cell cannot become the
                        // current cell; if none is visible, the current cell stays where it was.
                        for (int i = 0; i < row.Cells.Count; i++)
                        {
                            if (row.Cells[i].Visible)
                            {
                                CurrentCell = row.Cells[i];
                                break;
                            }
                        }
                    }
                }
            }

            base.OnMouseDown(e);
        }
    }
}
