// The Win32 calls the single-instance start uses (registered window message, broadcast post).
using System.Runtime.InteropServices;

namespace Cyravex.SelectionTool.MainUIModule
{
    internal static class NativeMethods
    {
        public const int HWND_BROADCAST = 0xffff;

        [DllImport("user32", CharSet = CharSet.Unicode)]
        public static extern int RegisterWindowMessage(string message);

        [DllImport("user32")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);
    }
}
