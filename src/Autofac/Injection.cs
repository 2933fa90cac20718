using Autofac;
using JalriRen.Services.Single.Common;
using JalriRen.Services.Single.Communication;
using JalriRen.Services.Single.JSON;
using JalriRen.Services.Single.Security;
using JalriRen.Services.Single.Settings;
using JalriRen.Services.Single.Views;
using JalriRen.Services.Web;
using JalriRen.ViewModels.Common;
using JalriRen.ViewModels.Windows;
using JalriRen.ViewModels.Windows.Main;
using JalriRen.ViewModels.Windows.Main.Apps;
using JalriRen.ViewModels.Windows.Modules;
using JalriRen.ViewModels.Windows.Settings;
using JalriRen._modules.AppAnalytics;
using System.Diagnostics;
using System.Reflection;

namespace JalriRen.Autofac
{
    /// <summary>
    /// Static service locator; the container is built once, on first use of any member, and lives
    /// for the whole process.
    /// </summary>
    static class Injection
    {
        private static readonly IContainer Container;
        static Injection()
        {
            Container = BuildContainer();
        }

        /// <summary>
        /// Services are registered before view models, and the container cannot be changed after
        /// Build.
        /// </summary>
        private static IContainer BuildContainer()
        {
            var builder = new ContainerBuilder();

            RegisterServices(builder);
            RegisterViewModels(builder);

            return builder.Build();
        }

        /// <summary>
        /// Types registered without SingleInstance give a new instance on every call;
        /// SingleInstance types share one.
        /// </summary>
        public static TType Resolve<TType>()
        {
            return Container.Resolve<TType>();
        }

        public static TType ResolveKeyed<TType>(object key)
        {
            return Container.ResolveKeyed<TType>(key);
        }

        public static ILifetimeScope BeginLifetimeScope()
        {
            return Container.BeginLifetimeScope();
        }

        private static void RegisterServices(ContainerBuilder builder)
        {
            builder.RegisterType<WebService>().As<IWebService>();
            builder.RegisterType<DownloadInstallerService>().As<IDownloadInstallerService>();

            builder
                .Register((c) =>
                {
                    // Version data is read from the entry executable, so Assembly.GetEntryAssembly
                    // must not be null when this runs.
                    FileVersionInfo ver = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
                    // Built once and cached, because the registration is SingleInstance.
                    return new PathService(companyName: ver.CompanyName, productName: ver.ProductName);
                })
            .As<IPathService>()
            .SingleInstance();

            builder.RegisterType<ServerService>().As<IServerService>().SingleInstance();
            builder.RegisterType<AuthService>().As<IAuthService>().SingleInstance();
            builder.RegisterType<JsonSerializeService>().As<IJsonSerializeService>().SingleInstance();
            builder.RegisterType<FingerPrintService>().As<IFingerPrintService>().SingleInstance();
            builder.RegisterType<SettingsService>().As<ISettingsService>().SingleInstance();
            builder.RegisterType<EncryptService>().As<IEncryptService>().SingleInstance();
            builder.RegisterType<GA4_AppAnalyticsService>().As<IAppAnalyticsService>().SingleInstance();
            builder.RegisterType<HostService>().As<IHostService>().SingleInstance();
            builder.RegisterType<AutostartRegService>().As<IAutostartRegService>().SingleInstance();
            builder.RegisterType<DeviceService>().As<IDeviceService>().SingleInstance();
        }

        private static void RegisterViewModels(ContainerBuilder builder)
        {
            builder.RegisterType<Main_WindowModel>();
            builder.RegisterType<LogIn_MainViewModel>();
            builder.RegisterType<SystemError_MainViewModel>();
            builder.RegisterType<Progress_MainViewModel>();
            builder.RegisterType<DownloadProgress_MainViewModel>();
            builder.RegisterType<Apps_MainViewModel>();
            builder.RegisterType<App_ViewModel>();
            builder.RegisterType<MainModule>().SingleInstance();
            builder.RegisterType<SettingsModule>().SingleInstance();

            builder.RegisterType<AboutModule>().SingleInstance();

            builder.RegisterType<HostModule>().SingleInstance();
            builder.RegisterType<TrayModule>().SingleInstance();
            builder.RegisterType<Settings_WindowModel>();
            builder.RegisterType<About_WindowModel>();
            builder.RegisterType<General_SettingsViewModel>();
            builder.RegisterType<Proxy_SettingsViewModel>();

            builder.RegisterType<AccountModule>().SingleInstance();
            builder.RegisterType<ModulesModel>().SingleInstance();
            builder.RegisterType<CommonDialogs>().SingleInstance();
            builder.RegisterType<DesktopAlerts>().SingleInstance();


            // Only one LangService exists, so the handler is attached only once.
            builder
                .RegisterType<LangService>()
                .As<ILangService>()
                .OnActivated(args =>
                {
                    // Every language change refreshes the two resource providers, so bindings in
                    // open windows pick up the new strings at once.
                    args.Instance.CultureChanged += () =>
                    {
                        object vm;
                        var app = App.Instance;
                        // Changes before the application object exists are skipped, since there
                        // are no resources to refresh yet.
                        if (app == null) return;
                        // Both resources must exist and be ObjectDataProvider instances, or the
                        // cast throws.
                        vm = app.Resources["Lang"];
                        ((System.Windows.Data.ObjectDataProvider)vm).Refresh();
                        vm = app.Resources["TeleLang"];
                        ((System.Windows.Data.ObjectDataProvider)vm).Refresh();
                    };
                })
                .SingleInstance()
                ;
        }
    }
}
