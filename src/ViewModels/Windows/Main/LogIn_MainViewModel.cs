/*
 * Backs the log-in view: it holds the email, the keep-logged-in choice and a reference to the
 * view's password box, and hands the credentials to the main module once they pass checks. The
 * view must pass in its password box through SetPasswordBox before the log-in command runs,
 * because the password is read from that control rather than bound. Email format is checked
 * through IDataErrorInfo. Failures are shown by replacing ErrorState with a new instance built
 * from an ErrorType. The keep-logged-in choice goes to a callback that writes it to user settings
 * and saves them. The two URL commands only log an analytics event and open a link from resources.
 */
using JalriRen.Types;
using JalriRen.ViewModels.Common;
using JalriRen.ViewModels.Windows.Modules;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace JalriRen.ViewModels.Windows.Main
{
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
    internal sealed class LogIn_MainViewModel : BaseViewModel, IDataErrorInfo
    {
        #region Variables/Properties

        private readonly MainModule _mainModule;

        private readonly Regex _emailRegex;

        private RadPasswordBox _passwordBox;

        public event Action LogInCommandInvoked;

        public ICommand LogInCommand { get; }

        public ICommand FogotPasswordUrlCommand { get; }

        public ICommand CreateAccountUrlCommand { get; }

        private string _email;
        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        private bool _keepMeLoggedIn;
        public bool KeepMeLoggedIn
        {
            get => _keepMeLoggedIn;
            set => SetProperty(ref _keepMeLoggedIn, value, nameof(KeepMeLoggedIn), OnKeepMeLoggedInChanged);
        }

        private ErrorState _errorState;
        public ErrorState ErrorState
        {
            get => _errorState;
            private set => SetProperty(ref _errorState, value);
        }

        /// <summary>
        /// No object-level error is ever reported; validation is per property only.
        /// </summary>
        public string Error => string.Empty;

        public string this[string columnName] => Validate(columnName);

        #endregion

        #region Constructors

        public LogIn_MainViewModel(MainModule mainModule)
        {
            _mainModule = mainModule;

            CreateAccountUrlCommand = new RelayCommand(CreateAccountUrlCommand_Execute);
            KeepMeLoggedIn = Setting.User.LogIn.KeepMeLoggedIn;
            LogInCommand = new RelayCommand(LogInCommand_Execute);
            _emailRegex = new Regex(JalriRen.Consts.ScanConsts.Validation_Email);
            FogotPasswordUrlCommand = new RelayCommand(FogotPasswordUrlCommand_Execute);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Lets outside code show an error; calling it with no argument clears the error by setting
        /// None.
        /// </summary>
        public void ReportError(ErrorType errorType = ErrorType.None) => SetError(errorType);

        public void SetPasswordBox(RadPasswordBox passwordBox)
        {
            _ = passwordBox ?? throw new ArgumentNullException(nameof(passwordBox));

            _passwordBox = passwordBox;
        }

        // ErrorState stays null until the first ReportError or attempt, so a culture change before
        // then does nothing.
        public override void SetCultureChanged() => ErrorState?.SetCultureChanged();

        /// <summary>
        /// Order matters: the old error is cleared and subscribers are notified before any check,
        /// so the event fires even when the input is rejected.
        /// </summary>
        private void LogInCommand_Execute(object _)
        {
            LogAnalyticsEvent(nameof(LogInCommand), null);

            // Reset any error label.
            SetError();

            LogInCommandInvoked.SafeInvoke();

            // One of the TextBoxes is empty.
            if (string.IsNullOrWhiteSpace(Email) || string.IsNullOrWhiteSpace(_passwordBox.Password))
            {
                SetError(ErrorType.LogIn_EmptyEmaiOrPassword);
                return;
            }

            // Email has not passed the verification.
            if (!string.IsNullOrEmpty(Validate(nameof(Email))))
                return;

            _mainModule.LogIn(Email, _passwordBox.Password);
        }

        private void FogotPasswordUrlCommand_Execute(object _)
        {
            LogAnalyticsEvent(nameof(FogotPasswordUrlCommand), null);

            GoUrl(Properties.Resources.URL_LogIn_FogotPassword);
        }

        private void CreateAccountUrlCommand_Execute(object _)
        {
            LogAnalyticsEvent(nameof(CreateAccountUrlCommand), null);

            GoUrl(Properties.Resources.URL_LogIn_CreateAccount);
        }

        private void OnKeepMeLoggedInChanged(bool keepMeLoggedIn)
        {
            Setting.User.LogIn.KeepMeLoggedIn = keepMeLoggedIn;
            Setting.User.Save();
        }

        private string Validate(string columnName)
        {
            // Any column other than Email throws, so only Email may be bound with validation
            // enabled.
            if (columnName != nameof(Email))
                throw new NotSupportedException();

            if (string.IsNullOrWhiteSpace(Email))
                return string.Empty;

            if (!_emailRegex.IsMatch(Email.ToLower()))
                return Properties.Resources.LogIn_Error_TextBlock_NotValidEmail;

            return string.Empty;
        }

        /// <summary>
        /// A new instance is always assigned, so a change notification is raised even when the type
        /// repeats.
        /// </summary>
        private void SetError(ErrorType errorType = ErrorType.None) => ErrorState = new ErrorState(errorType);

        #endregion
    }
}
