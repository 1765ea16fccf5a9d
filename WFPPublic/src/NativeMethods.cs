/*
 * Defines value types for a rectangle stored as edges and for a block of three rectangles plus a
 * pointer, with helpers that copy that block between unmanaged memory and a managed copy.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WFPPublic
{
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
        public RECT(int left, int top, int right, int bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }
        public RECT(Rectangle r)
        {
            left = r.Left;
            top = r.Top;
            right = r.Right;
            bottom = r.Bottom;
        }
        internal static RECT FromXYWH(int x, int y, int width, int height)
        {
            // Converts origin and size into edges: x=10, y=20, width 30, height 40 gives right 40
            // and bottom 60.
            return new RECT(x, y, x + width, y + height);
        }
        public Size Size
        {
            get { return new Size(right - left, bottom - top); }
        }
    }
    public struct NCCALCSIZE_PARAMS
    {
        public RECT rgrc0;
        public RECT rgrc1;
        public RECT rgrc2;
        public IntPtr lppos;
        public static NCCALCSIZE_PARAMS GetFrom(IntPtr lParam)
        {
            // Returns a copy, so changes to it reach the unmanaged block only after SetTo.
            return (NCCALCSIZE_PARAMS)Marshal.PtrToStructure(lParam, typeof(NCCALCSIZE_PARAMS));
        }
        public void SetTo(IntPtr lParam)
        {
            // Passing false overwrites the memory at lParam without releasing anything it held
            // first.
            Marshal.StructureToPtr(this, lParam, false);
        }
    }
}
