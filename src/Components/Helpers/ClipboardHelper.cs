/*
 * Copies text to the clipboard, turning a null text into an empty string.
 */
using System.Windows;

namespace JalriRen.Components.Helpers
{
    internal static class ClipboardHelper
    {
        public static void Copy(string text)
        {
            Clipboard.SetText(text ?? string.Empty);
        }
    }
}
