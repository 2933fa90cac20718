using System.Globalization;
using System.Threading;

namespace JalriRen.Components.Helpers
{
    internal static class LangHelper
    {
        /// <summary>
        /// Makes the resource classes (TelerikResources through the thread defaults), and threads started later, follow the current thread's UI
        /// culture; the satellite assemblies are found beside the program in appFolder.
        /// </summary>
        public static void LoadLanguage(string appFolder)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;

            CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;

            Properties.Resources.Culture = culture;
            Properties.Logs.Culture = culture;
        }
    }
}
