/*
 * Checks that user settings changed through the static Setting object survive a reload by a
 * separately built SettingsService, which reads them back from disk. The assembly-level attribute
 * below runs every test in this assembly one at a time, because they share the static Setting, the
 * settings folders and the registry.
 */
using System.IO;
using JalriRen.Autofac;
using JalriRen.Services.Single.Common;
using JalriRen.Services.Single.JSON;
using JalriRen.Services.Single.Settings;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalriRen.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Builds and initializes a new service from the container's path and serializer services,
        /// so the values come from the saved files rather than from Setting in memory.
        /// </summary>
        private static SettingsService LoadAnew()
        {
            var service = new SettingsService(Injection.Resolve<IPathService>(), Injection.Resolve<IJsonSerializeService>());
            service.Initialize();
            return service;
        }

        [Fact]
        public void Changed_general_and_proxy_settings_are_saved_and_load_anew()
        {
            var paths = Injection.Resolve<IPathService>();
            // Both settings folders are removed first, so the reload cannot pick up files from
            // earlier runs.
            Directory.Delete(paths.GetLauncherSettingFolderPath(false), true);
            Directory.Delete(paths.GetLauncherSettingFolderPath(true), true);
            Setting.InitializeSettings();

            var general = Setting.User.General;
            general.Language = "ru-RU";
            general.ShowTaskbarIcon = true;
            general.LaunchWhenSystemStart = false;
            Setting.User.Save();

            var proxy = Setting.User.Proxy;
            proxy.UseProxy = true;
            proxy.HostOrIP = "proxy.test";
            proxy.Port = 3128;
            proxy.Login = "user";
            proxy.Password = "secret";
            Setting.User.SetWebProxy();
            Assert.Equal("http://proxy.test:3128/", Setting.User.Proxy.WebProxy.Address.ToString());

            var loaded = LoadAnew().User;
            Assert.Equal("ru-RU", loaded.General.Language);
            Assert.True(loaded.General.ShowTaskbarIcon);
            Assert.False(loaded.General.LaunchWhenSystemStart);
            Assert.True(loaded.Proxy.UseProxy);
            Assert.Equal("proxy.test", loaded.Proxy.HostOrIP);
            Assert.Equal(3128, loaded.Proxy.Port);
            Assert.Equal("secret", loaded.Proxy.Password);
            Assert.Equal("user", ((System.Net.NetworkCredential)loaded.Proxy.WebProxy.Credentials).UserName);
        }

        [Fact]
        public void Tray_icon_comes_back_when_both_icons_were_saved_off()
        {
            Setting.InitializeSettings();
            Setting.User.General.ShowTrayIcon = false;
            Setting.User.General.ShowTaskbarIcon = false;
            Setting.User.SaveGeneral();

            var general = LoadAnew().User.General;
            // With both icons saved off, loading turns the tray icon back on and leaves the
            // taskbar icon off.
            Assert.True(general.ShowTrayIcon);
            Assert.False(general.ShowTaskbarIcon);
        }
    }
}
