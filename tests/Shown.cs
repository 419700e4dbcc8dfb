using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelteTia.Tests
{
    /// <summary>
    /// Puts a control on a shown Form, as a program does, and closes the Form afterwards.
    /// </summary>
    internal static class Shown
    {
        internal static Form Show(Control control)
        {
            var form = new Form();
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }
    }
}
