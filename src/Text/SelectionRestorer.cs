/*
 * Records a RichTextBox's selection start and length when constructed and selects that same range
 * again on Dispose, so a using block can move the selection freely and have it put back.
 */
using System;
using System.Windows.Forms;

namespace BelteTia.Text
{
    /// <summary>
    /// Saves the selection of a RichTextBox and selects it again when disposed.
    /// </summary>
    public sealed class SelectionRestorer : IDisposable
    {
        private RichTextBox _rtb;
        private int _selectionStart;
        private int _selectionLength;

        public SelectionRestorer(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            this._rtb = rtb;
            this._selectionStart = rtb.SelectionStart;
            this._selectionLength = rtb.SelectionLength;
        }

        public void Dispose()
        {
            // The range is restored by offsets, not by text, so edits made in between shift what
            // gets reselected.
            this._rtb.Select(this._selectionStart, this._selectionLength);
        }
    }
}
