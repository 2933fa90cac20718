using System;
using System.Windows;

namespace JalriRen.Components.Helpers
{
  /// <summary>
  /// Window position and size on the screen, in device-independent units.
  /// </summary>
  internal static class WindowExtensions
  {
    public static void SetWindowsScreenHeight(this Window window, double value) => window.Height = value;

    public static void SetWindowsScreenWidth(this Window window, double value) => window.Width = value;

    public static void SetWindowsScreenLeft(this Window window, double value) => window.Left = value;

    public static void SetWindowsScreenTop(this Window window, double value) => window.Top = value;

    public static double GetWindowsScreenWidth(this Window window) => window.WindowState == WindowState.Normal ? window.Width : window.RestoreBounds.Width;

    public static double GetWindowsScreenHeight(this Window window) => window.WindowState == WindowState.Normal ? window.Height : window.RestoreBounds.Height;

    public static double GetWindowsScreenLeft(this Window window) => window.WindowState == WindowState.Normal ? window.Left : window.RestoreBounds.Left;

    public static double GetWindowsScreenTop(this Window window) => window.WindowState == WindowState.Normal ? window.Top : window.RestoreBounds.Top;

    /// <summary>
    /// Shrinks the window to the primary screen (its work area when excludeTaskbar), so no
    /// part of it lies under the taskbar or off the screen.
    /// </summary>
    public static void SetScreenBounds<T>(this T window, short width, short height, bool excludeTaskbar) where T : Window
    {
      Rect area = excludeTaskbar
        ? SystemParameters.WorkArea
        : new Rect(0, 0, SystemParameters.PrimaryScreenWidth, SystemParameters.PrimaryScreenHeight);

      window.Width = Math.Min(width, area.Width);
      window.Height = Math.Min(height, area.Height);
    }
  }
}
