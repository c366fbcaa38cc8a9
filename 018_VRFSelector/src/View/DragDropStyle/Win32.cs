/*
 * Declares the user32 GetCursorPos call, which fills a sequential two-int POINT with the cursor's
 * screen position.
 */
using System.Runtime.InteropServices;
using System.Windows.Controls;

namespace VRFSelector.View.DragDropStyle
{
    public static class Win32
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll", EntryPoint = "GetCursorPos")]
        public static extern bool GetCursorPos(ref POINT point);
    }
}
