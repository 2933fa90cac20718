/*
 * Static front for the settings service: each property forwards to the service on every read
 * instead of storing a copy, so it reflects whatever the service holds at that moment.
 */
using JalriRen.Autofac;
using JalriRen.Models.Single.Settings;
using JalriRen.Services.Single.Settings;

namespace JalriRen
{
    internal static class Setting
    {
        private static readonly ISettingsService _settingsService;
        static Setting() { _settingsService = Injection.Resolve<ISettingsService>(); }
        public static CommonSettings Common { get { return _settingsService.Common; } }
        public static SessionSettings Session { get { return _settingsService.Session; } }
        public static AppSettings App { get { return _settingsService.App; } }
        public static UserSettings User { get { return _settingsService.User; } }
        /// <summary>
        /// Only forwards; nothing shown enforces calling it before the properties are read.
        /// </summary>
        public static void InitializeSettings() { _settingsService.Initialize(); }
    }
}
