// Stand-in for Telerik UI for WPF's LocalizationManager: holds the ResourceManager the program hands
// over; the stand-in dialogs read their default texts from it (keys "Ok", "Cancel", "Close").
using System.Resources;

namespace Telerik.Windows.Controls
{
    public class LocalizationManager
    {
        public static LocalizationManager Manager { get; set; }

        public ResourceManager ResourceManager { get; set; }

        internal static string GetString(string key, string fallback)
            => Manager?.ResourceManager?.GetString(key) ?? fallback;
    }
}
