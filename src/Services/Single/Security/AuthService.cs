/*
 * Keeps the launcher's login state: a stamp and an email are held in memory and can be stored in
 * the app settings, encrypted with a key derived from the machine fingerprint. Initialize restores
 * both values from settings at startup. LogIn sets them and then either stores or wipes the saved
 * copy, depending on the user's keep-logged-in choice. LogOut wipes the settings and empties the
 * session file. Assigning Stamp drives IsLogIn, which raises IsLogInChanged only on a real change.
 * SaveSession works only after login and writes account details, encrypted under a fresh key that
 * is itself encrypted with the vendor RSA public key, to the same session file the products read.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using System.Security.Cryptography;
using JalriRen.Components.Helpers;
using JalriRen.Models.Single.Settings.App;
using JalriRen.Services.Single.JSON;
using JalriRen.Services.Single.Common;
using JalriRen.Models.Single.Settings.User;

namespace JalriRen.Services.Single.Security
{
    internal sealed class AuthService : IAuthService
    {
        #region constructor

        public AuthService(IEncryptService encryptService, IFingerPrintService fingerPrintService, IJsonSerializeService jsonService, IPathService pathService)
        {
            _encryptService = encryptService;
            _fingerPrintService = fingerPrintService;
            // _s caches Setting.App.Auth at construction, so reads and writes of the stored Stamp,
            // Email and Key go through this reference.
            _s = Setting.App.Auth;
            _pathService = pathService;
            _jsonService = jsonService;
        }

        #endregion

        #region variable

        private readonly IEncryptService _encryptService;
        private readonly IFingerPrintService _fingerPrintService;
        private readonly AuthSettings _s;
        private readonly IPathService _pathService;
        private readonly IJsonSerializeService _jsonService;
        private string _stamp;
        private bool _isLogIn;

        #endregion

        #region interface

        public event Action<bool> IsLogInChanged;

        public void Initialize()
        {
            // An empty Key means nothing was stored, either because LogIn ran without
            // keep-logged-in or because ClearData ran. Startup then stays logged out and raises no
            // event.
            if (String.IsNullOrWhiteSpace(_s.Key))
            {
                return;
            }
            try
            {
                // key comes from this machine's fingerprint, and testKey is the per-login value
                // that LogIn stored as hex. Both are needed to reverse EncryptoString.
                byte[] key = GetKey();
                byte[] testKey = Hex.ToBytes(_s.Key);

                if (String.IsNullOrWhiteSpace(_s.Stamp) == false)
                {
                    Stamp = DecryptString(_s.Stamp, key, testKey);
                }

                if (String.IsNullOrWhiteSpace(_s.Email) == false)
                {
                    Email = DecryptString(_s.Email, key, testKey);
                }
            }
            catch (Exception)
            {
                // Any failure here, such as bad Base64, a different machine fingerprint or corrupt
                // settings, wipes and saves the stored auth so the next start does not retry the
                // same data. Setting Stamp to null also forces IsLogIn to false.
                ClearData();
                Stamp = null;
                Email = null;
            }
        }

        public bool IsLogIn
        {
            get => _isLogIn;
            set
            {
                // Events fire only on real transitions, so calling LogIn twice in a row raises
                // IsLogInChanged once.
                if (_isLogIn != value)
                {
                    _isLogIn = value;
                    if (IsLogInChanged != null) IsLogInChanged(_isLogIn);
                }
            }
        }

        public void LogIn(string stamp, string email)
        {
            if (String.IsNullOrWhiteSpace(stamp))
            {
                throw new Exception("Параметр stamp не может быть нулевой ссылкой (Nothing в Visual Basic)");
            }
            if (String.IsNullOrWhiteSpace(email))
            {
                throw new Exception("Параметр email не может быть нулевой ссылкой (Nothing в Visual Basic)");
            }

            // Assigning Stamp flips IsLogIn and raises the event before the stored copy is
            // written, so handlers can run while settings still hold the previous values.
            Stamp = stamp;
            Email = email;

            if (Setting.User.LogIn.KeepMeLoggedIn)
            {
                byte[] key = GetKey();
                // A fresh value is created on every login, so ciphertext from an earlier login
                // cannot be read with the new Key. For that reason Stamp, Key and Email are
                // rewritten together and saved.
                byte[] testKey = _encryptService.Create().Item2;

                _s.Stamp = EncryptoString(stamp, key, testKey);
                _s.Key = Hex.FromBytes(testKey);
                _s.Email = EncryptoString(email, key, testKey);

                Setting.App.Save();
            }
            else
            {
                // Without keep-logged-in, credentials stored earlier are wiped, so the next
                // Initialize finds an empty Key and returns at once.
                ClearData();
            }
        }

        public void LogOut()
        {
            ClearData();

            // Setting Stamp to null turns IsLogIn false and raises IsLogInChanged if the user was
            // logged in.
            Stamp = null;
            string path = GetFolder();

            // After logout the session file exists and is empty, so the products no longer find a
            // stamp in it. Write errors are ignored so that logout itself never fails.
            try
            {
                File.WriteAllText(path, String.Empty);
            }
            catch (Exception)
            {
            }
        }

        public string Stamp
        {
            get => _stamp;
            private set
            {
                _stamp = value;
                IsLogIn = String.IsNullOrWhiteSpace(_stamp) == false;
            }
        }

        public string Email { get; private set; }

        public void SaveSession(string settingsFolder)
        {
            // _isLogIn is true only while Stamp is non-blank, so this requires a successful LogIn
            // or Initialize first.
            if (_isLogIn == false)
            {
                throw new ArgumentNullException("Сохранять информацию о пользователе можно только после авторизации");
            }
            if (String.IsNullOrWhiteSpace(settingsFolder) == true)
            {
                throw new Exception("Передайте путь к папке настроек");
            }

            string path = GetFolder();
            AccountInfo data = new AccountInfo()
            {
                MachineName = Environment.MachineName,
                FilePath = path,
                UserName = Environment.UserName,
                SettingsFolder = settingsFolder,
                Stamp = Stamp,
                HWID = _fingerPrintService.HWID,
                TrialHWID = _fingerPrintService.HWID,
                LauncherLanguage = Setting.User.General.Language,
                LauncherIsBeta = Setting.Session.LauncherIsBeta,
                Proxy = Setting.User.Proxy,
            };

            // A new pair is made on each call; Item1 and Item2 act as key and IV when encrypting
            // the JSON body.
            var rsaTuple = _encryptService.Create();
            byte[] key = rsaTuple.Item1;
            byte[] iv = rsaTuple.Item2;

            var rsaKeyInfo = new Session()
            {
                Body = Convert.ToBase64String(_encryptService.EncryptStringToBytes(JsonConvert.SerializeObject(data), key, iv)),
            };
            // Passing true to Encrypt selects OAEP padding. Only the holder of the private key
            // that matches Config.VendorPublicKey can recover the values needed to decrypt Body.
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(Config.VendorPublicKey);
                rsaKeyInfo.IV = Convert.ToBase64String(rsa.Encrypt(key, true));
                rsaKeyInfo.Key = Convert.ToBase64String(rsa.Encrypt(iv, true));
            }

            // The loop makes at most three attempts (errorCount 0, 1, 2) with a short pause
            // between them, for example when a reader briefly locks the file. After the third
            // failure the method returns without error and the old file content stays.
            int errorCount = 0;
            while (errorCount <= 2)
            {
                try
                {
                    _jsonService.SerializeToFile(path, rsaKeyInfo);
                    break;
                }
                catch (Exception)
                {
                    Thread.Sleep(234);
                    errorCount++;
                }
            }
        }

        #endregion

        #region function

        private string GetFolder()
        {
            // SaveSession and LogOut share this path, so logout empties the very file that
            // sessions are written to.
            return _pathService.GetLauncherSettingPath("b.dat", true);
        }

        private string DecryptString(string value, byte[] key, byte[] tempKey)
        {
            if (String.IsNullOrWhiteSpace(value))
                throw new ArgumentException("Параметр value не может быть нулевой ссылкой (Nothing в Visual Basic)");
            if (key == null || key.Length == 0)
                throw new Exception("Параметр key не может быть нулевой ссылкой (Nothing в Visual Basic)");
            if (tempKey == null || tempKey.Length == 0)
                throw new Exception("Параметр tempKey не может быть нулевой ссылкой (Nothing в Visual Basic)");

            // value must be Base64 from EncryptoString. Otherwise FromBase64String throws
            // FormatException, which Initialize catches and handles by clearing the data.
            return _encryptService.DecryptStringFromBytes(Convert.FromBase64String(value), key, tempKey);
        }

        private string EncryptoString(string value, byte[] key, byte[] tempKey)
        {
            if (String.IsNullOrWhiteSpace(value))
                throw new ArgumentException("Параметр value не может быть нулевой ссылкой (Nothing в Visual Basic)");
            if (key == null || key.Length == 0)
                throw new Exception("Параметр key не может быть нулевой ссылкой (Nothing в Visual Basic)");
            if (tempKey == null || tempKey.Length == 0)
                throw new Exception("Параметр tempKey не может быть нулевой ссылкой (Nothing в Visual Basic)");

            // The result is Base64 so it can be kept as a plain string in the settings.
            return Convert.ToBase64String(_encryptService.EncryptStringToBytes(value, GetKey(), tempKey));
        }

        private byte[] GetKey()
        {
            // нужно из-за склейки преобразований для отликчения от кода продукта
            string hwid = _fingerPrintService.StampHWID;
            // Substring(1, 32) skips the first character and takes the next 32, so StampHWID must
            // have at least 33 characters or ArgumentOutOfRangeException is thrown. ASCII
            // characters give exactly 32 bytes.
            string hwidPass = hwid.Substring(1, 32);
            return Encoding.UTF8.GetBytes(hwidPass);
        }

        private void ClearData()
        {
            // Reset and Save go together so the cleared state reaches disk. LogIn, LogOut and a
            // failed Initialize all rely on this.
            Setting.App.Auth.Reset();
            Setting.App.Save();
        }

        /// <summary>
        /// AccountInfo is the payload serialized into Session.Body. The short JsonProperty names
        /// are the file format readers expect, so changing them breaks compatibility.
        /// </summary>
        private sealed class AccountInfo
        {
            /// <summary>
            /// Имя машины пользователя
            /// </summary>
            [JsonProperty("M")]
            public string MachineName { get; set; }
            /// <summary>
            /// Расположение файла сессии
            /// </summary>
            [JsonProperty("FP")]
            public string FilePath { get; set; }
            [JsonProperty("U")]
            public string UserName { get; set; }
            [JsonProperty("F")]
            public string SettingsFolder { get; set; }
            [JsonProperty("S")]
            public string Stamp { get; set; }
            [JsonProperty("H")]
            public string HWID { get; set; }
            [JsonProperty("T")]
            public string TrialHWID { get; set; }
            [JsonProperty("Lang")]
            public string LauncherLanguage { get; set; }
            [JsonProperty("IsBeta")]
            public bool LauncherIsBeta { get; set; }
            [JsonProperty("P")]
            public ProxySettings Proxy { get; set; }
        }

        /// <summary>
        /// Session is the outer JSON written to the session file, and each of its three values is a
        /// Base64 string.
        /// </summary>
        private sealed class Session
        {
            [JsonProperty("I")]
            public string IV { get; set; }
            /// <summary>
            /// Ключ, зашифрованный открытым ключом
            /// </summary>
            [JsonProperty("K")]
            public string Key { get; set; }
            /// <summary>
            /// Сериализованные данные
            /// </summary>
            [JsonProperty("B")]
            public string Body { get; set; }
        }

        private class Setting_V1
        {
            [JsonProperty("Stamp")]
            public string Stamp { get; set; }
            [JsonProperty("Key")]
            public string IV { get; set; }
            [JsonProperty("LogInEmail")]
            public string Email { get; set; }
        }

        #endregion
    }
}
