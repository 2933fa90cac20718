/*
 * Starts the WPF launcher and sets up its process-wide state and crash handling. Main allows a
 * single running instance, parses command-line flags into ArgsOptions, shows a splash screen
 * unless started by Windows or minimized, then builds App and runs the main window. The App
 * constructor initializes settings, copies the flags into the session, applies language and
 * autostart, and sets networking, rendering, URI parsing, tooltip and Telerik localization
 * defaults. Unhandled exceptions from the dispatcher or the app domain all go to Error, which
 * reports the first one to the server, tells the user, and ends the process.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using CommandLine;
using JalriRen.Autofac;
using JalriRen.Components.Infrastructure;
using JalriRen.Services.Single.Communication;
using JalriRen.Services.Single.Settings;
using JalriRen.Services.Single.Views;
using JalriRen.ViewModels.Windows.Modules;
using JalriRen.Views;
using System.Windows.Controls;
using BuildConfig = JalriRen.Helpers.BuildConfig;

namespace JalriRen
{
    internal sealed partial class App : Application
    {
        /// <summary>
        /// Command-line flags filled in by the CommandLine parser; switches left off the command
        /// line keep their defaults (null or false).
        /// </summary>
        private sealed class ArgsOptions
        {
            [Option('p', "program")]
            public string Program { get; set; }

            [Option('a', "args")]
            public string Args { get; set; }

            [Option('b', "beta")]
            public bool LauncherIsBeta { get; set; }

            [Option('s', "startup")]
            public bool StartupByWindows { get; set; }

            [Option('m', "minimized")]
            public bool StartMinimized { get; set; }
        }
        /// <summary>
        /// Single-instance guard created in Main and disposed through this field, both by Main's
        /// finally block and by ReleaseSingleInstance.
        /// </summary>
        private static SingleAppInstance _singleApp;
        /// <summary>
        /// Set by the first call to Error so that later exceptions are neither reported nor shown
        /// again.
        /// </summary>
        private static bool _errorSent;
        public static Application Instance => Current;

        [STAThread]
        private static void Main(string[] args)
        {
            // Any domain other than the default one returns at once, before hooking handlers or
            // taking the instance guard.
            if (!Thread.GetDomain().IsDefaultAppDomain()) return;

            Thread.GetDomain().UnhandledException += OnUnhandledException;

            _singleApp = new SingleAppInstance(BuildConfig.AppGuid);

            try
            {
                // When another instance holds the guard, nothing runs and only the finally block
                // executes.
                if (_singleApp.CanRunApp)
                {
                    var options = GetOptions(args);

                    SplashScreen splashScreen = null;

                    // Starts from Windows or minimized starts get no splash, so nothing flashes on
                    // screen.
                    if (!options.StartupByWindows && !options.StartMinimized)
                    {
                        splashScreen = new SplashScreen(GetSource());
                        splashScreen.Show(false, false);
                    }

                    var app = new App(options);

                    var mainWindow = new MainWindow(Injection.Resolve<ViewModels.Windows.Main_WindowModel>());
                    // TimeSpan.Zero closes the splash at once, with no fade, as soon as the main
                    // window has loaded.
                    if (splashScreen != null) mainWindow.Loaded += (s, e) => splashScreen.Close(TimeSpan.Zero);

                    app.Run(mainWindow);
                }
            }
            finally
            {
                _singleApp?.Dispose();
            }
        }

        public static void ApplyLanguageSettings()
        {
            var languageSetting = Setting.User.General;

            var langService = Injection.Resolve<ILangService>();

            var langOption = languageSetting.Language;
            // An empty setting means no language was chosen yet; the service's current language is
            // then stored and saved, so later starts skip this branch.
            if (string.IsNullOrEmpty(langOption))
            {
                langOption = langService.GetCurrent();

                languageSetting.Language = langOption;
                Setting.User.Save();
            }

            langService.SetCulture(langOption);

            // Autostart registration is applied here too, so every caller of this method refreshes
            // both language and launch settings.
            Injection.Resolve<IAutostartRegService>().ApplyLaunchSettings();
        }

        public static void ReleaseSingleInstance()
        {
            _singleApp?.Dispose();
        }

        private App(ArgsOptions options)
        {
            InitializeComponent();

            DispatcherUnhandledException += OnDispatcherUnhandledException;

            // Settings must exist before InitSession reads Setting.Session and
            // ApplyLanguageSettings reads Setting.User.
            Setting.InitializeSettings();

            InitSession(options);

            ApplyLanguageSettings();

            NetworkManager();

            SystemRenderMode();

            SuppressScriptError();

            SetTimeOutToolTip();

            Telerik.Windows.Controls.LocalizationManager mgr = new Telerik.Windows.Controls.LocalizationManager();
            mgr.ResourceManager = JalriRen.Properties.TelerikResources.ResourceManager;
            Telerik.Windows.Controls.LocalizationManager.Manager = mgr;
        }

        /// <summary>
        /// Builds the splash image path. For a culture whose two-letter code is in
        /// Config.RuCountries, the localized suffix is appended first, so a source S becomes S +
        /// suffix + "." + Formats.Jpg; otherwise it is S + "." + Formats.Jpg.
        /// </summary>
        private static string GetSource()
        {
            var source = FieldReference.Source;

            var langOption = CultureInfo.CurrentCulture?.TwoLetterISOLanguageName;
            if (!string.IsNullOrEmpty(langOption) && Config.RuCountries.Contains(langOption))
                source += JalriRen.Properties.Resources.All_TextBlock_Location_RU;

            return $"{source}.{Formats.Jpg}";
        }

        private static ArgsOptions GetOptions(string[] args)
        {
            var options = new ArgsOptions();
            // The parse result is ignored; the caller gets the same instance the factory gave the
            // parser, holding whatever values were parsed.
            Parser.Default.ParseArguments(() => options, args);
            return options;
        }

        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking every exception handled stops WPF from ending the app on its own; COM and
            // cancellation exceptions are dropped silently, all others go to Error.
            e.Handled = true;
            if (e.Exception is COMException || e.Exception is OperationCanceledException) return;

            Error(e.Exception);
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Error(e.ExceptionObject as Exception);
        }

        private static void Error(Exception exception)
        {
            if (_errorSent) return;
            _errorSent = true;

            try
            {
                if (exception != null)
                {
                    // Walks down to the innermost exception, so the report and message box show
                    // the root cause, not its wrappers.
                    while (exception.InnerException != null)
                    {
                        exception = exception.InnerException;
                    }

                    var assembly = Assembly.GetEntryAssembly();

                    var report = new StringBuilder();

                    report.AppendLine(exception.ToString());
                    report.AppendLine(JalriRen.Properties.Logs.Diagnostic_Main_ApiEvent_AlertTelegram_ExceptionMessage);

                    var version = assembly.GetName().Version?.ToString();
                    report.AppendLine(JalriRen.Properties.Logs.Diagnostic_Main_ApiEvent_AlertTelegram_Launcher + version);
                    report.AppendLine(JalriRen.Properties.Logs.Diagnostic_Main_ApiEvent_AlertTelegram_ExceptionVersion + PlatformHelper.OsVersion);
                    report.AppendLine(JalriRen.Properties.Logs.Diagnostic_Main_ApiEvent_AlertTelegram_Launcher + Environment.CommandLine);
                    report.AppendLine(JalriRen.Properties.Logs.Diagnostic_Main_ApiEvent_AlertTelegram_Launcher +
                                      PlatformHelper.ResolveHostPath(Environment.OSVersion.VersionString));

                    var service = Injection.Resolve<IServerService>();

                    // The server service may not be ready yet when a crash happens early, so it is
                    // initialized on demand before sending.
                    if (!service.Initialized) service.Initialize();

                    // If sending the report fails, the user sees the full exception text; if it
                    // succeeds, only a generic message.
                    if (service.LauncherError(report.ToString()).HasError)
                        MessageBox.Show(exception.ToString(), JalriRen.Properties.Logs.All_TextBlock_AlertTelegram, MessageBoxButton.OK, MessageBoxImage.Hand);
                    else
                        MessageBox.Show(JalriRen.Properties.Resources.Alert_App_TextBlock_UnhandledException,
                                        JalriRen.Properties.Resources.All_TextBlock_AppName, MessageBoxButton.OK, MessageBoxImage.Hand);

                    Injection.Resolve<TrayModule>().DisposeIcon();
                }
            }
            catch (Exception)
            {
                // Any failure while building or sending the report falls back to showing the raw
                // exception and removing the tray icon.
                MessageBox.Show(exception.ToString(), JalriRen.Properties.Logs.All_TextBlock_AlertTelegram, MessageBoxButton.OK, MessageBoxImage.Hand);

                Injection.Resolve<TrayModule>().DisposeIcon();
            }

            // Reached even when the exception is null; analytics are pushed and the app then
            // always shuts down.
            ServiceLocator.AppAnalytics.Push();

            SystemHelper.InvokeOnUiThread(() =>
            {
                var app = Instance;
                if (app != null) app.Shutdown();

                // Exits with code 0 after Shutdown, on the UI thread, so the process ends even if
                // Shutdown does not stop it.
                Environment.Exit(0);
            });
        }

        private void InitSession(ArgsOptions options)
        {
            if (options == null) throw new Exception("Arguments or Settings are missing");

            var session = Setting.Session;

            if (!string.IsNullOrEmpty(options.Program))
            {
                var prog = options.Program;
                // Only these two exact program names set a program key; any other value leaves
                // ProgramKey unchanged and ignores Args.
                if (prog == "Analyzer")
                {
                    session.ProgramKey = new Guid(Config.ArgsAnalyzeGuid);
                    session.Args = options.Args;
                }
                else if (prog == "Анализатор")
                {
                    session.ProgramKey = new Guid(Config.ArgsParserGuid);
                    session.Args = options.Args;
                }
            }

            session.LauncherIsBeta = options.LauncherIsBeta;
            // The window starts minimized if either the command-line flag or the saved update
            // setting asks for it. The update's state applies to the first start after it only.
            session.StartMinimized = options.StartMinimized || Setting.App.Update.MinimizedState;
            Setting.App.Update.Reset();
            Setting.App.SaveUpdate();
            session.StartupByWindows = options.StartupByWindows;
        }

        private void NetworkManager()
        {
            ServicePointManager.DefaultConnectionLimit = 1024;

            // Adds a callback that accepts a server certificate only when it has no SSL policy
            // errors.
            System.Net.ServicePointManager.ServerCertificateValidationCallback +=
                new RemoteCertificateValidationCallback(
                    (sender, certificate, chain, errors) => errors == SslPolicyErrors.None);

            // TLS 1.2 and 1.3 are enabled. Any protocol not in this set, such as the deprecated TLS
            // 1.0 and 1.1, is not offered.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

            Environment.ExitCode = 0;
        }

        private static void SystemRenderMode()
        {
            // Forces software rendering for the whole process, so WPF draws without the GPU.
            RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;
        }

        private void SuppressScriptError()
        {
            // The new Uri is discarded; building it makes sure the Uri type's static state is set
            // up before its private fields are overwritten below.
            new Uri(FieldReference.Resource, UriKind.Absolute);

            var type = typeof(Uri);
            var reflect = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.SetField;

            // Sets the private static Uri fields through reflection: the IDN scope to None and IRI
            // parsing off.
            type.InvokeMember("s_IdnScope", reflect, null, null, new object[] {UriIdnScope.None});
            type.InvokeMember("s_IriParsing", reflect, null, null, new object[] {false});
        }

        private void SetTimeOutToolTip()
        {
            // Changes the default ShowDuration for every DependencyObject to 60,000 ms, so
            // tooltips stay open for 60 seconds unless a control sets its own value.
            ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(DependencyObject), new FrameworkPropertyMetadata(60_000));
        }
    }
}
