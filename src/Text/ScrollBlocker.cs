using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BelteTia.Text
{
    /// <summary>
    /// Saves the scroll position of a RichTextBox and sets it back when disposed, optionally
    /// stopping the box from repainting meanwhile.
    /// </summary>
    public sealed class ScrollBlocker : IDisposable
    {
        private RichTextBox _rtb;
        private bool _beginUpdate;
        private Point _scrollPosition;

        public ScrollBlocker(RichTextBox rtb, bool beginUpdate)
        {
            if (rtb == null)
            {
                throw new ArgumentNullException("rtb");
            }

            this._rtb = rtb;
            this._beginUpdate = beginUpdate;

            if (beginUpdate)
            {
                NativeMethods.BeginUpdate(rtb);
            }

            this._scrollPosition = this.SendScrollMessage(NativeMethods.EM_GETSCROLLPOS, Point.Empty);
        }

        public void Dispose()
        {
            this.SendScrollMessage(NativeMethods.EM_SETSCROLLPOS, this._scrollPosition);

            if (this._beginUpdate)
            {
                NativeMethods.EndUpdate(this._rtb);
            }
        }

        /// <summary>
        /// The point is passed as lParam, and the box reads it or fills it in.
        /// </summary>
        private Point SendScrollMessage(int msg, Point point)
        {
            IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Point)));
            try
            {
                Marshal.StructureToPtr(point, lParam, false);
                NativeMethods.SendMessage(this._rtb.Handle, msg, IntPtr.Zero, lParam);
                return (Point)Marshal.PtrToStructure(lParam, typeof(Point));
            }
            finally
            {
                Marshal.FreeHGlobal(lParam);
            }
        }
    }
}
