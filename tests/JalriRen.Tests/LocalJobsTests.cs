/*
 * Exercises launcher jobs that touch local state: the action file watched by the host service, the
 * autostart value in the current user's Run registry key, the folder layout from IPathService, and
 * gzip-compressed JSON settings files. Tests that need the shared static settings call
 * Setting.InitializeSettings first, and the class resolves the path service once from the
 * container. The action-file test waits on AutoResetEvents with timeouts, so a missing reaction
 * fails once the timeout passes instead of hanging.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using JalriRen.Autofac;
using JalriRen.Models.Single.Settings;
using JalriRen.Models.Single.Settings.User;
using JalriRen.Services.Single.Common;
using JalriRen.Services.Single.Communication;
using JalriRen.Services.Single.JSON;
using JalriRen.Services.Single.Settings;
using Microsoft.Win32;
using Xunit;

namespace JalriRen.Tests
{
    public class LocalJobsTests
    {
        private static readonly IPathService Paths = Injection.Resolve<IPathService>();

        [Fact]
        public void Action_file_requests_set_the_product_and_ask_for_an_update_or_to_open_the_launcher()
        {
            Setting.InitializeSettings();
            var host = Injection.Resolve<IHostService>();
            // AutoResetEvent resets itself when a WaitOne returns true, so the second wait on
            // update needs a new signal from the write of "0", not the one left by "1".
            var update = new AutoResetEvent(false);
            var open = new AutoResetEvent(false);
            host.UpdateRequested += () => update.Set();
            host.OpenLauncherRequested += () => open.Set();
            string actionFile = Paths.GetLauncherSettingPath("action", true);
            // Write opens with FileMode.Open, which needs an existing file, so the file is created
            // before Start with one character that the later writes overwrite in place.
            File.WriteAllText(actionFile, "-");
            host.Start();
            Thread.Sleep(1000);

            // One byte written in place: the watcher never sees the file empty, as it could
            // between a truncation and the write.
            void Write(string text)
            {
                Thread.Sleep(300);
                using (var file = new FileStream(actionFile, FileMode.Open))
                    file.WriteByte((byte)text[0]);
            }

            // Per the assertions, "1" and "0" each raise UpdateRequested and each set
            // Setting.Session.ProgramKey to a different fixed product key, and neither asks to
            // open the launcher.
            Write("1");
            Assert.True(update.WaitOne(10000));
            Assert.Equal(new Guid("C72E8F9B-CB37-4A59-B302-EA34E6C6D5C4"), Setting.Session.ProgramKey);
            Write("0");
            Assert.True(update.WaitOne(10000));
            Assert.Equal(new Guid("6ED805F2-E9CF-4D30-8F3D-44EC6899BDF8"), Setting.Session.ProgramKey);
            Assert.False(open.WaitOne(0));

            // A "{" asks to open the launcher; a "2" then raises neither event within two seconds.
            Write("{");
            Assert.True(open.WaitOne(10000));
            Write("2");
            Assert.False(update.WaitOne(2000) || open.WaitOne(0));
        }

        [Fact]
        public void Autostart_writes_the_quoted_program_path_and_removes_it_when_off()
        {
            const string runKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
            // Creates the Run key if it is absent, so the OpenSubKey calls below do not return
            // null.
            Registry.CurrentUser.CreateSubKey(runKey).Dispose();
            Setting.InitializeSettings();
            var general = Setting.User.General;
            var service = new AutostartRegService(Paths);

            general.LaunchWhenSystemStart = true;
            general.LaunchMinimized = true;
            // With both options on, the value is the entry assembly's path in quotes followed by "
            // -m". Turning LaunchMinimized off drops the flag, and turning autostart off removes
            // the value, which GetValue then reports as null.
            service.ApplyLaunchSettings();
            using (var key = Registry.CurrentUser.OpenSubKey(runKey))
                Assert.Equal("\"" + Assembly.GetEntryAssembly().Location + "\" -m", key.GetValue("_s_pcl"));

            general.LaunchMinimized = false;
            service.ApplyLaunchSettings();
            using (var key = Registry.CurrentUser.OpenSubKey(runKey))
                Assert.Equal("\"" + Assembly.GetEntryAssembly().Location + "\"", key.GetValue("_s_pcl"));

            general.LaunchWhenSystemStart = false;
            service.ApplyLaunchSettings();
            using (var key = Registry.CurrentUser.OpenSubKey(runKey))
                Assert.Null(key.GetValue("_s_pcl"));
        }

        [Fact]
        public void Paths_lie_under_the_company_and_product_names_and_temp_files_are_deleted()
        {
            var version = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
            string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            // The app path lies in LocalLow beside LocalApplicationData, under the company name
            // from the entry assembly's version info, then the app folder and the file. The
            // settings folder lies in roaming ApplicationData under the company and product names.
            Assert.Equal(Path.Combine(local, @"..\LocalLow", version.CompanyName, "NorritroSpider", "NorritroSpider.exe"),
                         Paths.GetAppPath("NorritroSpider", "NorritroSpider.exe"));
            Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), version.CompanyName, version.ProductName),
                         Paths.GetLauncherSettingFolderPath(false));
            // Passing true creates the folder, as the Directory.Exists check shows.
            Assert.True(Directory.Exists(Paths.GetLauncherSettingFolderPath(true)));
            Assert.Equal("fileName", Assert.Throws<ArgumentNullException>(() => Paths.GetAppPath("NorritroSpider", "")).ParamName);

            string temp = Paths.GetTempPath("setup.exe");
            Assert.StartsWith(Path.Combine(Path.GetTempPath(), version.CompanyName), temp);
            // Each call gives a new path for the same file name, so two files named setup.exe do
            // not collide.
            Assert.NotEqual(temp, Paths.GetTempPath("setup.exe"));
            File.WriteAllText(temp, "x");
            // DeleteTemp removes the whole root temp folder, even while a file is still inside it.
            Paths.DeleteTemp();
            Assert.False(Directory.Exists(Paths.GetRootTempFolderPath()));
        }

        [Fact]
        public void Settings_files_are_gzip_json_and_a_corrupt_one_gives_the_defaults()
        {
            var json = Injection.Resolve<IJsonSerializeService>();
            var settings = new GeneralSettings { Language = "pt-BR", LaunchMinimized = false };
            byte[] bytes = json.Serialize(settings);
            // 0x1f 0x8b is the gzip header, so serialized settings are compressed JSON.
            Assert.Equal(new byte[] { 0x1f, 0x8b }, new[] { bytes[0], bytes[1] });
            var back = json.Deserialize<GeneralSettings>(bytes);
            Assert.Equal("pt-BR", back.Language);
            Assert.False(back.LaunchMinimized);

            Setting.InitializeSettings();
            var service = Injection.Resolve<ISettingsService>();
            string folder = Paths.GetLauncherSettingFolderPath(true);
            // The service maps this PathInfo to Corrupt.settings in the folder, the file
            // overwritten below.
            var pathInfo = new PathInfo(folder, "Corrupt");
            service.Save(settings, pathInfo);
            Assert.Equal("pt-BR", service.Load<GeneralSettings>(pathInfo).Language);

            File.WriteAllText(Path.Combine(folder, "Corrupt.settings"), "not gzip");
            var loaded = service.Load<GeneralSettings>(pathInfo);
            // Content that cannot be read gives a default GeneralSettings and no exception. Its
            // values, an empty language and a minimized launch, differ from the saved ones, which
            // shows nothing was taken from the file.
            Assert.Equal(string.Empty, loaded.Language);
            Assert.True(loaded.LaunchMinimized);
        }
    }
}
