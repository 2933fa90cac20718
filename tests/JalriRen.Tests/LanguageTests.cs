/*
 * Checks that LangService switches the texts of the launcher's generated resource classes and the
 * library resource set when the culture changes, and that a culture stored in the user's registry
 * settings is picked up. xUnit creates and disposes the class around each test, so every test
 * starts from the thread cultures captured at construction and restored in Dispose. That reset
 * also clears the process-wide default cultures and the Culture overrides of the resource classes,
 * so a culture set in one test does not leak into the next.
 */
using System;
using System.Globalization;
using System.Threading;
using JalriRen.Properties;
using JalriRen.Services.Single.Views;
using Microsoft.Win32;
using Xunit;

namespace JalriRen.Tests
{
    public class LanguageTests : IDisposable
    {
        private readonly Thread _thread = Thread.CurrentThread;
        /// <summary>
        /// These are captured on the thread that runs the test, before the test changes anything.
        /// </summary>
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture, _uiCulture = Thread.CurrentThread.CurrentUICulture;

        public void Dispose()
        {
            _thread.CurrentCulture = _culture;
            _thread.CurrentUICulture = _uiCulture;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = null;
            // With Culture null, the generated resource classes fall back to the thread's current
            // UI culture.
            Resources.Culture = Logs.Culture = null;
        }

        [Fact]
        public void Texts_follow_the_culture_set_through_LangService()
        {
            var langService = new LangService();
            langService.SetCulture("ru-RU");
            // The same four lookups are repeated for each culture, and each one must follow the
            // most recent SetCulture.
            AssertTexts("Да", "Общие", "Ошибка JalriRen", "Да");
            langService.SetCulture("pt-BR");
            AssertTexts("Sim", "Geral", "Erro do JalriRen", "Sim");
            langService.SetCulture("en-US");
            AssertTexts("Yes", "General", "JalriRen error", "Yes");
        }

        [Fact]
        public void Culture_chosen_at_install_is_taken_as_stored()
        {
            string subKey = @"Software\Norritro\Desktop_Launcher_" + Config.LauncherKey + @"\settings";
            // CreateSubKey opens the key if it already exists, so any stored culture is
            // overwritten with en-US.
            using (var key = Registry.CurrentUser.CreateSubKey(subKey)) key.SetValue("culture", "en-US");
            try
            {
                var langService = new LangService();
                Assert.Equal("en-US", langService.GetCurrent());
                langService.SetCulture("ru-RU");
                // After a switch to ru-RU, applying whatever GetCurrent returns must leave the
                // thread's UI culture at en-US.
                langService.SetCulture(langService.GetCurrent());
                Assert.Equal("en-US", _thread.CurrentUICulture.Name);
            }
            finally
            {
                // Deletes only the settings subkey and everything under it, leaving its parent key
                // in place.
                Registry.CurrentUser.DeleteSubKeyTree(subKey);
            }
        }

        /// <summary>
        /// Covers four lookup paths: a generated Resources property, a lookup by key in the
        /// Resources manager, a generated Logs property, and a lookup by key in TelerikResources.
        /// </summary>
        private static void AssertTexts(string yes, string general, string alert, string teleYes)
        {
            Assert.Equal(yes, Resources.All_Button_YES);
            Assert.Equal(general, Resources.ResourceManager.GetString("Settings_SettingsType_General"));
            Assert.Equal(alert, Logs.All_TextBlock_AlertTelegram);
            Assert.Equal(teleYes, TelerikResources.ResourceManager.GetString("Yes"));
        }
    }
}
