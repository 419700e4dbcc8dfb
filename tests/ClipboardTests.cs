using System.Windows.Forms;
using Xunit;

namespace BelteTia.Tests
{
    public class ClipboardTests
    {
        [Fact]
        public void CopyCutAndCopyAllPutLinesOnTheClipboard()
        {
            var rtb = new RichTextBox { Text = "alpha\nbeta\ngamma" };
            using (Shown.Show(rtb))
            {
                rtb.Select(7, 2);
                RichTextBoxExtensions.CopyCurrentLine(rtb);
                Assert.Equal("beta\n", Clipboard.GetText());
                Assert.Equal("et", rtb.SelectedText);
                Assert.Equal(7, rtb.SelectionStart);

                RichTextBoxExtensions.CopyAll(rtb);
                Assert.Equal("alpha\nbeta\ngamma", Clipboard.GetText());

                rtb.Select(1, 0);
                RichTextBoxExtensions.CutCurrentLine(rtb);
                Assert.Equal("alpha\n", Clipboard.GetText());
                Assert.Equal("beta\ngamma", rtb.Text);
            }
        }
    }
}
