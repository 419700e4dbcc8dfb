/*
 * Wraps Win32 SendMessage to turn painting of a RichTextBox off and on, and holds the message
 * numbers used with it. BeginUpdate and EndUpdate must be called as a pair, because after
 * BeginUpdate the control is not redrawn until EndUpdate turns drawing back on.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BelteTia
{
    [Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    public sealed class NativeMethods
    {
        internal const int WM_SETREDRAW = 0x0B;
        internal const int WM_USER = 0x400;
        /// <summary>
        /// Rich edit message numbers are offsets from WM_USER; for example EM_GETSCROLLPOS is 0x400
        /// + 0xDD = 0x4DD.
        /// </summary>
        internal const int EM_GETSCROLLPOS = (WM_USER + 0xDD);
        internal const int EM_SETSCROLLPOS = (WM_USER + 0xDE);
        internal const int EM_GETZOOM = (WM_USER + 0xE0);
        internal const int EM_SETZOOM = (WM_USER + 0xE1);

        internal const int WM_MOUSEWHEEL = 0x20A;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

        [System.Diagnostics.DebuggerStepThrough()]
        public static void BeginUpdate(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            SendMessage(rtb.Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
        }

        [System.Diagnostics.DebuggerStepThrough()]
        public static void EndUpdate(RichTextBox rtb)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            // A wParam of 1 turns drawing back on, and Refresh then repaints whatever changed
            // while drawing was off.
            SendMessage(rtb.Handle, WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
            rtb.Refresh();
        }
    }
}
