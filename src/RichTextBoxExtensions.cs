/*
 * Static helpers for a RichTextBox convert between character indices and line numbers, select,
 * copy and cut whole lines, find where characters appear on screen, and apply colors, fonts or
 * styles to ranges or regex matches. The line arithmetic never asks the control for positions.
 * Instead, GetLineFromCharIndexModified and GetFirstCharIndexFromLineModified work them out from
 * the Lines array, counting one character per line break, and most other helpers are built on
 * those two. Many methods work by changing the control's selection and leave it changed, so a
 * caller that needs the old selection must save it first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using BelteTia.Text;

namespace BelteTia
{
    public static partial class RichTextBoxExtensions
    {
        /// <summary>
        /// Lazily yields text fragments in this order: lines sl through el, each followed by "\n";
        /// then line el+1 with no break, or an empty string when el is the last line; then lines
        /// sl-1 through el-1, each followed by "\n"; and finally line el when a line follows it.
        /// Since it is an iterator, an index error only appears while enumerating, and sl must be
        /// at least 1 or reading lines[sl-1] throws.
        /// </summary>
        private static IEnumerable<string> GetMoveUpText(string[] lines, int sl, int el)
        {
            for (int i = sl; i < (el + 1); i++)
            {
                yield return lines[i] + "\n";
            }

            // When el is the last line there is no following line, so an empty string takes its
            // place here and the closing fragment after the second loop is skipped.
            if ((el + 1) < lines.Length)
            {
                yield return lines[el + 1];
            }
            else
            {
                yield return string.Empty;
            }

            for (int i = sl - 1; i < el; i++)
            {
                yield return lines[i] + "\n";
            }

            if ((el + 1) < lines.Length)
            {
                yield return lines[el];
            }
        }

        /// <summary>
        /// Lazily yields the line above the block (when sl &gt; 0) with no trailing break, then
        /// lines sl through el-1 with breaks, then line el, then every later line with a break.
        /// Example: lines [a,b,c,d], sl=1, el=2 gives "a", "b\n", "c\n", "d\n".
        /// </summary>
        private static IEnumerable<string> GetMoveDownText(string[] lines, int sl, int el)
        {
            if ((sl - 1) >= 0)
            {
                yield return lines[sl - 1];
            }

            for (int i = sl; i < el; i++)
            {
                yield return lines[i] + "\n";
            }

            // Clamps el so that an end line past the last line still reads the final line instead
            // of throwing.
            if (el >= lines.Length)
            {
                el = lines.Length - 1;
            }

            // With no line above the block (sl = 0), line el is the first fragment with content,
            // so it gets no added break.
            if ((sl - 1) >= 0)
            {
                yield return lines[el] + "\n";
            }
            else
            {
                yield return lines[el];
            }

            if ((el + 1) < lines.Length)
            {
                for (int i = el + 1; i < lines.Length; i++)
                {
                    yield return lines[i] + "\n";
                }
            }
        }

        /// <summary>
        /// Gets the line index of the start of the selection.
        /// </summary>
        public static int GetSelectionStartLine(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            // Uses the index-based computation rather than the control's own line lookup, so the
            // result agrees with the other helpers here.
            return GetLineFromCharIndexModified(rtb, rtb.SelectionStart);
        }

        /// <summary>
        /// Gets the zero-based index of the line containing the end of the selection.
        /// </summary>
        public static int GetSelectionEndLine(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            // The end index is one past the last selected character. A selection that ends right
            // after a line break therefore reports the following line.
            return GetLineFromCharIndexModified(rtb, rtb.SelectionStart + rtb.SelectionLength);
        }

        public static void Highlight(RichTextBox rtb, int index, int length, System.Drawing.Color backColor)
        {
            Highlight(rtb, index, length, backColor, System.Drawing.Color.Empty);
        }

        public static void Highlight(RichTextBox rtb, int index, int length, System.Drawing.Color backColor, System.Drawing.Color foreColor)
        {
            Highlight(rtb, index, length, backColor, foreColor, null);
        }

        /// <summary>
        /// Color.Empty for either color and a null font mean "leave that attribute unchanged". The
        /// range is selected to apply formatting and stays selected afterwards.
        /// </summary>
        public static void Highlight(RichTextBox rtb, int index, int length, System.Drawing.Color backColor, System.Drawing.Color foreColor, System.Drawing.Font font)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            // A zero or negative length does nothing; this also skips empty regex matches passed
            // in by the pattern overloads.
            if (length > 0)
            {
                rtb.Select(index, length);
                if (backColor != System.Drawing.Color.Empty)
                {
                    rtb.SelectionBackColor = backColor;
                }

                if (foreColor != System.Drawing.Color.Empty)
                {
                    rtb.SelectionColor = foreColor;
                }

                if (font != null)
                {
                    rtb.SelectionFont = font;
                }
            }
        }

        public static void Highlight(RichTextBox rtb, System.Drawing.Color backColor, string pattern)
        {
            Highlight(rtb, backColor, pattern, System.Text.RegularExpressions.RegexOptions.None);
        }

        public static void Highlight(RichTextBox rtb, System.Drawing.Color backColor, string pattern, System.Text.RegularExpressions.RegexOptions options)
        {
            Highlight(rtb, backColor, System.Drawing.Color.Empty, pattern, options);
        }

        public static void Highlight(RichTextBox rtb, System.Drawing.Color backColor, System.Drawing.Color foreColor, string pattern)
        {
            Highlight(rtb, backColor, foreColor, pattern, System.Text.RegularExpressions.RegexOptions.None);
        }

        public static void Highlight(RichTextBox rtb, System.Drawing.Color backColor, System.Drawing.Color foreColor, string pattern, System.Text.RegularExpressions.RegexOptions options)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            if (pattern == null)
            {
                throw new ArgumentNullException("pattern");
            }

            // Matches are taken from the control's Text. Formatting does not change that text, so
            // the match indices stay valid while each one is highlighted.
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(rtb.Text, pattern, options);

            while (m.Success)
            {
                Highlight(rtb, m.Index, m.Length, backColor, foreColor);
                m = m.NextMatch();
            }
        }

        /// <summary>
        /// Highlight all matching texts with specified background color.
        /// </summary>
        /// <param name="rtb">RichTextBox.</param>
        /// <param name="backColor">Highlight background color.</param>
        /// <param name="regex">Regex object with pattern and options.</param>
        public static void Highlight(RichTextBox rtb, System.Drawing.Color backColor, System.Text.RegularExpressions.Regex regex)
        {
            Highlight(rtb, backColor, System.Drawing.Color.Empty, regex);
        }

        /// <summary>
        /// Highlight all matching texts with specified background color and text color.
        /// </summary>
        /// <param name="rtb">RichTextBox.</param>
        /// <param name="regex">Regex object with pattern and options.</param>
        /// <param name="backColor">Highlight background color.</param>
        /// <param name="foreColor">Highlight text color.</param>
        public static void Highlight(RichTextBox rtb, System.Drawing.Color backColor, System.Drawing.Color foreColor, System.Text.RegularExpressions.Regex regex)
        {
            if (regex == null)
            {
                throw new ArgumentNullException("regex");
            }

            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            // Same loop as the pattern overload, but it uses the caller's Regex object with its
            // own options.
            System.Text.RegularExpressions.Match match = regex.Match(rtb.Text);
            while (match.Success)
            {
                Highlight(rtb, match.Index, match.Length, backColor, foreColor);
                match = match.NextMatch();
            }
        }

        public static void ResetZoom(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            // EM_SETZOOM takes a numerator and a denominator; passing 1 and 1 sets a 1/1 ratio.
            NativeMethods.SendMessage(rtb.Handle, NativeMethods.EM_SETZOOM, new IntPtr(1), new IntPtr(1));
        }

        public static bool IsLineSelected(RichTextBox rtb, int lineIndex)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            // The line's start is computed from Lines, so lineIndex must be a valid line or the
            // Lines lookup below throws.
            int index = GetFirstCharIndexFromLineModified(rtb, lineIndex);

            // The line counts as selected only when the selection starts at or before the line's
            // first character and ends at or after its last. Example: an empty line with the caret
            // at its start has start == end == index, so it returns true.
            if (rtb.SelectionStart > index || (rtb.SelectionStart + rtb.SelectionLength) < (index + rtb.Lines[lineIndex].Length))
            {
                return false;
            }

            return true;
        }

        public static int GetCharIndexFromMousePosition(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            // Control.MousePosition is in screen coordinates, so it is converted to client
            // coordinates before the character lookup.
            return rtb.GetCharIndexFromPosition(rtb.PointToClient(Control.MousePosition));
        }

        /// <summary>
        /// Clears formatting of the RichTextBox text (forecolor, backcolor, font).
        /// </summary>
        public static void ClearFormat(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            // Everything is left selected when this returns.
            rtb.SelectAll();

            rtb.SelectionBackColor = rtb.BackColor;
            rtb.SelectionColor = rtb.ForeColor;
            rtb.SelectionFont = rtb.Font;
        }

        /// <summary>
        /// Copies the current line including its line break to clipboard, keeping the original selection.
        /// </summary>
        public static void CopyCurrentLine(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            if (rtb.TextLength > 0)
            {
                // Selecting the line and copying both happen inside the SelectionRestorer scope,
                // which is disposed after the copy.
                using (new SelectionRestorer(rtb))
                {
                    // true includes the line break, unless the current line is the last one.
                    SelectCurrentLine(rtb, true);
                    rtb.Copy();
                }
            }
        }

        /// <summary>
        /// Copies all the text in RichTextBox to clipboard, placing the scrollbars at the original position.
        /// </summary>
        public static void CopyAll(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            // The select-all and copy run inside the ScrollBlocker scope.
            using (new ScrollBlocker(rtb, true))
            {
                rtb.SelectAll();
                rtb.Copy();
            }
        }

        /// <summary>
        /// Cuts the current line including its line break to clipboard.
        /// </summary>
        public static void CutCurrentLine(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            // Unlike CopyCurrentLine there is no restorer, because the cut removes the selected
            // line. An empty box is left alone.
            if (rtb.TextLength > 0)
            {
                SelectCurrentLine(rtb, true);
                rtb.Cut();
            }
        }

        public static bool IsMultilineSelection(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            // A selection that ends just after a line break counts as multiline, even if it covers
            // the text of only one line.
            return rtb.SelectedText.Contains("\n");
        }

        // Gets the line number from the specified character position within the text of a multiline text box.
        public static int GetLineFromCharIndexModified(RichTextBox rtb, int index)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            string[] lines = rtb.Lines;
            int count = rtb.TextLength;

            // Empty text, an index at or before 0, and an index at or past the end are handled up
            // front. Out-of-range indices are clamped to the first or last line instead of
            // failing.
            if (lines.Length == 0)
            {
                return 0;
            }

            if (index <= 0)
            {
                return 0;
            }

            if (index >= count)
            {
                return lines.Length - 1;
            }

            // Scans from whichever end is nearer to the index, which halves the average walk over
            // long texts.
            if (((double)index / count) < 0.5)
            {
                int k = 0;

                for (int i = 0; i < lines.Length; i++)
                {
                    k += lines[i].Length;
                    if (k >= index)
                    {
                        return i;
                    }

                    k += 1;
                }
            }
            else
            {
                int k = count;

                for (int i = lines.Length - 1; i >= 0; i -= 1)
                {
                    k -= lines[i].Length;
                    if (index >= k)
                    {
                        return i;
                    }

                    k -= 1;
                }
            }

            // Only reached if neither scan matches, which the clamps above should prevent.
            return 0;
        }

        // Computes the index of the first character of the specified line.
        public static int GetFirstCharIndexFromLineModified(RichTextBox rtb, int lineNumber)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            return (rtb.Lines.Take(lineNumber).Sum(f => f.Length) + lineNumber);
        }

        /// <summary>
        /// Gets the index of the first character of the current line.
        /// </summary>
        public static int GetFirstCharIndexOfCurrentLineModified(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            return GetFirstCharIndexFromLineModified(rtb, GetLineFromCharIndexModified(rtb, rtb.SelectionStart));
        }

        /// <summary>
        /// Deselects existing text in a RichTextBox. The insertion point is moved to the start of the line.
        /// </summary>
        public static void SelectLineStart(RichTextBox rtb, int lineNumber)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            // Collapses the selection to a caret at the computed start, which has to be a valid
            // position in the text.
            rtb.Select(GetFirstCharIndexFromLineModified(rtb, lineNumber), 0);
        }

        /// <summary>
        /// Deselects existing text in a RichTextBox. The insertion point is moved to the end of the line.
        /// </summary>
        public static void SelectLineEnd(RichTextBox rtb, int lineNumber)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            rtb.Select(GetLastCharIndexFromLine(rtb, lineNumber), 0);
        }

        public static void SelectLine(RichTextBox rtb, int lineNumber)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            SelectLine(rtb, lineNumber, false);
        }

        public static void SelectLine(RichTextBox rtb, int lineNumber, bool includeNewLine)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            // A single line is selected as a one-line range.
            SelectLines(rtb, lineNumber, lineNumber, includeNewLine);
        }

        public static void SelectLines(RichTextBox rtb, int startLine, int endLine)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            SelectLines(rtb, startLine, endLine, false);
        }

        public static void SelectLines(RichTextBox rtb, int startLine, int endLine, bool includeNewLine)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            // Nothing is selected when the box has no lines.
            if (rtb.Lines.Any())
            {
                int start = GetFirstCharIndexFromLineModified(rtb, startLine);

                // The break is included only when endLine has a following line. The selection then
                // runs up to the first character of the next line, which takes in the break. The
                // last line has no break, so it falls through to selecting up to the end of its
                // text.
                if ((includeNewLine
                    && rtb.Lines.Length > 1
                    && endLine < (rtb.Lines.Length - 1)))
                {
                    rtb.Select(start, (GetFirstCharIndexFromLineModified(rtb, endLine + 1) - start));
                }
                else
                {
                    // Example: lines [ab,cd] with startLine = endLine = 0 selects (0, 2), the text
                    // "ab" without its break.
                    rtb.Select(start, (GetLastCharIndexFromLine(rtb, endLine) - start));
                }
            }
        }

        /// <summary>
        /// Widens the current selection to cover its lines completely and returns the number of
        /// lines covered minus one, or 0 for an empty box.
        /// </summary>
        public static int SelectFullLines(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            if (rtb.Lines.Any())
            {
                int index = rtb.SelectionStart + rtb.SelectionLength;

                int lineStart = GetLineFromCharIndexModified(rtb, rtb.SelectionStart);
                int startIndex = GetFirstCharIndexFromLineModified(rtb, lineStart);

                int lineEnd = GetLineFromCharIndexModified(rtb, index);

                if ((GetFirstCharIndexFromLineModified(rtb, lineEnd) == index)
                    && lineEnd > lineStart)
                {
                    lineEnd -= 1;
                }

                rtb.Select(startIndex, GetLastCharIndexFromLine(rtb, lineEnd) - startIndex);

                return lineEnd - lineStart;
            }
            return 0;
        }

        /// <summary>
        /// Gets index of the first character of a line containing character at the specified index.
        /// </summary>
        public static int GetLineStartIndex(RichTextBox rtb, int charIndex)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            return GetFirstCharIndexFromLineModified(rtb, GetLineFromCharIndexModified(rtb, charIndex));
        }

        /// <summary>
        /// Gets index of the last character of the specified line.
        /// </summary>
        public static int GetLastCharIndexFromLine(RichTextBox rtb, int lineNumber)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            // Returns the index just past the line's last character, which is where its break
            // sits, not the last character itself. An out-of-range line number throws from the
            // Lines lookup.
            return (GetFirstCharIndexFromLineModified(rtb, lineNumber) + rtb.Lines[lineNumber].Length);
        }

        public static int GetStartLine(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            return GetLineFromCharIndexModified(rtb, rtb.SelectionStart);
        }

        public static int GetEndLine(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            return GetLineFromCharIndexModified(rtb, GetSelectionEnd(rtb));
        }

        public static int GetSelectionEnd(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            // One past the last selected character; it equals SelectionStart when nothing is
            // selected.
            return (rtb.SelectionStart + rtb.SelectionLength);
        }

        /// <summary>
        /// Returns the coordinates of the start of the selection in a RichTextBox control.
        /// </summary>
        public static System.Drawing.Point GetSelectionStartLocation(RichTextBox rtb)
        {
            return GetSelectionStartLocation(rtb, 0);
        }

        /// <summary>
        /// Returns the coordinates of the start of the selection in a RichTextBox control.
        /// </summary>
        public static System.Drawing.Point GetSelectionStartLocation(RichTextBox rtb, int verticalOffset)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            return GetIndexLocation(rtb, rtb.SelectionStart, verticalOffset);
        }

        /// <summary>
        /// Returns the coordinates of the end of the selection in a RichTextBox control.
        /// </summary>
        public static System.Drawing.Point GetSelectionEndLocation(RichTextBox rtb)
        {
            return GetSelectionEndLocation(rtb, 0);
        }

        /// <summary>
        /// Returns the coordinates of the end of the selection in a RichTextBox control.
        /// </summary>
        public static System.Drawing.Point GetSelectionEndLocation(RichTextBox rtb, int verticalOffset)
        {
            return GetIndexLocation(rtb, GetSelectionEnd(rtb), verticalOffset);
        }

        /// <summary>
        /// Returns the coordinates to the character at the specified position in RichTextBox. 
        /// </summary>
        public static System.Drawing.Point GetIndexLocation(RichTextBox rtb, int charIndex, int verticalOffset)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            int index = charIndex;

            // When a non-empty selection ends right at the start of a line, the position steps
            // back one character so the point refers to the end of the selected text on the line
            // above, not the empty start of the next line.
            if ((GetLineStartIndex(rtb, index) == index) && rtb.SelectionLength > 0 && index == GetSelectionEnd(rtb))
            {
                index--;
            }

            System.Drawing.Point point = rtb.GetPositionFromCharIndex(index);
            // Moves the point down by one font line scaled by the zoom, plus the caller's offset,
            // so it sits below the character. Example: font height 15 at zoom 1.5 gives 22.5,
            // which Math.Round turns into 22 (round half to even).
            point.Offset(0, (int)Math.Round(rtb.Font.Height * rtb.ZoomFactor) + verticalOffset);
            return point;
        }

        /// <summary>
        /// Indicates whether caret display inside a RichTextBox control is visible at the current caret position.
        /// </summary>
        public static bool IsCaretVisible(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            int index = rtb.SelectionStart + rtb.SelectionLength;

            // Same step back as GetIndexLocation: a selection ending at a line start is judged by
            // its last selected character.
            if (rtb.SelectionLength > 0 && SelectionEndsAtBeginningOfLine(rtb))
            {
                index--;
            }

            return IsCharVisible(rtb, index);
        }

        /// <summary>
        /// Indicates whether the character at the specified position is visible.
        /// </summary>
        public static bool IsCharVisible(RichTextBox rtb, int index)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            System.Drawing.Point p;
            // The client area and the character point are both converted to screen coordinates so
            // they can be compared.
            System.Drawing.Rectangle clientRectangleS = rtb.RectangleToScreen(rtb.ClientRectangle);

            p = rtb.PointToScreen(rtb.GetPositionFromCharIndex(index));
            // The character counts as visible only if both its top-left point and the point one
            // scaled line height below it are inside the client area. A partly cut-off bottom line
            // is therefore reported as not visible.
            if (clientRectangleS.Contains(p))
            {
                p.Offset(0, (int)Math.Round(rtb.Font.Height * rtb.ZoomFactor));
                return clientRectangleS.Contains(p);
            }
            else
            {
                return false;
            }
        }

        public static void EnsureCaretVisible(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            if (!IsCaretVisible(rtb))
            {
                // Scrolls only when the check fails, so a caret already in view does not move the
                // view.
                rtb.ScrollToCaret();
            }
        }

        /// <summary>
        /// Selects the current line.
        /// </summary>
        public static void SelectCurrentLine(RichTextBox rtb)
        {
            // The default includes the line break.
            SelectCurrentLine(rtb, true);
        }

        public static void SelectCurrentLine(RichTextBox rtb, bool includeNewLine)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            // An empty box is left alone.
            if (rtb.TextLength > 0)
            {
                SelectLine(rtb, GetCurrentLine(rtb), includeNewLine);
            }
        }

        /// <summary>
        /// Gets the text of the current line.
        /// </summary>
        public static string GetCurrentLineText(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            if (rtb.TextLength > 0)
            {
                // Uses the line holding the selection start; a selection spanning several lines
                // still returns only that first line.
                int line = GetLineFromCharIndexModified(rtb, rtb.SelectionStart);
                return rtb.Lines[line];
            }

            return string.Empty;
        }

        public static int GetCurrentLine(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            return GetLineFromCharIndexModified(rtb, rtb.SelectionStart);
        }

        /// <summary>
        /// Searches for the given text and selects the matching group of characters.
        /// </summary>
        public static int FindAndSelect(RichTextBox rtb, string value, RichTextBoxFinds options)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // Find returns -1 when the text is not found, and in that case this method does not
            // select anything itself.
            int index = rtb.Find(value, options);
            if (index >= 0)
            {
                rtb.Select(index, value.Length);
            }

            return index;
        }

        public static bool SelectionEndsAtBeginningOfLine(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            int index = rtb.SelectionStart + rtb.SelectionLength;
            // Also true for an empty selection with the caret at a line start, including index 0.
            return (index == GetLineStartIndex(rtb, index));
        }

        public static bool SelectionStartsAtBeginningOfLine(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            // Also true at index 0 and for any caret placed right after a line break.
            return (rtb.SelectionStart == GetLineStartIndex(rtb, rtb.SelectionStart));
        }

        /// <summary>
        /// Sets the font style attribute (bold, italic, strikeout, underline) 
        /// of the specified text range in a RichTextBox control.
        /// </summary>
        public static void Highlight(RichTextBox rtb, int index, int length, System.Drawing.FontStyle style)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            if (length > 0)
            {
                // The range stays selected afterwards.
                rtb.Select(index, length);
                // Adds the style to the existing style of the selection without removing any.
                // SelectionFont is null when the range mixes fonts, and then Regular is the base.
                // The family and size always come from the control's Font, not from the
                // selection's.
                rtb.SelectionFont = new Font(rtb.Font, (rtb.SelectionFont != null ? rtb.SelectionFont.Style : System.Drawing.FontStyle.Regular) | style);
            }
        }
    }
}
