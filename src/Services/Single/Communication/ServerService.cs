/*
 * Wraps every call this client makes to a licensing SOAP service: fetching a license, logging in,
 * re-authorising, listing products, reporting analytics, device data and errors, and querying the
 * latest version. Nearly every call follows the same path: build an HTTPS client with
 * GetSoapClient, create a Security object whose random nonce goes out in the request, close the
 * client, then check that the response field decodes to that same nonce. A failed call is aborted
 * and turned into an ErrorType on the returned model. A server-side error string is mapped through
 * GetError and ParseErrorType. Initialize should run first so the fingerprint and auth services
 * are ready before HWID and Stamp are read.
 */
using Newtonsoft.Json;
using JalriRen.Components.Helpers;
using JalriRen.Consts;
using JalriRen.Models.Single.Common;
using JalriRen.Models.Single.Communication;
using JalriRen.Models.Web;
using JalriRen.Services.Single.Security;
using JalriRen.Services.Web;
using JalriRen.Types;
using JalriRen.WCF;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;

namespace JalriRen.Services.Single.Communication
{
    /// <summary>
    /// Each public method builds and returns its own result model and reports failures through its
    /// Error property, so callers test that property rather than catching exceptions. The
    /// exceptions are the argument checks, which throw.
    /// </summary>
    internal sealed class ServerService : IServerService
    {
        /// <summary>
        /// Supplies the key-exchange material and the symmetric encryption used for the login
        /// payload in Authenticate.
        /// </summary>
        private readonly IEncryptService _encryptService;
        /// <summary>
        /// Source of the HWID that goes with the license, authentication, product and auth-block
        /// requests.
        /// </summary>
        private readonly IFingerPrintService _fingerPrintService;
        /// <summary>
        /// Holds the session stamp that GetAuth reads. Authenticate logs into it after a successful
        /// login.
        /// </summary>
        private readonly IAuthService _authService;
        /// <summary>
        /// Reports internet state, which TranslateException uses to choose between a connectivity
        /// error and ServerUnavailable.
        /// </summary>
        private readonly IWebService _webService;

        public bool Initialized { get; private set; }

        public ServerService(IEncryptService encryptService, IFingerPrintService fingerPrintService, IAuthService authService, IWebService webService)
        {
            _encryptService = encryptService;
            _fingerPrintService = fingerPrintService;
            _authService = authService;
            _webService = webService;
        }

        /// <summary>
        /// The fingerprint service is initialised before the auth service. Initialized becomes true
        /// only after both return without throwing.
        /// </summary>
        public void Initialize()
        {
            _fingerPrintService.Initialize();
            _authService.Initialize();

            Initialized = true;
        }
        /// <summary>
        /// Tries a short 5 s request first and retries once with a 2 min timeout only if the first
        /// attempt set an error. The user id is copied into the session only when it is zero or
        /// greater, so the negative markers -1 to -4 from the private overload never overwrite a
        /// stored id.
        /// </summary>
        public LicenseModel License()
        {
            LicenseModel license = License(5000);

            if (!license.Error.IsEmpty())
                license = License(120000);

            if (license.UserId >= 0)
                Setting.Session.UserId = license.UserId;

            return license;
        }
        /// <summary>
        /// pf is a timeout in milliseconds that is passed to GetSoapClient. UserId carries the
        /// outcome: the server's id on success, -1 when the server returns 0, -2 with no internet,
        /// -3 when the server is unreachable but the internet works, and -4 on a licence error.
        /// </summary>
        private LicenseModel License(int pf)
        {
            LicenseModel model = new LicenseModel();

            LicenseResult result;
            using (SelviViaSoapClient soapClient = GetSoapClient(pf))
            {
                try
                {
                    using (Security security = new Security())
                    {
                        // The launcher's own GUID is sent as 32 uppercase hex digits. The client
                        // is closed before the signature check, so a nonce mismatch still ends in
                        // the catch below.
                        result = soapClient.GetLicense(GetAuth(security), _fingerPrintService.HWID, ToHex(Config.LauncherKey));
                        soapClient.Close();
                        security.VerifySignature(result.response, true);
                    }
                }
                catch (Exception ex)
                {
                    soapClient.Abort();

                    // This block does not call TranslateException. It queries a new WebService
                    // directly and sets its own UserId codes alongside the error name.
                    if (new WebService().GET_InternetState().HasInternetConnection)
                    {
                        model.Error = nameof(ErrorType.ServerUnavailable);
                        model.UserId = -3;
                    }
                    else
                    {
                        model.Error = nameof(ErrorType.InternetConnectionFailure);
                        model.UserId = -2;
                    }

                    return model;
                }
            }

            if (result.userId == 0) { model.UserId = -1; }
            else { model.UserId = result.userId; }

            // A key is taken only when the server reports no error type. Otherwise the key stays
            // unset and UserId is overwritten with -4, even if a real id was read just above.
            if (result.errorMessage == null || result.errorMessage.ErrorType.IsEmpty())
                model.Key = result.key;
            else
            {
                model.Error = nameof(ErrorType.LicenseError);
                model.UserId = -4;
            }

            return model;
        }

        /// <summary>
        /// Works in two round trips: fetch a key, then send the credentials as JSON encrypted with
        /// that key. Empty email or password throws before any network call, with a localised
        /// message.
        /// </summary>
        public ResultModel Authenticate(string email, string password)
        {
            if (email.IsEmpty()) throw new Exception(Langs.Str["EMPTY_LOGIN"]);
            if (password.IsEmpty()) throw new Exception(Langs.Str["EMPTY_PASSWORD"]);

            ResultModel model = new ResultModel();

            string json = JsonConvert.SerializeObject(new User_JSON(email, password));

            string key;
            using (SelviViaSoapClient keySoapClient = GetSoapClient())
            {
                try
                {
                    // The key is a separate request with no nonce check. Its UTF-8 bytes become
                    // the encryption key for the payload below.
                    key = keySoapClient.GetKey().key;
                    keySoapClient.Close();
                }
                catch (Exception keyException)
                {
                    keySoapClient.Abort();
                    TranslateException(model, keyException);
                    return model;
                }
            }

            // The second item of a fresh Create() is used as the extra encryption input. It is
            // also sent to the server as hex, so the server receives it alongside the ciphertext.
            byte[] request = _encryptService.Create().Item2;
            byte[] encrypted = _encryptService.EncryptStringToBytes(json, Encoding.UTF8.GetBytes(key), request);

            AuthenticateResult result;
            using (SelviViaSoapClient soapClient = GetSoapClient())
            {
                try
                {
                    using (Security security = new Security())
                    {
                        result = soapClient.RequestAuthentication(Convert.ToBase64String(encrypted), _fingerPrintService.HWID, Hex.ToString(request), HwidManager.GetHash(), security.Version, security.Request, Config.OS);
                        soapClient.Close();
                        security.VerifySignature(result.response, true);
                    }
                }
                catch (Exception ex)
                {
                    soapClient.Abort();
                    TranslateException(model, ex);
                    return model;
                }
            }

            // extended is true here, so OverHwidLimit is reported as HwidLimit instead of a
            // generic authorise error. LogIn runs only when no error came back.
            if (!GetError(result.errorMessage, model, true))
                _authService.LogIn(result.stamp, email);

            return model;
        }
        /// <summary>
        /// Re-validates the current session (stamp, HWID, hash) with the server. It changes nothing
        /// locally except the model's Error.
        /// </summary>
        public ResultModel Authorise()
        {
            ResultModel model = new ResultModel();

            AuthoriseResult result;
            using (SelviViaSoapClient soapClient = GetSoapClient())
            {
                try
                {
                    using (Security security = new Security())
                    {
                        result = soapClient.RequestAuthorization(GetAuth(security), HwidManager.GetHash());
                        soapClient.Close();
                        security.VerifySignature(result.response, true);
                    }
                }
                catch (Exception ex)
                {
                    soapClient.Abort();
                    TranslateException(model, ex);
                    return model;
                }
            }

            GetError(result.errorMessage, model, true);

            return model;
        }
        /// <summary>
        /// Apps is filled only on success. On any error it keeps whatever AppAppsResultModel
        /// initialises it to.
        /// </summary>
        public AppsResultModel Products()
        {
            AppsResultModel model = new AppsResultModel();

            ProductsResult result;
            using (SelviViaSoapClient soapClient = GetSoapClient())
            {
                try
                {
                    using (Security security = new Security())
                    {
                        // The session's beta flag is sent so the server can decide which products
                        // to list.
                        result = soapClient.GetProducts(GetAuth(security), _fingerPrintService.HWID, Setting.Session.LauncherIsBeta);
                        soapClient.Close();
                        security.VerifySignature(result.response, true);
                    }
                }
                catch (Exception ex)
                {
                    soapClient.Abort();
                    TranslateException(model, ex);
                    return model;
                }
            }

            if (!GetError(result.errorMessage, model))
                model.Apps = result.products.Select(x => new AppModel
                (
                    x.guid.ToGuid(), x.hasLicense, x.hadLicense, x.hasTrial, x.daysLeft, x.lastVersion
                )).ToList();

            return model;
        }
        /// <summary>
        /// An empty device hash throws with an empty message. The session record sent is blank
        /// apart from both dates set to the current local time.
        /// </summary>
        public AnalyticsResultModel LauncherAnalytics(string deviceHash)
        {
            if (deviceHash.IsEmpty()) throw new Exception("");
            AnalyticsResultModel model = new AnalyticsResultModel();

            SessionData session = new SessionData()
            {
                version = "",
                startCount = 0,
                value = "",
                target = "",
                language = "",
                dateStart = DateTime.Now,
                dateEnd = DateTime.Now
            };

            LauncherAnalyticsResult analyticsResult;
            using (SelviViaSoapClient soapClient = GetSoapClient())
            {
                try
                {
                    using (Security security = new Security())
                    {
                        analyticsResult = soapClient.SendLauncherAnalytics(GetAuth(security), ToHex(Config.LauncherKey), session, deviceHash);
                        soapClient.Close();
                        security.VerifySignature(analyticsResult.response, true);
                    }
                }
                catch (Exception ex)
                {
                    soapClient.Abort();
                    // The exception is not passed on, which makes no difference because
                    // TranslateException uses only the internet state.
                    TranslateException(model);
                    return model;
                }
            }

            if (!GetError(analyticsResult.errorMessage, model))
                model.NeedSendDeviceData = analyticsResult.sendDeviceData;

            return model;
        }
        /// <summary>
        /// Copies a device snapshot into the service's DeviceData shape and sends it. A null model
        /// throws before any request is made.
        /// </summary>
        public ResultModel DeviceDataModel(DeviceModel deviceModel)
        {
            if (deviceModel is null) throw new Exception("");
            ResultModel model = new ResultModel();

            // Display sizes are narrowed to short, so any value above 32767 does not keep its
            // value. Numeric sizes and versions are sent as strings through ToStr.
            DeviceData requestData = new DeviceData()
            {
                hash = deviceModel.GetDeviceHash(),
                machineName = deviceModel.MachineName,
                os = deviceModel.Os,
                osVersion = deviceModel.OsVersion.ToStr(),
                osName = PlatformHelper.ResolveHostPath(deviceModel.OsName),
                osServicePack = deviceModel.OsServicePack.ToStr(),
                osArchitecture = deviceModel.OsArchitecture,
                dotnetVersions = deviceModel.DotNetVersions,
                displayWidth = (short)deviceModel.DisplayWidth,
                displayHeight = (short)deviceModel.DisplayHeight,
                processorFullname = deviceModel.ProcessorFullName,
                systemDiskTotalSize = deviceModel.SystemDiskTotalSize.ToStr(),
                systemDiskAvailableFreeSpace = deviceModel.SystemDiskAvailableFreeSpace.ToStr(),
                memorySize = deviceModel.MemorySize.ToStr()
            };

            DeviceDataResult deviceDataResult;
            using (SelviViaSoapClient soapClient = GetSoapClient())
            {
                try
                {
                    using (Security security = new Security())
                    {
                        deviceDataResult = soapClient.SendDeviceData(GetAuth(security), requestData);
                        soapClient.Close();
                        security.VerifySignature(deviceDataResult.response, true);
                    }
                }
                catch (Exception ex)
                {
                    soapClient.Abort();
                    TranslateException(model);
                    return model;
                }
            }

            GetError(deviceDataResult.errorMessage, model);

            return model;
        }
        public ResultModel LauncherError(string message) => Error(message, Config.LauncherKey);
        /// <summary>
        /// Reports an error text for a product GUID. When there is no session stamp yet, the report
        /// is still sent with "-1" placeholders for stamp and HWID, and the text is prefixed so it
        /// can be traced to the launcher.
        /// </summary>
        public ResultModel Error(string error, Guid productGuid)
        {
            ResultModel model = new ResultModel();

            ErrorResult errorResult;
            using (SelviViaSoapClient soapClient = GetSoapClient())
            {
                try
                {
                    using (Security security = new Security())
                    {
                        Auth auth = GetAuth(security);

                        if (auth.stamp.IsEmpty())
                        {
                            error = string.Concat("[FROM LAUNCHER]", Environment.NewLine, error);
                            auth.stamp = "-1";
                            auth.hwid = "-1";
                        }

                        errorResult = soapClient.SendError(auth, ToHex(productGuid), new ErrorData() { value = error });
                        soapClient.Close();
                        // Passes false as the second argument, unlike the other calls.
                        // VerifySignature still compares the nonce and throws on a mismatch.
                        security.VerifySignature(errorResult.response, false);
                    }
                }
                catch (Exception ex)
                {
                    soapClient.Abort();
                    TranslateException(model);
                    return model;
                }
            }

            GetError(errorResult.errorMessage, model);

            return model;
        }
        public LastVersionResultModel LauncherLastVersion() => LastVersion(Config.LauncherKey);
        public LastVersionResultModel LastVersion(Guid productGuid)
        {
            LastVersionResultModel model = new LastVersionResultModel();

            LastVersionResult result;
            using (SelviViaSoapClient soapClient = GetSoapClient())
            {
                try
                {
                    result = soapClient.GetLastVersion(ToHex(productGuid), Setting.Session.LauncherIsBeta, Config.OS);
                    soapClient.Close();
                }
                catch (Exception ex)
                {
                    soapClient.Abort();
                    TranslateException(model);
                    return model;
                }
            }

            if (!GetError(result.errorMessage, model))
                model.Version = Version.TryParse(result.version, out Version v) ? v : new Version(0, 0, 0, 0);

            return model;
        }
        /// <summary>
        /// On success copies username, settings folder and the Norritro flag. On error those
        /// properties keep their defaults.
        /// </summary>
        public AccountResultModel Account()
        {
            AccountResultModel model = new AccountResultModel();

            AccountResult result;
            using (SelviViaSoapClient soapClient = GetSoapClient())
            {
                try
                {
                    using (Security security = new Security())
                    {
                        result = soapClient.GetAccount(GetAuth(security));
                        soapClient.Close();
                        security.VerifySignature(result.response, true);
                    }
                }
                catch (Exception ex)
                {
                    soapClient.Abort();
                    TranslateException(model);
                    return model;
                }
            }

            if (!GetError(result.errorMessage, model))
            {
                UserData userData = result.userData;

                model.Username = userData.username;
                model.SettingsFolder = userData.settingsFolder;
                model.IsUserNorritro = userData.isUserNorritro;
            }

            return model;
        }

        /// <summary>
        /// requestTimeout is in milliseconds: one tick is 100 ns, so 10000 ticks make 1 ms, and
        /// 5000 gives a 5 s TimeSpan. Zero means use ScanConsts.RequestTimeout. The same span is
        /// applied to open, send, receive and close.
        /// </summary>
        private SelviViaSoapClient GetSoapClient(int requestTimeout = 0)
        {
            Soap soap = new Soap();

            EndpointAddress endpointAddress = new EndpointAddress(soap.Url);

            // Transport mode means HTTPS. Basic client credentials carry the SOAP login and
            // password from Config on every request.
            BasicHttpBinding httpBinding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
            httpBinding.UseDefaultWebProxy = true;

            if (requestTimeout is 0) requestTimeout = ScanConsts.RequestTimeout;
            TimeSpan timeSpan = new TimeSpan(10000L * requestTimeout);
            httpBinding.CloseTimeout = timeSpan;
            httpBinding.OpenTimeout = timeSpan;
            httpBinding.ReceiveTimeout = timeSpan;
            httpBinding.SendTimeout = timeSpan;

            SelviViaSoapClient selviViaSoapClient = new SelviViaSoapClient(httpBinding, endpointAddress);
            selviViaSoapClient.ClientCredentials.UserName.UserName = soap.Login;
            selviViaSoapClient.ClientCredentials.UserName.Password = soap.Password;

            // Changes the process-wide default proxy on each call, using the user's configured
            // proxy or else the system one. With UseDefaultWebProxy set, the binding picks it up.
            WebRequest.DefaultWebProxy = Setting.User.Proxy.WebProxy ?? WebRequest.GetSystemWebProxy();

            return selviViaSoapClient;
        }
        /// <summary>
        /// Builds the credential block that most requests share. The stamp may be empty before
        /// login, which Error checks. The version and nonce come from the given Security object, so
        /// that object must still be alive when the response is checked.
        /// </summary>
        private Auth GetAuth(Security security) => new Auth()
        {
            stamp = _authService.Stamp,
            hwid = _fingerPrintService.HWID,
            version = security.Version,
            request = security.Request,
            os = Config.OS
        };

        /// <summary>
        /// An error exists only when errorMessage is non-null and its ErrorType is non-empty. The
        /// return value tells the caller whether to skip copying result data.
        /// </summary>
        private bool GetError(ErrorMessage errorMessage, ResultModel model, bool extended = false)
        {
            bool hasError = errorMessage != null && !errorMessage.ErrorType.IsEmpty();
            if (hasError)
                model.Error = ParseErrorType(errorMessage.ErrorType, extended);

            return hasError;
        }
        /// <summary>
        /// Maps server error names to local ErrorType values, with unlisted names becoming Unknown.
        /// The empty-input throw is never reached from GetError, which filters empty names first.
        /// With extended false, OverHwidLimit falls back to LogIn_AuthorizeError.
        /// </summary>
        private ErrorType ParseErrorType(string ty, bool extended)
        {
            if (ty.IsEmpty()) throw new Exception("error");

            if (ty.SameAs("OverHwidLimit"))
            {
                if (extended) return ErrorType.HwidLimit;
                return ErrorType.LogIn_AuthorizeError;
            }
            if (ty.SameAs("SomeError")) return ErrorType.InternalServerError;
            if (ty.SameAs("InvalidUserNamePassword"))
                return ErrorType.LogIn_InvalidCredentials;
            if (ty.SameAs("WrongRequest")) return ErrorType.LogIn_AuthorizeError;
            if (ty.SameAs("AuthorizeError")) return ErrorType.LogIn_AuthorizeError;
            if (ty.SameAs("Blocked")) return ErrorType.LicenseError;

            return ErrorType.Unknown;
        }
        /// <summary>
        /// The exception itself is not inspected. The error comes from the current internet state;
        /// when that reports none, the server was reached but the call failed (as License tells
        /// the two apart), so the model gets ServerUnavailable.
        /// </summary>
        private void TranslateException(ResultModel model, Exception ex = null)
        {
            InternetResult internetResult = _webService.GET_InternetState();
            // A non-zero Error from the web service is treated as a connectivity problem and used
            // as is.
            model.Error = internetResult.Error != 0 ? internetResult.Error : ErrorType.ServerUnavailable;
        }
        /// <summary>
        /// Format "N" gives 32 hex digits without hyphens or braces, uppercased here before
        /// sending.
        /// </summary>
        private static string ToHex(Guid guid) => guid.ToString("N").ToUpper();

        /// <summary>
        /// A per-request nonce: 64 random bytes sent as hex, which the server must return in a form
        /// that the vendor key decodes back to the same bytes. It must be disposed only after
        /// VerifySignature, because Dispose drops the stored bytes.
        /// </summary>
        private sealed class Security : IDisposable
        {
            private byte[] _requestBytes = new byte[64];

            public string Version { get; }
            public string Request { get; }

            public Security()
            {
                using (RNGCryptoServiceProvider randomNumberGenerator = new RNGCryptoServiceProvider())
                    randomNumberGenerator.GetBytes(_requestBytes);
                Request = Hex.ToString(_requestBytes);

                // Sends the entry assembly's version, so it reflects the host executable rather
                // than this library.
                Version = Assembly.GetEntryAssembly().GetName().Version.ToStr();
            }

            /// <summary>
            /// Decodes the hex response with the RSA key from Config.VendorPublicKey and compares
            /// the result byte for byte with the sent nonce. A failed decode or any mismatch
            /// throws, and the calling method treats that like a network failure.
            /// </summary>
            public void VerifySignature(string responseHexString, bool verify = true)
            {
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
                byte[] responseBytes;
                try
                {
                    RSA.FromXmlString(Config.VendorPublicKey);
                    responseBytes = RSA.Decrypt(Hex.ToBytes(responseHexString), false);
                }
                finally
                {
                    // The provider is disposed in finally, so the key object is released even when
                    // the decode throws.
                    RSA.Dispose();
                    RSA = null;
                }

                if (!_requestBytes.SequenceEqual(responseBytes)) throw new SecurityException("wrong request");
            }

            public void Dispose() => _requestBytes = null;
        }
        /// <summary>
        /// Gives read-only access to the endpoint URL and Basic credentials in Config.
        /// </summary>
        private sealed class Soap
        {
            public string Url => Config.SoapURL;
            public string Login => Config.SoapLogin;
            public string Password => Config.SoapPassword;
        }

        /// <summary>
        /// The login payload shape. The JSON field names are fixed to lowercase "email" and
        /// "password" whatever the property names are.
        /// </summary>
        private sealed class User_JSON
        {
            [JsonProperty("email")]
            public string Email { get; }

            [JsonProperty("password")]
            public string Password { get; }

            public User_JSON(string email, string password)
            {
                Email = email;
                Password = password;
            }
        }
    }
}
