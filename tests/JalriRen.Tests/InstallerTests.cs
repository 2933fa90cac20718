/*
 * Drives IDownloadInstallerService against the server process shared by the "Launcher server"
 * collection, so every test here shares that one server and its settings. It checks what a
 * download sends and saves, whether installing and uninstalling show up on disk and in the
 * registry, and what the manual download link looks like. Some tests restart the server with extra
 * settings and leave it running for later tests. Anything a test installs is removed through the
 * uninstall string that the installer registered.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using JalriRen.Autofac;
using JalriRen.Models.Web;
using JalriRen.Services.Single.Common;
using JalriRen.Services.Web;
using JalriRen.Types;
using JalriRen.ViewModels.Common;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JalriRen.Tests
{
    /// <summary>
    /// Downloads, installs and uninstalls through DownloadInstallerService against the server stand-in, which serves the
    /// installer stand-in (stubs/InstallerStandIn). The product is NorritroSpider, in the folder and exe the launcher
    /// gives it.
    /// </summary>
    [Collection("Launcher server")]
    public class InstallerTests
    {
        /// <summary>
        /// These go to Download and to PathService, and the saved [Setup] section must end with the
        /// same two values.
        /// </summary>
        private const string Folder = "NorritroSpider", Exe = "NorritroSpider.exe";
        private static readonly Guid Spider = new Guid(Config.ArgsParserGuid);
        /// <summary>
        /// Like the AppId in the saved [Setup] section, the uninstall key uses the upper-case form
        /// of the GUID.
        /// </summary>
        private static readonly string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\NORRITRO_" + Spider.ToString().ToUpper();
        // The installer stand-in as the server keeps it, before it appends a product's [Setup].
        private static readonly string Installer = typeof(InstallerTests).Assembly
            .GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "InstallerStandIn").Value;
        /// <summary>
        /// One server process serves the whole collection, so each restart with settings stays in
        /// effect until some test restarts it again.
        /// </summary>
        private readonly LauncherServerFixture _server;
        private readonly IDownloadInstallerService _installer = Injection.Resolve<IDownloadInstallerService>();
        private readonly IPathService _paths = Injection.Resolve<IPathService>();

        /// <summary>
        /// xUnit injects the collection fixture and builds a new instance for each test. Every test
        /// therefore starts from freshly initialized settings, with the proxy off so requests go
        /// straight to the local server, and with the beta flag cleared.
        /// </summary>
        public InstallerTests(LauncherServerFixture server)
        {
            _server = server;
            Setting.InitializeSettings();
            Setting.User.Proxy.UseProxy = false;
            Setting.User.Proxy.CreateWebProxy();
            Setting.Session.LauncherIsBeta = false;
        }

        /// <summary>
        /// The chain reads data.json as products, then the one product whose guid matches, then
        /// versions[Config.OS]["release"]. Single throws if no product matches or if more than one
        /// does.
        /// </summary>
        private string ServedVersion => (string)_server.Data["products"].Single(p => new Guid((string)p["guid"]) == Spider)["versions"][Config.OS]["release"];

        /// <summary>
        /// The x86andx64 query value the server should receive, taken from the same device check
        /// the service can use.
        /// </summary>
        private string X86AndX64 => Injection.Resolve<IDeviceService>().WindowsSupport_v4_5_1() ? "yes" : "no";

        private DownloadingResult Download(bool isUpdate = false) => _installer.Download(Spider, new DownloadModel(), isUpdate, Exe);

        // The stand-in installs under the company it is told; the launcher's PathService uses the test host's.
        private void ServeForThisHost()
        {
            _server.Stop();
            // The company is the name of the folder that holds the product folder. For an app
            // folder path P\Co\Folder, GetDirectoryName gives P\Co, so the server is started with
            // --Company=Co.
            _server.Start("--Company=" + Path.GetFileName(Path.GetDirectoryName(_paths.GetAppFolderPath(Folder))));
        }

        private bool DownloadAndInstall()
        {
            var download = Download();
            // The finally deletes the download's whole folder, the installer included, whether
            // Install returns or throws.
            try { return _installer.Install(download.FilePath); }
            finally { Directory.Delete(Path.GetDirectoryName(download.FilePath), true); }
        }

        // As App_ViewModel.GetUninstallString reads it.
        private static string UninstallString()
        {
            using (var entry = Registry.CurrentUser.OpenSubKey(UninstallKey))
                return ((string)entry?.GetValue("UninstallString"))?.Trim().Trim('"');
        }

        // What a test installed goes through the installer's own uninstaller.
        private void Remove()
        {
            // Does nothing when no uninstall entry exists, so it can run in a finally even after a
            // failed install.
            if (UninstallString() is string uninstall) _installer.Uninstall(uninstall);
        }

        [Fact]
        public void Download_saves_the_whole_installer_under_the_temp_path_and_sends_the_header_and_query()
        {
            var result = Download(isUpdate: true);

            var received = _server.Received("download");
            Assert.Equal("Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(Config.DownloadLogin + ":" + Config.DownloadPassword)), (string)received["authorization"]);
            // Assert.Equal compares the two sequences in order, so the recorded query parameters
            // must arrive in exactly this order.
            Assert.Equal(new[] { "key=" + Spider, "action=update", "OS=" + Config.OS, "x86andx64=" + X86AndX64 },
                ((JObject)received["request"]).Properties().Select(p => p.Name + "=" + p.Value));
            Assert.True(result.IsSuccessDownload);
            // The download lands in a subfolder of the root temp folder, so the file's grandparent
            // directory is the root temp path.
            Assert.Equal(_paths.GetRootTempFolderPath(), Path.GetDirectoryName(Path.GetDirectoryName(result.FilePath)));
            Assert.Equal(Exe, Path.GetFileName(result.FilePath));
            byte[] installer = File.ReadAllBytes(Installer), saved = File.ReadAllBytes(result.FilePath);
            Assert.Equal(installer, saved.Take(installer.Length));
            string setup = Encoding.UTF8.GetString(saved, installer.Length, saved.Length - installer.Length);
            Assert.StartsWith("\n[Setup]\nAppId=" + Spider.ToString().ToUpper() + "\nAppName=NorritroSpider\nAppVersion=" + ServedVersion + "\n", setup);
            Assert.EndsWith("\nFolder=" + Folder + "\nExe=" + Exe + "\n", setup);
            // This cleanup runs only when every assertion above has passed.
            Directory.Delete(Path.GetDirectoryName(result.FilePath), true);
        }

        [Fact]
        public void Download_with_a_wrong_download_password_is_not_a_success_and_carries_its_error()
        {
            _server.Stop();
            // The launcher still sends its configured password, so the server should answer 401.
            _server.Start("--Download:Password=another-password");
            try
            {
                var result = Download();

                Assert.False(result.IsSuccessDownload);
                Assert.Equal(ErrorType.DownloadError, result.Error);
                Assert.Equal(401, result.StatusCode);
                Assert.False(File.Exists(result.FilePath));
                // A non-recursive Directory.Delete throws on a folder that is not empty, so this
                // line also checks that the failed download left its folder empty.
                Directory.Delete(Path.GetDirectoryName(result.FilePath));
            }
            finally
            {
                _server.Stop();
                // Restarts the server without extra settings for the tests that follow.
                _server.Start();
            }
        }

        [Fact]
        public void Install_runs_the_installer_and_the_product_is_where_PathService_says_with_the_servers_version()
        {
            ServeForThisHost();
            try
            {
                Assert.True(DownloadAndInstall());

                // The exe at the path PathService computes must carry the release version the
                // server lists.
                Assert.Equal(ServedVersion, FileVersionInfo.GetVersionInfo(_paths.GetAppPath(Folder, Exe)).FileVersion);
            }
            finally
            {
                Remove();
            }
        }

        [Fact]
        public void An_installer_that_fails_gives_false()
        {
            // Without a product's [Setup] the installer stand-in has nothing to install and exits non-zero.
            Assert.False(_installer.Install(Installer));
        }

        [Fact]
        public void Uninstall_with_the_registered_uninstall_string_removes_the_product()
        {
            ServeForThisHost();
            try
            {
                Assert.True(DownloadAndInstall());

                // Passes the registered string after the same trimming that UninstallString
                // applies.
                Assert.True(_installer.Uninstall(UninstallString()));

                Assert.False(Directory.Exists(_paths.GetAppFolderPath(Folder)));
                Assert.Null(Registry.CurrentUser.OpenSubKey(UninstallKey));
            }
            finally
            {
                // After a successful uninstall the registry key is gone, so UninstallString
                // returns null and Remove does nothing.
                Remove();
            }
        }

        [Fact]
        public void Manual_download_link_carries_the_download_login_and_the_launchers_query()
        {
            var link = new Uri(_installer.GetManualDownloadURL(Spider));

            Assert.Equal(Config.DownloadLogin + ":" + Config.DownloadPassword, link.UserInfo);
            // Compares only the scheme, host, port and path, leaving out the user info and the
            // query.
            Assert.Equal(new Uri(Config.DownloadURL), new Uri(link.GetComponents(UriComponents.SchemeAndServer | UriComponents.Path, UriFormat.UriEscaped)));
            // The manual link carries action=install, and Uri.Query includes the leading '?'.
            Assert.Equal($"?key={Spider}&action=install&OS={Config.OS}&x86andx64={X86AndX64}", link.Query);
        }
    }
}
