// Cursor position through the Windows API, for drags during which WPF raises no mouse events (117's consumer-group view).
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace Desktop.Common.UI.Helpers
{
    /// <summary>Reads the mouse cursor from the operating system.</summary>
    public static class WinApiUtils
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct Win32Point
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetCursorPos(ref Win32Point point);

        /// <summary>The cursor position in the coordinates of the given visual.</summary>
        public static Point GetCursorPosRelativeTo(Visual relativeTo)
        {
            var point = new Win32Point();
            GetCursorPos(ref point);
            return relativeTo.PointFromScreen(new Point(point.X, point.Y));
        }
    }
}
