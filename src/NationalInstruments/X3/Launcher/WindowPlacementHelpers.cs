/*
 * Wraps the user32 GetWindowPlacement and SetWindowPlacement calls for a WPF window, reaching its
 * native handle through WindowInteropHelper. GetPlacement fills a WINDOWPLACEMENT that a caller
 * can keep and later hand to SetPlacement. Both calls need the window's native handle to exist,
 * since WindowInteropHelper reports a zero handle before then.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace NationalInstruments.X3.Launcher
{
    /// <summary>
    /// Reads and restores a window's placement through the Win32 calls, so it includes the normal
    /// bounds of a maximized or minimized window.
    /// </summary>
    public static class WindowPlacementHelpers
    {
        public static class NativeMethods
        {
            [StructLayout(LayoutKind.Sequential)]
            public struct POINT
            {
                public int X;
                public int Y;
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct RECT
            {
                public int Left;
                public int Top;
                public int Right;
                public int Bottom;
            }

            /// <summary>
            /// The sequential layout and field order must match the native structure, because the
            /// marshaller copies it field by field; reordering fields would scramble both calls.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct WINDOWPLACEMENT
            {
                public int length;
                public int flags;
                public int showCmd;
                public POINT ptMinPosition;
                public POINT ptMaxPosition;
                public RECT rcNormalPosition;
            }

            [DllImport("user32.dll")]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

            [DllImport("user32.dll")]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref WINDOWPLACEMENT lpwndpl);
        }

        public static NativeMethods.WINDOWPLACEMENT GetPlacement(Window window)
        {
            NativeMethods.WINDOWPLACEMENT placement = new NativeMethods.WINDOWPLACEMENT();
            // The native call expects length to hold the structure's size, which here is 44 bytes:
            // three ints (12), two POINTs (16) and one RECT (16).
            placement.length = Marshal.SizeOf(typeof(NativeMethods.WINDOWPLACEMENT));
            NativeMethods.GetWindowPlacement(new WindowInteropHelper(window).Handle, ref placement);
            return placement;
        }

        public static void SetPlacement(Window window, NativeMethods.WINDOWPLACEMENT placement)
        {
            // The placement arrives by value, so passing it by ref changes nothing the caller
            // holds; its length must already be set, as GetPlacement does.
            NativeMethods.SetWindowPlacement(new WindowInteropHelper(window).Handle, ref placement);
        }
    }
}
