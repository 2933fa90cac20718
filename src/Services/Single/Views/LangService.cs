/*
 * Chooses the app's UI language from three fixed entries and applies it to threads and loaded
 * language resources. SetCulture resolves a request against the list through GetFirst. Only when
 * the result differs from the stored culture does it build a new CultureInfo, apply it to the
 * calling thread, reload language files from the executing assembly's folder and raise
 * CultureChanged. GetCurrent prefers the culture saved in the registry and otherwise derives one
 * from the stored culture.
 */
using Microsoft.Win32;
using JalriRen.Components.Helpers;
using JalriRen.Models.Single.Views;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;


namespace JalriRen.Services.Single.Views {

    internal sealed class LangService : ILangService {

        /// <summary>
        /// This starts as the UI culture of the thread that creates the instance, before any
        /// SetCulture call.
        /// </summary>
        private CultureInfo _currentCultureInfo = CultureInfo.CurrentUICulture;
        private Action _cultureChanged;

        public event Action CultureChanged {
            add { _cultureChanged += value; }
            remove { _cultureChanged -= value; }
        }

        public void SetCulture(string culture) {

            // A culture not in the list resolves to the first entry. For example, "de-DE" becomes
            // "pt-BR".
            string argCulture = GetFirst(GetLanguages(), culture).Culture;

            // Comparing names skips the reload and the event when nothing changes, for example on
            // a second call with "ru-RU".
            if (_currentCultureInfo?.Name != argCulture) {
                _SetCurrentCultureInfo(argCulture);

                _InvokeCultureChanged();
            }
        }

        public List<LangModel> GetLanguages() => new List<LangModel> {
                new LangModel("Português", "pt-BR"),
                new LangModel("Русский", "ru-RU"),
                new LangModel("English", "en-US")
            };

        /// <summary>
        /// The registry value is returned as stored, for example "en-US", the list's spelling that
        /// GetFirst matches.
        /// </summary>
        public string GetCurrent() {
            string lang = _GetCurrent();

            if (!string.IsNullOrEmpty(lang)) {
                return lang;
            } else {
                return GetCurrentOrFirst(GetLanguages()).Culture;
            }
        }

        public LangModel GetCurrentOrFirst(IList<LangModel> languages) {
            string culture = _currentCultureInfo?.Name;

            // A culture not in Config.RuCountries maps to "en-US", so "de-DE" gives English. An
            // empty name, as with the invariant culture, is kept and then falls through to the
            // first entry, "pt-BR".
            if ((!string.IsNullOrEmpty(culture)) && (!Config.RuCountries.Contains(culture))) {
                culture = "en-US";
            }

            return GetFirst(languages, culture);
        }

        public LangModel GetFirst(IList<LangModel> languages, string culture) {
            // With no exact match, the second lookup compares against an empty string when culture
            // is null. The final First needs at least one entry, or it throws
            // InvalidOperationException.
            LangModel result = languages.FirstOrDefault(l => l.Culture == culture)
                ?? languages.FirstOrDefault(l => l.Culture == (culture ?? string.Empty))
                ?? languages.First();

            return result;
        }

        public void SetAppCulture(System.Threading.Thread thread) {
            if (_currentCultureInfo != null) {
                // Both cultures are set, so number and date formatting follow the same language as
                // resource lookup.
                thread.CurrentUICulture = thread.CurrentCulture = _currentCultureInfo;
            }
        }

        private void _SetCurrentCultureInfo(string culture) {
            _currentCultureInfo = new CultureInfo(culture);

            // Only the calling thread is updated; other threads keep their culture unless
            // SetAppCulture is called for them.
            SetAppCulture(System.Threading.Thread.CurrentThread);
            LangHelper.LoadLanguage(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
        }

        private void _InvokeCultureChanged() {
            // The delegate is copied first, so an unsubscribe between the check and the call can't
            // leave a null invoke.
            Action handler = _cultureChanged;

            if (handler != null) {
                handler();
            }
        }

        private static string _GetCurrent() {
            try {
                using (RegistryKey resource = Registry.CurrentUser.OpenSubKey(_GetCultureSubKey())) {
                    if (resource != null) {
                        // A missing value yields null, which GetCurrent treats the same as empty.
                        string culture = (string)resource.GetValue("culture");

                        return culture;
                    }
                }
            } catch {
            }
            // A missing key or any registry failure gives an empty string, which sends GetCurrent
            // to its fallback.
            return string.Empty;
        }

        /// <summary>
        /// The path includes Config.LauncherKey, so each launcher key reads its own saved culture.
        /// </summary>
        private static string _GetCultureSubKey() => @"Software\Norritro\Desktop_Launcher_" + Config.LauncherKey + "\\settings";
    }
}
