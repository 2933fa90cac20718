/*
 * Gives static access to five shared services, each taken once through Injection.Resolve in the
 * static constructor and kept for the process lifetime. Resolution happens the first time any
 * member is touched, so the injection setup must be complete before ServiceLocator is first used;
 * a failed resolve makes the type initializer throw, and every later access then throws
 * TypeInitializationException.
 */
using JalriRen._modules.AppAnalytics;
using JalriRen.Services.Single.Common;
using JalriRen.Services.Single.JSON;
using JalriRen.Services.Single.Views;
using JalriRen.Services.Web;

namespace JalriRen
{
    internal static class ServiceLocator
    {
        private static readonly IPathService _pathService;
        private static readonly IWebService _webService;
        private static readonly IJsonSerializeService _jsonSerializeService;
        private static readonly ILangService _langService;
        private static readonly IAppAnalyticsService _appAnalytics;
        public static IPathService PathService { get { return _pathService; } }
        public static IWebService WebService { get { return _webService; } }
        public static IJsonSerializeService JsonSerializeService { get { return _jsonSerializeService; } }
        public static ILangService LangService { get { return _langService; } }
        public static IAppAnalyticsService AppAnalytics { get { return _appAnalytics; } }
        static ServiceLocator()
        {
            _pathService = Resolve<IPathService>();
            _webService = Resolve<IWebService>();
            _jsonSerializeService = Resolve<IJsonSerializeService>();
            _langService = Resolve<ILangService>();
            _appAnalytics = Resolve<IAppAnalyticsService>();
        }

        /// <summary>
        /// Every field goes through this one wrapper, so a change in how services are obtained
        /// needs a change only here.
        /// </summary>
        private static TService Resolve<TService>()
        {
            return JalriRen.Autofac.Injection.Resolve<TService>();
        }
    }
}
