/*
 * Reports how long ago the last user input happened by asking Windows for that input's tick count
 * and subtracting it from the current tick count.
 */
using System;
using System.Runtime.InteropServices;

namespace Dorvolor.Client.Helpers
{
    public static class User32Interop
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct LASTINPUTINFO
        {
            public uint cbSize;
            public uint dwTime;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        public static TimeSpan GetLastInput()
        {
            var info = new LASTINPUTINFO();
            // GetLastInputInfo needs cbSize set to the struct's size before the call.
            info.cbSize = (uint)Marshal.SizeOf(info);

            // The unchecked uint subtraction survives tick-count wraparound: now 5, last input
            // 4294967290 gives 11 ms.
            if (GetLastInputInfo(ref info))
                return TimeSpan.FromMilliseconds(unchecked((uint)Environment.TickCount - info.dwTime));
            else
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
        }
    }
}
