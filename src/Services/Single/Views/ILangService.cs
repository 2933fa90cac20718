/*
 * Declares culture handling: setting a culture with a CultureChanged event, and listing languages.
 * It also picks the current or first matching language from a list and applies the app culture to
 * a given thread.
 */
using JalriRen.Models.Single.Views;
using System;
using System.Collections.Generic;
using System.Threading;

namespace JalriRen.Services.Single.Views {
    internal interface ILangService {
        event Action CultureChanged;

        void SetCulture(string culture);

        List<LangModel> GetLanguages();
        string GetCurrent();
        LangModel GetCurrentOrFirst(IList<LangModel> languages);
        LangModel GetFirst(IList<LangModel> languages, string culture);

        void SetAppCulture(Thread thread);
    }
}
