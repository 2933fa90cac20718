using System.Globalization;
using System.Threading;
using JalriRen.Properties;
using JalriRen.Services.Single.Views;
using Xunit;

namespace JalriRen.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void Texts_follow_the_culture_set_through_LangService()
        {
            var thread = Thread.CurrentThread;
            CultureInfo culture = thread.CurrentCulture, uiCulture = thread.CurrentUICulture;
            var langService = new LangService();
            try
            {
                langService.SetCulture("ru-RU");
                AssertTexts("Да", "Общие", "Ошибка JalriRen", "Да");
                langService.SetCulture("pt-BR");
                AssertTexts("Sim", "Geral", "Erro do JalriRen", "Sim");
                langService.SetCulture("en-US");
                AssertTexts("Yes", "General", "JalriRen error", "Yes");
            }
            finally
            {
                thread.CurrentCulture = culture;
                thread.CurrentUICulture = uiCulture;
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = null;
                Resources.Culture = Logs.Culture = null;
            }
        }

        private static void AssertTexts(string yes, string general, string alert, string teleYes)
        {
            Assert.Equal(yes, Resources.All_Button_YES);
            Assert.Equal(general, Resources.ResourceManager.GetString("Settings_SettingsType_General"));
            Assert.Equal(alert, Logs.All_TextBlock_AlertTelegram);
            Assert.Equal(teleYes, TelerikResources.ResourceManager.GetString("Yes"));
        }
    }
}
