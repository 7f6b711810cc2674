using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace WPF.ObneTia.Controls.Utilities
{
    // The MouseUtilities class provides a feature that the Mouse class doesn't:
    // It returns the position of the mouse relative to a specified Visual.
    public class MouseUtilities
    {
        // Win32: Gets the current cursor position in screen coordinates.
        [DllImport("user32.dll")]
        static extern bool GetCursorPos(ref Win32Point pt);


        // Returns the position of the mouse relative to a specified visual.
        public static Point GetMousePosition(Visual relativeTo)
        {
            // Get mouse position in screen coordinates.
            Win32Point screenMousePos = new Win32Point();
            // Screen coordinates are in physical pixels; PointFromScreen maps them into the
            // visual's own coordinate space, and it throws if the visual is not connected to a
            // presentation source.
            GetCursorPos(ref screenMousePos);


            // Map the mouse position to the target visual's coordinate system.
            return relativeTo.PointFromScreen(new Point(screenMousePos.X, screenMousePos.Y));
        }


        // Win32: Defines the x- and y- coordinates of a point.
        // Hides .NET namesake struct.
        [StructLayout(LayoutKind.Sequential)]
        struct Win32Point
        {
            /// <summary>
            /// Two ints in sequential layout match the native POINT struct, which the marshaller
            /// fills in place through the ref parameter.
            /// </summary>
            public readonly int X;
            public readonly int Y;
        }
    }
}
