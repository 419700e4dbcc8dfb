/*
 * Tests RichTextBoxExtensions and NativeMethods against a shown three-line RichTextBox. The tests
 * cover line and index arithmetic, line selection, search, highlighting, screen positions and
 * scrolling, line text extraction, clipboard commands, and the redraw and zoom messages. xUnit
 * builds a new instance for each test, so every test gets a fresh box and form, and Dispose closes
 * the form afterwards.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace BelteTia.Tests
{
    /// <summary>
    /// "alpha" is line 0 at 0-4 with its break at 5, "beta" line 1 at 6-9 with its break at 10,
    /// "gamma" line 2 at 11-15.
    /// </summary>
    public class RichTextBoxExtensionsTests : IDisposable
    {
        private readonly RichTextBox _rtb = new RichTextBox { Text = "alpha\nbeta\ngamma" };
        private readonly Form _form;

        public RichTextBoxExtensionsTests()
        {
            // Shown.Show returns the form that hosts the box; keeping it lets Dispose release the
            // form, and a shown box has real positions and scrolling to measure.
            _form = Shown.Show(_rtb);
        }

        public void Dispose()
        {
            _form.Dispose();
        }

        [Fact]
        public void LineFromCharIndexInBothHalvesAndAtBothEnds()
        {
            Assert.Equal(0, RichTextBoxExtensions.GetLineFromCharIndexModified(_rtb, -1));
            Assert.Equal(0, RichTextBoxExtensions.GetLineFromCharIndexModified(_rtb, 5));
            Assert.Equal(1, RichTextBoxExtensions.GetLineFromCharIndexModified(_rtb, 6));
            Assert.Equal(1, RichTextBoxExtensions.GetLineFromCharIndexModified(_rtb, 10));
            Assert.Equal(2, RichTextBoxExtensions.GetLineFromCharIndexModified(_rtb, 11));
            Assert.Equal(2, RichTextBoxExtensions.GetLineFromCharIndexModified(_rtb, 99));
            Assert.Equal(0, RichTextBoxExtensions.GetLineFromCharIndexModified(new RichTextBox(), 3));
        }

        [Fact]
        public void LineAndIndexMath()
        {
            Assert.Equal(11, RichTextBoxExtensions.GetFirstCharIndexFromLineModified(_rtb, 2));
            Assert.Equal(10, RichTextBoxExtensions.GetLastCharIndexFromLine(_rtb, 1));
            Assert.Equal(6, RichTextBoxExtensions.GetLineStartIndex(_rtb, 9));

            _rtb.Select(8, 1);
            Assert.Equal(6, RichTextBoxExtensions.GetFirstCharIndexOfCurrentLineModified(_rtb));
            Assert.Equal(1, RichTextBoxExtensions.GetCurrentLine(_rtb));
            // With index 8 selected, the current line text is beta without its break, and the
            // selection end is 8 + 1 = 9.
            Assert.Equal("beta", RichTextBoxExtensions.GetCurrentLineText(_rtb));
            Assert.Equal(9, RichTextBoxExtensions.GetSelectionEnd(_rtb));

            _rtb.Select(3, 0);
            Assert.Equal(0, RichTextBoxExtensions.GetSelectionStartLine(_rtb));
            Assert.Equal(0, RichTextBoxExtensions.GetStartLine(_rtb));
            _rtb.Select(12, 3);
            // The selection from 12 to 15 lies inside gamma, so its end line is 2.
            Assert.Equal(2, RichTextBoxExtensions.GetSelectionEndLine(_rtb));
            Assert.Equal(2, RichTextBoxExtensions.GetEndLine(_rtb));
            Assert.Equal(string.Empty, RichTextBoxExtensions.GetCurrentLineText(new RichTextBox()));
        }

        [Fact]
        public void SelectingLines()
        {
            RichTextBoxExtensions.SelectLine(_rtb, 1);
            Assert.Equal("beta", _rtb.SelectedText);
            Assert.True(RichTextBoxExtensions.IsLineSelected(_rtb, 1));
            Assert.False(RichTextBoxExtensions.IsLineSelected(_rtb, 0));

            RichTextBoxExtensions.SelectLine(_rtb, 1, true);
            Assert.Equal("beta\n", _rtb.SelectedText);
            RichTextBoxExtensions.SelectLine(_rtb, 2, true);
            Assert.Equal("gamma", _rtb.SelectedText);
            RichTextBoxExtensions.SelectLines(_rtb, 0, 1);
            Assert.Equal("alpha\nbeta", _rtb.SelectedText);
            Assert.True(RichTextBoxExtensions.IsMultilineSelection(_rtb));
            RichTextBoxExtensions.SelectLines(_rtb, 0, 1, true);
            Assert.Equal("alpha\nbeta\n", _rtb.SelectedText);

            RichTextBoxExtensions.SelectLineStart(_rtb, 2);
            Assert.Equal(11, _rtb.SelectionStart);
            Assert.True(RichTextBoxExtensions.SelectionStartsAtBeginningOfLine(_rtb));
            Assert.True(RichTextBoxExtensions.SelectionEndsAtBeginningOfLine(_rtb));
            RichTextBoxExtensions.SelectLineEnd(_rtb, 0);
            Assert.Equal(5, _rtb.SelectionStart);
            Assert.False(RichTextBoxExtensions.SelectionStartsAtBeginningOfLine(_rtb));
            Assert.False(RichTextBoxExtensions.SelectionEndsAtBeginningOfLine(_rtb));

            _rtb.Select(7, 1);
            // From a one-character selection inside beta, SelectCurrentLine includes the break.
            // SelectFullLines, given the same selection, returns 0 and selects beta without the
            // break.
            RichTextBoxExtensions.SelectCurrentLine(_rtb);
            Assert.Equal("beta\n", _rtb.SelectedText);
            _rtb.Select(7, 1);
            Assert.False(RichTextBoxExtensions.IsMultilineSelection(_rtb));
            Assert.Equal(0, RichTextBoxExtensions.SelectFullLines(_rtb));
            Assert.Equal("beta", _rtb.SelectedText);
        }

        [Fact]
        public void FindAndSelect()
        {
            // FindAndSelect returns the match index and selects the match, or returns -1 when
            // there is no match; a null search text throws.
            Assert.Equal(6, RichTextBoxExtensions.FindAndSelect(_rtb, "beta", RichTextBoxFinds.None));
            Assert.Equal("beta", _rtb.SelectedText);
            Assert.Equal(-1, RichTextBoxExtensions.FindAndSelect(_rtb, "zeta", RichTextBoxFinds.None));
            Assert.Throws<ArgumentNullException>(() => RichTextBoxExtensions.FindAndSelect(_rtb, null, RichTextBoxFinds.None));
        }

        private Color ColorAt(int index)
        {
            _rtb.Select(index, 1);
            return _rtb.SelectionColor;
        }

        [Fact]
        public void HighlightingRangesAndPatterns()
        {
            RichTextBoxExtensions.Highlight(_rtb, 0, 2, Color.Yellow);
            _rtb.Select(1, 1);
            // Colors are compared by ToArgb because Color equality also checks whether a color is
            // named, which can differ between Color.Yellow and a color built from the same ARGB
            // value.
            Assert.Equal(Color.Yellow.ToArgb(), _rtb.SelectionBackColor.ToArgb());

            RichTextBoxExtensions.Highlight(_rtb, 6, 4, Color.Empty, Color.Red);
            Assert.Equal(Color.Red.ToArgb(), ColorAt(9).ToArgb());
            // Start 6 with length 4 covers indexes 6 to 9. Index 10, the break, keeps its old
            // color, so the range end is exclusive.
            Assert.NotEqual(Color.Red.ToArgb(), ColorAt(10).ToArgb());

            RichTextBoxExtensions.Highlight(_rtb, 11, 2, FontStyle.Bold);
            _rtb.Select(12, 1);
            Assert.True(_rtb.SelectionFont.Bold);

            var font = new Font(FontFamily.GenericMonospace, 20);
            RichTextBoxExtensions.Highlight(_rtb, 0, 1, Color.Empty, Color.Empty, font);
            _rtb.Select(0, 1);
            Assert.Equal(20, _rtb.SelectionFont.Size);

            // The string is used as a regular expression: a\b matches an a at the end of a word.
            // So indexes 4 and 9 turn blue, while 8 keeps the red applied earlier.
            RichTextBoxExtensions.Highlight(_rtb, Color.Empty, Color.Blue, "a\\b");
            Assert.Equal(Color.Blue.ToArgb(), ColorAt(4).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), ColorAt(9).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), ColorAt(8).ToArgb());

            // M+ with IgnoreCase matches the mm in gamma at indexes 13 and 14.
            RichTextBoxExtensions.Highlight(_rtb, Color.Empty, Color.Green, new Regex("M+", RegexOptions.IgnoreCase));
            Assert.Equal(Color.Green.ToArgb(), ColorAt(14).ToArgb());

            RichTextBoxExtensions.ClearFormat(_rtb);
            // ClearFormat returns both the red foreground and the bold style to the box's
            // defaults.
            Assert.Equal(_rtb.ForeColor.ToArgb(), ColorAt(9).ToArgb());
            _rtb.Select(12, 1);
            Assert.False(_rtb.SelectionFont.Bold);
            Assert.Throws<ArgumentNullException>(() => RichTextBoxExtensions.Highlight(_rtb, Color.Red, (string)null));
        }

        [Fact]
        public void PositionsAndVisibility()
        {
            // Two hundred lines do not fit in the box, so the last line starts off-screen and the
            // scroll checks have room to move.
            _rtb.Text = string.Join("\n", Enumerable.Range(0, 200).Select(i => "line " + i));
            _rtb.Select(0, 0);
            Point below = RichTextBoxExtensions.GetIndexLocation(_rtb, 6, 4);
            // GetIndexLocation returns a point below the character: its top plus one font height
            // plus the extra offset, here 4.
            Assert.Equal(_rtb.GetPositionFromCharIndex(6).Y + _rtb.Font.Height + 4, below.Y);
            Assert.Equal(RichTextBoxExtensions.GetIndexLocation(_rtb, 0, 0), RichTextBoxExtensions.GetSelectionStartLocation(_rtb));
            Assert.True(RichTextBoxExtensions.IsCharVisible(_rtb, 0));
            Assert.False(RichTextBoxExtensions.IsCharVisible(_rtb, _rtb.TextLength - 1));
            Assert.True(RichTextBoxExtensions.IsCaretVisible(_rtb));

            _rtb.Select(_rtb.TextLength, 0);
            // After EnsureCaretVisible, the caret at the end of the text is in view and the top
            // line has scrolled out.
            RichTextBoxExtensions.EnsureCaretVisible(_rtb);
            Assert.True(RichTextBoxExtensions.IsCaretVisible(_rtb));
            Assert.False(RichTextBoxExtensions.IsCharVisible(_rtb, 0));

            _rtb.Select(8, 2);
            Assert.Equal(RichTextBoxExtensions.GetIndexLocation(_rtb, 10, 0), RichTextBoxExtensions.GetSelectionEndLocation(_rtb));
            Assert.True(RichTextBoxExtensions.GetIndexLocation(_rtb, 7, 0).Y > RichTextBoxExtensions.GetIndexLocation(_rtb, 6, 0).Y);
            _rtb.Select(7, 6);
            Assert.Equal(_rtb.GetPositionFromCharIndex(7).Y + _rtb.Font.Height, RichTextBoxExtensions.GetSelectionStartLocation(_rtb).Y);

            Point point = _rtb.GetPositionFromCharIndex(9);
            // This moves the real mouse pointer to one pixel right and two pixels down from
            // character 9's top-left corner, inside that character.
            Cursor.Position = _rtb.PointToScreen(new Point(point.X + 1, point.Y + 2));
            Assert.Equal(9, RichTextBoxExtensions.GetCharIndexFromMousePosition(_rtb));
        }

        [Fact]
        public void LineTextByRangeAndSelectedLines()
        {
            Assert.Equal(new[] { "beta\n", "gamma" }, RichTextBoxExtensions.GetLinesInfoByRange(_rtb, 1, 9));
            Assert.Equal(new[] { "alpha\n" }, RichTextBoxExtensions.GetLinesInfoByRange(_rtb, 0, 0));

            _rtb.Select(2, 0);
            Assert.Equal(new[] { "alpha\n", "beta\n" }, RichTextBoxExtensions.GetSelectedLinesInfo(_rtb));
            _rtb.Select(1, 13);
            // Here every entry ends with a break, even gamma, which has none in the text.
            Assert.Equal(new[] { "alpha\n", "beta\n", "gamma\n" }, RichTextBoxExtensions.GetSelectedLinesInfo(_rtb));
            _rtb.Select(12, 0);
            Assert.Equal(new[] { "gamma\n" }, RichTextBoxExtensions.GetSelectedLinesInfo(_rtb));
            Assert.Empty(RichTextBoxExtensions.GetSelectedLinesInfo(new RichTextBox()));
        }

        [Fact]
        public void CopyCutAndCopyAllPutLinesOnTheClipboard()
        {
            _rtb.Select(7, 2);
            RichTextBoxExtensions.CopyCurrentLine(_rtb);
            // The whole caret line is copied with its break, yet the selection of length 2 at
            // index 7 is left as it was.
            Assert.Equal("beta\n", Clipboard.GetText());
            Assert.Equal("et", _rtb.SelectedText);
            Assert.Equal(7, _rtb.SelectionStart);

            RichTextBoxExtensions.CopyAll(_rtb);
            Assert.Equal("alpha\nbeta\ngamma", Clipboard.GetText());

            _rtb.Select(1, 0);
            RichTextBoxExtensions.CutCurrentLine(_rtb);
            Assert.Equal("alpha\n", Clipboard.GetText());
            Assert.Equal("beta\ngamma", _rtb.Text);
        }

        [Fact]
        public void RedrawAndZoomMessagesLeaveTheText()
        {
            NativeMethods.BeginUpdate(_rtb);
            _rtb.AppendText("\ndelta");
            // Text appended between BeginUpdate and EndUpdate is kept, and ResetZoom changes no
            // text.
            NativeMethods.EndUpdate(_rtb);
            RichTextBoxExtensions.ResetZoom(_rtb);
            Assert.Equal("alpha\nbeta\ngamma\ndelta", _rtb.Text);

            Assert.Throws<ArgumentNullException>(() => NativeMethods.BeginUpdate(null));
            Assert.Throws<ArgumentNullException>(() => NativeMethods.EndUpdate(null));
            Assert.Throws<ArgumentNullException>(() => RichTextBoxExtensions.ResetZoom(null));
        }
    }
}
