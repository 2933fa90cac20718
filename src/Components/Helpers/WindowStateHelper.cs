/*
 * Saves and restores a window's size, position and state through WindowPositionState.
 * CapturePositionState reads the current bounds and state, and returns null for a minimized
 * window. RestoreWindowState applies such a snapshot: it limits the size to the system screen size
 * and moves the window so it lies inside the area WpfScreenHelper reports for all screens. A null
 * snapshot, as capture gives for a minimized window, makes restore fall back to the windowState
 * argument.
 */
using JalriRen.Models.Single.Settings.App;
using System;
using System.Windows;

namespace JalriRen.Components.Helpers
{
  /// <summary>
  /// Helper class is used to set and get position of given window
  /// </summary>
  internal static class WindowStateHelper
  {
    /// <summary>
    /// Sets the window position on the screen
    /// </summary>
    /// <param name="window"></param>
    /// <param name="windowPositionState"></param>
    /// <param name="adaptForHighResolutions"></param>
    /// <param name="windowState"></param>
    public static void RestoreWindowState(Window window, WindowPositionState windowPositionState, bool adaptForHighResolutions = false, WindowState windowState = WindowState.Normal)
    {
      // With no saved state, only the requested windowState is applied (Normal by default) and
      // size and position stay as they are.
      if (windowPositionState == null)
      {
        window.WindowState = windowState;
        return;
      }

      // A saved maximized state with X below 1250 is maximized at once, skipping the bounds; with
      // X of 1250 or more it goes through the clamping below.
      if (windowPositionState.WindowState == (int)WindowState.Maximized
          && windowPositionState.X < 1250)
      {
        window.WindowState = WindowState.Maximized;
        return;
      }

      double height = windowPositionState.Height;
      double width = windowPositionState.Width;
      double screenX = windowPositionState.X;
      double screenY = windowPositionState.Y;

      if (height > WpfScreenHelper.Screen.SystemHeight)
        height = WpfScreenHelper.Screen.SystemHeight;

      if (width > WpfScreenHelper.Screen.SystemWidth)
        width = WpfScreenHelper.Screen.SystemWidth;

      if (screenY < WpfScreenHelper.Screen.AllScreensTop)
        screenY = WpfScreenHelper.Screen.AllScreensTop;

      if (screenX < WpfScreenHelper.Screen.AllScreensLeft)
        screenX = WpfScreenHelper.Screen.AllScreensLeft;

      double bottomEdge = WpfScreenHelper.Screen.AllScreensTop + WpfScreenHelper.Screen.SystemHeight;
      double rightEdge = WpfScreenHelper.Screen.AllScreensLeft + WpfScreenHelper.Screen.SystemWidth;

      // Example: AllScreensTop 0, SystemHeight 1080, height 800, Y 500 gives 1300 > 1080, so Y
      // becomes 280.
      if (screenY + height > bottomEdge)
        screenY = bottomEdge - height;

      if (screenX + width > rightEdge)
        screenX = rightEdge - width;

      // The window is switched to Normal before the bounds are written, and a saved maximized
      // state is only put back at the end.
      window.WindowState = WindowState.Normal;

      window.SetWindowsScreenHeight(height);
      window.SetWindowsScreenWidth(width);
      window.SetWindowsScreenLeft(screenX);
      window.SetWindowsScreenTop(screenY);
      window.SetScreenBounds<Window>((short)Math.Round(width), (short)Math.Round(height), excludeTaskbar: true);

      // When adaptForHighResolutions is true, the window stays Normal even if it was saved
      // maximized.
      if (adaptForHighResolutions)
        return;

      if (windowPositionState.WindowState == (int)WindowState.Maximized)
        window.WindowState = WindowState.Maximized;
    }

    /// <summary>
    /// Gets the WindowPositionState for given window
    /// </summary>
    /// <param name="window"></param>
    /// <returns></returns>
    public static WindowPositionState CapturePositionState(Window window)
    {
      if (window == null)
        throw new ArgumentNullException(nameof(window));

      // Minimized windows give no snapshot, so the last saved one is not overwritten with
      // minimized bounds by this method.
      if (window.WindowState == WindowState.Minimized)
        return null;

      return new WindowPositionState
      {
        Width = window.GetWindowsScreenWidth(),
        Height = window.GetWindowsScreenHeight(),
        X = window.GetWindowsScreenLeft(),
        Y = window.GetWindowsScreenTop(),
        WindowState = (int) window.WindowState
      };
    }
  }
}
