/*
 * Covers sign-in persistence and view models of the main window. NewAuth builds AuthService
 * directly, so each service starts from the files on disk. LogInKept signs in with or without
 * keeping the sign-in, then reloads Setting.App.Auth so the tests see what was stored. The
 * app-list tests get Apps_MainViewModel from AppList, which prepares settings and each app's
 * button state, and then feed it models through ListAsServed, joined as a sync's result would be.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using JalriRen.Autofac;
using JalriRen.Models.Single.Communication;
using JalriRen.Services.Single.Common;
using JalriRen.Services.Single.JSON;
using JalriRen.Services.Single.Security;
using JalriRen.Services.Single.Views;
using JalriRen.Types;
using JalriRen.ViewModels.Windows.Main;
using JalriRen.ViewModels.Windows.Main.Apps;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JalriRen.Tests
{
    public class SignInTests
    {
        private const string Stamp = "stamp-4711", Email = "user@example.test";

        private static AuthService NewAuth()
        {
            // Initialized before the AuthService that depends on it is created.
            Injection.Resolve<IFingerPrintService>().Initialize();
            return new AuthService(Injection.Resolve<IEncryptService>(), Injection.Resolve<IFingerPrintService>(),
                                   Injection.Resolve<IJsonSerializeService>(), Injection.Resolve<IPathService>());
        }

        private static AuthService LogInKept(bool keep)
        {
            Setting.InitializeSettings();
            Setting.User.LogIn.KeepMeLoggedIn = keep;
            var auth = NewAuth();
            auth.LogIn(Stamp, Email);
            // Reloads the auth record from disk, so Setting.App.Auth shows what LogIn stored.
            Setting.App.LoadAuth();
            return auth;
        }

        [Fact]
        public void Kept_sign_in_is_stored_encrypted_and_restored_by_a_fresh_service()
        {
            LogInKept(true);
            var stored = Setting.App.Auth;
            Assert.NotNull(stored.Key);
            // The stored stamp is neither the plain stamp nor its Base64 form.
            Assert.NotEqual(Stamp, stored.Stamp);
            Assert.NotEqual(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Stamp)), stored.Stamp);

            var fresh = NewAuth();
            fresh.Initialize();
            Assert.True(fresh.IsLogIn);
            Assert.Equal(Stamp, fresh.Stamp);
            Assert.Equal(Email, fresh.Email);

            // LogOut also clears the stored key and stamp, as the reload confirms.
            fresh.LogOut();
            Assert.False(fresh.IsLogIn);
            Setting.App.LoadAuth();
            Assert.Null(Setting.App.Auth.Key);
            Assert.Null(Setting.App.Auth.Stamp);
        }

        [Fact]
        public void Sign_in_without_keep_stores_nothing_and_erases_what_was_kept()
        {
            LogInKept(true);
            // A second sign-in without keep still logs in, but it erases what the first one
            // stored.
            var auth = LogInKept(false);
            Assert.True(auth.IsLogIn);
            Assert.Null(Setting.App.Auth.Key);
            Assert.Null(Setting.App.Auth.Stamp);
            Assert.Null(Setting.App.Auth.Email);
        }

        [Fact]
        public void Kept_sign_in_that_no_longer_decrypts_is_wiped()
        {
            LogInKept(true);
            // 20 bytes: no whole cipher block, as data encrypted elsewhere would not fit this key.
            Setting.App.Auth.Stamp = Convert.ToBase64String(new byte[20]);
            Setting.App.Save();

            var fresh = NewAuth();
            // A stored stamp that fails to decrypt leaves the fresh service logged out, with no
            // email, and removes the stored key.
            fresh.Initialize();
            Assert.False(fresh.IsLogIn);
            Assert.Null(fresh.Email);
            Setting.App.LoadAuth();
            Assert.Null(Setting.App.Auth.Key);
        }

        [Fact]
        public void Fingerprint_is_saved_kept_for_the_next_instance_and_long_enough_for_the_key()
        {
            Setting.InitializeSettings();
            // Clearing the stored HWID makes the first service produce one, which it then saves.
            Setting.App.Auth.SetHWID(null);
            var first = new FingerPrintService();
            first.Initialize();
            Assert.False(string.IsNullOrEmpty(first.HWID));
            Assert.True(first.StampHWID.Length >= 33);

            Setting.App.LoadAuth();
            Assert.Equal(first.HWID, Setting.App.Auth.GetHWID());

            Setting.App.Auth.SetHWID("hwid-of-first-run");
            var next = new FingerPrintService();
            next.Initialize();
            Assert.Equal("hwid-of-first-run", next.HWID);
            // The two instances share StampHWID even though the second one took a different stored
            // HWID, so StampHWID does not follow from that value.
            Assert.Equal(first.StampHWID, next.StampHWID);
        }

        [Fact]
        public void Sign_in_page_follows_a_language_switch_before_and_after_an_error()
        {
            Setting.InitializeSettings();
            var logIn = Injection.Resolve<LogIn_MainViewModel>();
            logIn.SetCultureChanged();
            logIn.ReportError(ErrorType.LogIn_InvalidCredentials);
            logIn.SetCultureChanged();
            // The reported error stays in place across a culture switch.
            Assert.Equal(ErrorType.LogIn_InvalidCredentials, logIn.ErrorState.ErrorType);
        }

        [Fact]
        public void Sync_progress_message_reaches_the_shown_panel()
        {
            var progress = Injection.Resolve<Progress_MainViewModel>();
            var changed = new List<string>();
            progress.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            progress.Message = Properties.Resources.Progress_TextBlock_SyncServer;
            // Setting Message raises PropertyChanged exactly once, for Message alone.
            Assert.Equal(new[] { nameof(Progress_MainViewModel.Message) }, changed);
        }

        // As the stand-in's data.json lists them for tester@example.test; listed before, so nothing auto-installs here,
        // and with the tray off the alert needs no window.
        private static Apps_MainViewModel AppList()
        {
            Setting.User.General.ShowTrayIcon = false;
            Setting.App.ApplyInstance(x => x.AutoInstall.UnionWith(new[] { Config.ArgsParserGuid, Config.ArgsAnalyzeGuid }
                .Select(g => new Guid(g).ToString())));
            // Mono sets the culture that ThreadHelper gives a new thread on the calling one, switching this thread to the
            // app's culture halfway; it is taken up front, as the app's own threads have it.
            Injection.Resolve<ILangService>().SetAppCulture(System.Threading.Thread.CurrentThread);
            var apps = Injection.Resolve<Apps_MainViewModel>();
            // The buttons state that each app's constructor posts to the dispatcher, which the tests don't have.
            foreach (var app in apps.Apps)
                typeof(App_ViewModel).GetProperty(nameof(App_ViewModel.Action)).SetValue(app, App_ViewModel.ActionState.Buttons);
            return apps;
        }

        /// <summary>
        /// Feeds the list the launcher and two products, as a sync would. Per the assertions, the
        /// spider entry carries a licence without a trial and the checker a 14-day trial, under the
        /// user name Tester. spiderVersion lets a test change that one version.
        /// </summary>
        private static void ListAsServed(Apps_MainViewModel apps, string spiderVersion = "1.5.0.0") => apps.UpdateAppsFromModels(new List<AppModel>
        {
            new AppModel(Config.LauncherKey, false, false, false, 0, "2.3.0.0"),
            new AppModel(new Guid(Config.ArgsParserGuid), true, true, false, 0, spiderVersion),
            new AppModel(new Guid(Config.ArgsAnalyzeGuid), false, false, true, 14, "3.1.0.0"),
        }, "Tester");

        // Behind the server's signature check, as MainModule.LoadAppsAndSession joins a sync's result: session file, then apps.
        [Fact]
        public void Sync_result_writes_the_session_for_the_products_and_gives_each_app_its_licence_state()
        {
            var auth = LogInKept(false);
            auth.SaveSession("tester");
            string path = Injection.Resolve<IPathService>().GetLauncherSettingPath("b.dat", true);
            var session = Injection.Resolve<IJsonSerializeService>().DeserializeFile<JObject>(path);
            int modulus = Convert.FromBase64String(XElement.Parse(Config.VendorPublicKey).Element("Modulus").Value).Length;
            Assert.NotEmpty(Convert.FromBase64String((string)session["B"]));
            Assert.Equal(modulus, Convert.FromBase64String((string)session["I"]).Length);
            Assert.Equal(modulus, Convert.FromBase64String((string)session["K"]).Length);

            auth.LogOut();
            // LogOut leaves b.dat in place but empties it.
            Assert.Equal(string.Empty, File.ReadAllText(path));

            var apps = AppList();
            ListAsServed(apps);
            var spider = apps.Apps.Single(a => a.AppType == AppType.NorritroSpider);
            var checker = apps.Apps.Single(a => a.AppType == AppType.NorritroChecker);
            Assert.Equal((true, false, 0), (spider.HasLicense, spider.HasTrial, spider.DaysLeft));
            Assert.Equal((false, true, 14), (checker.HasLicense, checker.HasTrial, checker.DaysLeft));
            Assert.Equal(Properties.Resources.Apps_TextBlock_LincenseExpires, spider.App.AccessExpiresLabel);
            Assert.Equal(Properties.Resources.Apps_TextBlock_TrialExpires, checker.App.AccessExpiresLabel);
            // The trial's expiry date is today plus DaysLeft (14), in dd.MM.yy form.
            Assert.Equal(DateTime.Now.AddDays(14).ToString("dd.MM.yy"), checker.App.AccessExpiresDate);
        }

        // Behind the licence state that the sync gives: the checker's trial lets it start.
        [Fact]
        public void Versions_of_any_length_are_listed_and_a_start_that_gives_no_process_is_reported()
        {
            Setting.InitializeSettings();
            var apps = AppList();
            var spider = apps.Apps.Single(a => a.AppType == AppType.NorritroSpider);
            var checker = apps.Apps.Single(a => a.AppType == AppType.NorritroChecker);
            // A file is placed at the checker's exe path, so StartCommand has a path to try to
            // run.
            string exe = Injection.Resolve<IPathService>().GetAppPath(checker.Folder, checker.Exe);
            Directory.CreateDirectory(Path.GetDirectoryName(exe));
            // No program and no file version, with no uninstall entry to take one from; Mono can't start it.
            File.WriteAllText(exe, "no program");
            try
            {
                // A version of fewer than four parts is shown as it is.
                ListAsServed(apps, spiderVersion: "1.5");
                Assert.Equal("1.5", spider.App.ServerVersion);
                // The checker shows no installed version and can still start, which its trial
                // allows.
                Assert.Equal((false, (string)null, true), (checker.App.HideInstalledVersion, checker.App.InstalledVersion, checker.App.CanStart));

                checker.StartCommand.Execute(null);
                // The error is polled for up to ten seconds rather than checked right after
                // Execute.
                Assert.True(System.Threading.SpinWait.SpinUntil(() => checker.Error.ErrorType == ErrorType.App_StartError, 10000));
            }
            finally
            {
                // Removes the app folder, so later tests do not find the file at the exe path.
                Directory.Delete(Path.GetDirectoryName(exe), true);
            }
        }
    }
}
