using System.Diagnostics;

namespace JalriRen.Components.Helpers
{
    internal static class UrlHelper
    {
        /// <summary>
        /// Opens the address in the user's default browser.
        /// </summary>
        public static void GoUrl(string url)
        {
            ProcessHelper.StartProcess(new ProcessStartInfo(url) { UseShellExecute = true });
        }
    }
}
