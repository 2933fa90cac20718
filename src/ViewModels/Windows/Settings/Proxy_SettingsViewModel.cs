/*
 * Backs the proxy settings page by mapping Setting.User.Proxy onto bindable properties, validating
 * the host through IDataErrorInfo, and on Save writing the values back and rebuilding the web
 * proxy. The password is never held in a field; it is read from and written to a RadPasswordBox
 * that the view hands over through SetPasswordBox, so that call must come before the Password
 * property is used. Load and Save end with StoreSettings, and Save applies the proxy through
 * Setting.User.SetWebProxy only when HasSettingsChanged reports a difference.
 */
using System;
using System.ComponentModel;
using JalriRen.Consts;
using JalriRen.Models.Single.Settings.User;
using JalriRen.Properties;
using Telerik.Windows.Controls;

namespace JalriRen.ViewModels.Windows.Settings
{
    internal sealed class Proxy_SettingsViewModel : BaseSettingsViewModel, IDataErrorInfo
    {
        /// <summary>
        /// Stays null until SetPasswordBox is called; Password reads and writes it directly, so it
        /// must be set first.
        /// </summary>
        private RadPasswordBox _passwordBox;
        private bool _useProxy;
        private string _hostOrIP;
        private int _port;
        private string _login;
        private System.Windows.Controls.TextBlock _info;

        public Proxy_SettingsViewModel()
            => SetCultureChanged();

        /// <summary>
        ///     Связать элемент ввода пароля с моделью <br />
        /// </summary>
        public void SetPasswordBox(RadPasswordBox passwordBox)
        {
            _passwordBox = passwordBox
                           ?? throw new ArgumentNullException();

            // Fills the box with the stored password as soon as it is attached, since
            // ApplyProxySettings skips the password while no box exists.
            Password = Setting.User.Proxy.Password;
        }

        #region Public properties

        public bool UseProxy
        {
            get => _useProxy;
            set => SetProperty(ref _useProxy, value, nameof(UseProxy));
        }

        public string HostOrIP
        {
            get => _hostOrIP;
            set => SetProperty(ref _hostOrIP, value, nameof(HostOrIP));
        }

        public int Port
        {
            get => _port;
            set
            {
                // Values outside the TCP port range 1 to 65535 fall back to ScanConsts.ProxyPort;
                // e.g. 0 or 70000 become that default, while 8080 is kept.
                var p = value is >= 1 and <= 65535
                    ? value
                    : ScanConsts.ProxyPort;

                SetProperty(ref _port, p, nameof(Port));
            }
        }

        public string Login
        {
            get => _login;
            set => SetProperty(ref _login, value, nameof(Login));
        }

        public string Password
        {
            get => _passwordBox.Password;
            set => _passwordBox.Password = value;
        }

        public System.Windows.Controls.TextBlock Info
        {
            get => _info;
            private set => SetProperty(ref _info, value, nameof(Info));
        }

        /// <summary>
        /// No object-level error is reported; validation happens per property through the indexer.
        /// </summary>
        public string Error => string.Empty;

        public string this[string columnName] => Error_Get(columnName);

        #endregion Public properties

        #region Public functions

        /// <summary>
        /// Rebuilds the info text from the resource, which resolves in the current UI culture; the
        /// constructor calls it so Info is set from the start.
        /// </summary>
        public override void SetCultureChanged()
            => Info = CreateLinkedTextBlock(Resources.Settings_Proxy_XamlContent_Info);

        public override void Load()
        {
            var settings = Setting.User.Proxy;

            ApplyProxySettings(settings);
            StoreSettings(settings);
        }

        public void ApplyProxySettings(ProxySettings ps)
        {
            if (ps is null)
            {
                throw new ArgumentNullException(nameof(ps));
            }

            UseProxy = ps.UseProxy;
            HostOrIP = ps.HostOrIP;
            Port = ps.Port;
            Login = ps.Login;

            // Load can run before the view supplies the password box; in that case SetPasswordBox
            // fills the password later.
            if (_passwordBox is null)
            {
                return;
            }

            Password = ps.Password;
        }

        public override void Reset()
        {
            // A new ProxySettings supplies the defaults, including the password when a box is
            // attached; nothing is persisted until Save runs.
            var ps = new ProxySettings();
            ApplyProxySettings(ps);
        }

        public override bool Save()
        {
            var ps = Setting.User.Proxy;

            ps.UseProxy = UseProxy;
            // Host, login and password are trimmed only here, so the stored values carry no
            // surrounding spaces while the editable properties keep what was typed.
            ps.HostOrIP = HostOrIP?.Trim();
            ps.Port = Port;
            ps.Login = Login?.Trim();

            ps.Password = Password?.Trim();
            // The proxy object is rebuilt from the new values on every Save, before the change
            // check.
            ps.CreateWebProxy();

            if (!HasSettingsChanged(ps))
            {
                return false;
            }

            Setting.User.SetWebProxy();
            StoreSettings(ps);
            return true;
        }

        #endregion Public functions

        #region Private functions

        private string Error_Get(string columnName)
        {
            string str;

            // With the proxy turned off nothing is validated, so any column yields no error.
            if (!UseProxy)
            {
                return string.Empty;
            }

            // Only the HostOrIP column is expected; any other column name passed in while the
            // proxy is on throws.
            if (!columnName.Contains("HostOrIP"))
            {
                throw new InvalidOperationException();
            }

            var host = HostOrIP?.Trim();
            if (string.IsNullOrWhiteSpace(host))
            {
                // An empty or whitespace host is not flagged as an error.
                return string.Empty;
            }

            // Не пустой, но не валидное значение
            if (Uri.CheckHostName(host) == UriHostNameType.Unknown)
            {
                str = Resources.Settings_Proxy_Error_TextBlock_HostNameUnknownType;
            }
            else
            {
                str = string.Empty;
            }

            return str;
        }

        #endregion Private functions
    }
}
