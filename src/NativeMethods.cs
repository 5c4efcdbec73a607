using System;
using System.Runtime.InteropServices;

namespace Dralarel.FrequencyMemoryEditor
{
    internal static class NativeMethods
    {
        [StructLayout(LayoutKind.Sequential)]
        internal struct POINT
        {
            internal int x;
            internal int y;

            internal POINT(int x, int y)
            {
                this.x = x;
                this.y = y;
            }
        }

        /// <summary>
        /// Whether the mouse leaves the drag rectangle around the point before the button is let go.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool DragDetect(IntPtr hwnd, POINT pt);
    }
}
