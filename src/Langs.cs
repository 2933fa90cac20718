using System.Collections.Generic;

namespace JalriRen
{
    /// <summary>
    /// Texts of the services, by key, in the current language.
    /// </summary>
    internal static class Langs
    {
        public static IReadOnlyDictionary<string, string> Str => new Dictionary<string, string>
        {
            ["EMPTY_LOGIN"] = Properties.Resources.MainWindow_MessageBox_Text_SignIn_EmptyEmail,
            ["EMPTY_PASSWORD"] = Properties.Resources.MainWindow_MessageBox_Text_SignIn_EmptyPassword
        };
    }
}
