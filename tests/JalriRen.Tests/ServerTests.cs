/*
 * Drives the requests of IServerService and IWebService against the shared launcher server
 * fixture, then reads back, through Received, the JSON the fixture recorded for each method. xUnit
 * builds a new instance for every test, so the constructor runs each time. It resets settings,
 * turns the proxy off, disables kept sign-in and logs out, so every test starts from a logged-out
 * session. Tests that stop or restart the fixture start it again in a finally block, because later
 * tests in the collection use it.
 */
using System;
using System.Linq;
using JalriRen.Autofac;
using JalriRen.Models.Single.Common;
using JalriRen.Services.Single.Communication;
using JalriRen.Services.Single.Security;
using JalriRen.Services.Web;
using JalriRen.Types;
using Xunit;

namespace JalriRen.Tests
{
    /// <summary>
    /// The jobs that go through ServerService, against the server stand-in. The stand-in cannot sign its replies, so
    /// the client refuses every reply it verifies; the tests check what reached the stand-in and what the client made
    /// of the refusal.
    /// </summary>
    [Collection("Launcher server")]
    public class ServerTests
    {
        /// <summary>
        /// The launcher key as 32 uppercase hex digits without hyphens, the form the requests carry
        /// in productGuid.
        /// </summary>
        private static readonly string LauncherHex = Config.LauncherKey.ToString("N").ToUpper();
        private readonly LauncherServerFixture _server;
        private readonly IServerService _service;
        private readonly IAuthService _auth;

        public ServerTests(LauncherServerFixture server)
        {
            _server = server;
            Setting.InitializeSettings();
            Setting.User.Proxy.UseProxy = false;
            Setting.User.Proxy.CreateWebProxy();
            Setting.User.LogIn.KeepMeLoggedIn = false;
            Setting.Session.LauncherIsBeta = false;
            _service = Injection.Resolve<IServerService>();
            // Initialize runs only when the resolved service reports that it has not run yet.
            if (!_service.Initialized) _service.Initialize();
            _auth = Injection.Resolve<IAuthService>();
            _auth.LogOut();
        }

        [Fact]
        public void Update_check_gets_the_launchers_version_and_an_unknown_products_error()
        {
            // The expected version comes from the fixture's own data: the launcher's product entry
            // and the release for this OS.
            var launcher = _server.Data["products"].Single(p => new Guid((string)p["guid"]) == Config.LauncherKey);

            var version = _service.LauncherLastVersion();
            // A new random GUID matches no product, which the client reports as ErrorType.Unknown
            // with no version.
            var unknown = _service.LastVersion(Guid.NewGuid());

            // The version check ends without an error, so its reply is accepted, unlike the
            // replies in the other tests.
            Assert.Equal(ErrorType.None, version.Error);
            Assert.Equal(new Version((string)launcher["versions"][Config.OS]["release"]), version.Version);
            Assert.Equal(ErrorType.Unknown, unknown.Error);
            Assert.Null(unknown.Version);
        }

        [Fact]
        public void Sign_in_sends_the_typed_credentials_and_stays_logged_out_on_the_unsigned_reply()
        {
            var result = _service.Authenticate("tester@example.test", "tester-pass");

            var credentials = _server.Received("authenticate")["credentials"];
            Assert.Equal("tester@example.test", (string)credentials["email"]);
            Assert.Equal("tester-pass", (string)credentials["password"]);
            Assert.Equal(ErrorType.ServerUnavailable, result.Error);
            Assert.False(_auth.IsLogIn);
            // An empty email throws with the localized EMPTY_LOGIN text instead of returning an
            // error result.
            Assert.Equal(Langs.Str["EMPTY_LOGIN"], Assert.Throws<Exception>(() => _service.Authenticate("", "tester-pass")).Message);
        }

        [Fact]
        public void Saved_sign_in_and_sync_send_the_held_stamp_and_take_nothing_from_the_refused_replies()
        {
            string stamp = Guid.NewGuid().ToString("N");
            // Logs in locally with a fresh stamp, so the assertions can tell that each request
            // carries this exact one.
            _auth.LogIn(stamp, "tester@example.test");

            var authorise = _service.Authorise();
            var products = _service.Products();
            var account = _service.Account();

            // authorize carries the stamp in request.object; products and account carry it in
            // request.auth.
            Assert.Equal(stamp, (string)_server.Received("authorize")["request"]["object"]["stamp"]);
            Assert.Equal(stamp, (string)_server.Received("products")["request"]["auth"]["stamp"]);
            Assert.Equal(stamp, (string)_server.Received("account")["request"]["auth"]["stamp"]);
            Assert.Equal(ErrorType.ServerUnavailable, authorise.Error);
            Assert.Equal(ErrorType.ServerUnavailable, products.Error);
            Assert.Equal(ErrorType.ServerUnavailable, account.Error);
            Assert.Null(products.Apps);
            Assert.Null(account.Username);
            // The refused replies neither fill the results nor log the user out.
            Assert.True(_auth.IsLogIn);
        }

        [Fact]
        public void Licence_is_refused_and_leaves_the_session_user_unset()
        {
            // A known value, used to check that the refused licence reply does not overwrite the
            // session user.
            Setting.Session.UserId = 7;

            var license = _service.License();

            Assert.Equal(LauncherHex, (string)_server.Received("license")["request"]["productGuid"]);
            // A refused licence gives UserId -3, and its Error holds the enum name as a string
            // rather than an ErrorType value.
            Assert.Equal(-3, license.UserId);
            Assert.Equal(nameof(ErrorType.ServerUnavailable), license.Error);
            Assert.Null(license.Key);
            Assert.Equal(7, Setting.Session.UserId);
        }

        [Fact]
        public void Launcher_error_reaches_the_stand_in_with_the_launcher_prefix_when_logged_out()
        {
            string message = "failure " + Guid.NewGuid();

            _service.LauncherError(message);

            var request = _server.Received("error")["request"];
            // The message follows a "[FROM LAUNCHER]" line. While logged out, stamp and hwid are
            // both "-1".
            Assert.Equal("[FROM LAUNCHER]" + Environment.NewLine + message, (string)request["errorData"]["value"]);
            Assert.Equal("-1", (string)request["auth"]["stamp"]);
            Assert.Equal("-1", (string)request["auth"]["hwid"]);
            Assert.Equal(LauncherHex, (string)request["productGuid"]);
        }

        [Fact]
        public void Device_data_and_launch_analytics_reach_the_stand_in_with_the_device_values()
        {
            var device = new DeviceModel
            {
                MachineName = "TEST-PC", OsVersion = new Version(10, 0, 19045), OsArchitecture = "64-bit", OsName = "Windows 10 Pro",
                DotNetVersions = "4.8", DisplayWidth = 1920, DisplayHeight = 1080, ProcessorFullName = "Test CPU", MemorySize = 16384,
                SystemDiskTotalSize = 512, SystemDiskAvailableFreeSpace = 128
            };

            _service.DeviceDataModel(device);
            _service.LauncherAnalytics(device.GetDeviceHash());

            var data = _server.Received("deviceData")["request"]["deviceData"];
            Assert.Equal(device.GetDeviceHash(), (string)data["hash"]);
            Assert.Equal("TEST-PC", (string)data["machineName"]);
            // os is built from the major and minor parts of OsVersion, not from OsName, and
            // numbers are sent as strings.
            Assert.Equal("Windows 10.0", (string)data["os"]);
            Assert.Equal("1920", (string)data["displayWidth"]);
            Assert.Equal("Test CPU", (string)data["processorFullname"]);
            var analytics = _server.Received("launcherAnalytics")["request"];
            Assert.Equal(device.GetDeviceHash(), (string)analytics["deviceHash"]);
            Assert.Equal(LauncherHex, (string)analytics["productGuid"]);
        }

        [Fact]
        public void Internet_state_is_connected_with_the_stand_in_up_and_server_unavailable_with_it_stopped()
        {
            var web = Injection.Resolve<IWebService>();

            // up is taken before the stop but checked after the finally block, so the fixture is
            // running again even if the offline check fails.
            var up = web.GET_InternetState();
            _server.Stop();
            try
            {
                var down = web.GET_InternetState();
                Assert.Equal(ErrorType.ServerUnavailable, down.Error);
            }
            finally
            {
                _server.Start();
            }

            Assert.True(up.HasInternetConnection);
            Assert.Equal(ErrorType.None, up.Error);
        }

        [Fact]
        public void A_wrong_soap_password_gives_an_error_result_not_an_exception()
        {
            _server.Stop();
            // Restarts the fixture with a different SOAP password. The calls then return
            // ServerUnavailable results instead of throwing.
            _server.Start("--Soap:Password=another-password");
            try
            {
                var license = _service.License();
                var version = _service.LauncherLastVersion();

                Assert.Equal(-3, license.UserId);
                Assert.Equal(nameof(ErrorType.ServerUnavailable), license.Error);
                Assert.Equal(ErrorType.ServerUnavailable, version.Error);
                Assert.Null(version.Version);
            }
            finally
            {
                // Restarted with no arguments, so the remaining tests see the default password.
                _server.Stop();
                _server.Start();
            }
        }
    }
}
