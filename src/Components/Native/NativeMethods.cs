using System;
using System.Runtime.InteropServices;

namespace JalriRen.Components.Native
{
    /// <summary>
    ///     Вызовы Win32 API.
    /// </summary>
    internal static class NativeMethods
    {
        private const int DESKTOPVERTRES = 117;
        private const int DESKTOPHORZRES = 118;

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        /// <summary>
        ///     Physical width of the primary display in pixels.
        /// </summary>
        public static int GetDeviceCapsWidth() => GetDesktopDeviceCaps(DESKTOPHORZRES);

        /// <summary>
        ///     Physical height of the primary display in pixels.
        /// </summary>
        public static int GetDeviceCapsHeight() => GetDesktopDeviceCaps(DESKTOPVERTRES);

        /// <summary>
        ///     0 where there is no desktop device context (no Win32 display API).
        /// </summary>
        private static int GetDesktopDeviceCaps(int index)
        {
            try
            {
                IntPtr desktop = GetDC(IntPtr.Zero);
                try
                {
                    return GetDeviceCaps(desktop, index);
                }
                finally
                {
                    ReleaseDC(IntPtr.Zero, desktop);
                }
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                return 0;
            }
        }
    }
}
