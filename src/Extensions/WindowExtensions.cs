using System.Windows;

namespace JalriRen.Extensions
{
    internal static class WindowExtensions
    {
        /// <summary>
        /// Shows or hides the window's button on the taskbar.
        /// </summary>
        public static void ShowTaskBarButton(this Window window, bool show)
        {
            window.ShowInTaskbar = show;
        }
    }
}
