using System.Globalization;
using System.Threading;

namespace JalriRen.Components.Helpers
{
    internal static class LangHelper
    {
        /// <summary>
        /// Makes the resource classes, and threads started later (so TelerikResources too), follow
        /// the current thread's UI culture; the satellite assemblies lie beside the program in
        /// appFolder.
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
