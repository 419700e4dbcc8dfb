/*
 * Returns lines of a RichTextBox as strings with their line breaks put back, either for a given
 * range of line numbers or for the lines touched by the current selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BelteTia
{
    [global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    public static partial class RichTextBoxExtensions
    {
        public static IEnumerable<string> GetLinesInfoByRange(RichTextBox rtb, int start, int end)
        {
            // Because this is an iterator, the null check and every read of rtb run only when
            // enumeration starts, not when the method is called.
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            string[] lines = rtb.Lines;
            for (int i = start; i <= end; i++)
            {
                // Every line except the box's last gets a "\n", and reaching the last line ends
                // the loop early, so with 3 lines, start 1 and end 5 the result is lines[1] + "\n"
                // and then lines[2].
                if (i < (lines.Length - 1))
                {
                    yield return lines[i] + "\n";
                }
                else
                {
                    yield return lines[i];
                    yield break;
                }
            }
        }

        public static IEnumerable<string> GetSelectedLinesInfo(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            string[] lines = rtb.Lines;
            int selectionStart = rtb.GetLineFromCharIndex(rtb.SelectionStart);
            int selectionEnd = rtb.GetLineFromCharIndex(rtb.SelectionStart + rtb.SelectionLength);
            // An empty or single-line selection, or one whose end position is past the last
            // character of its end line, is widened to include the next line, if there is one.
            if ((selectionEnd == selectionStart) || ((rtb.SelectionStart + rtb.SelectionLength) > GetLastCharIndexFromLine(rtb, selectionEnd)))
            {
                selectionEnd = Math.Min(selectionStart + 1, lines.Length - 1);
            }

            // Unlike GetLinesInfoByRange, this method also adds a "\n" to the last line it yields.
            for (int i = selectionStart; i <= selectionEnd; i++)
            {
                yield return lines[i] + "\n";
            }
        }
    }
}
