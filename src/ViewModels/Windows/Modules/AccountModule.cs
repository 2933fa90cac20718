/*
 * Backs the account area with commands and login state. IsLogIn mirrors IAuthService.IsLogIn: it
 * is read at construction and then updated from the service's IsLogInChanged event through the
 * dispatcher. IsLogOut is kept as its inverse. Sync, log-in and log-out are delegated to
 * MainModule, and their can-execute checks read MainModule.IsSynchronizing. The remaining commands
 * log an analytics event and open a resource URL, or quit the main window.
 */
using JalriRen.Properties;
using JalriRen.Services.Single.Security;
using System.Windows.Input;

namespace JalriRen.ViewModels.Windows.Modules
{
    internal sealed class AccountModule : BaseViewModel
    {
        private readonly MainModule _mainModule;
        private readonly IAuthService _authService;

        public ICommand SyncCommand => _syncCommand;
        public ICommand DashboardUrlCommand => _dashboardUrlCommand;
        public ICommand ProfileUrlCommand => _profileUrlCommand;
        public ICommand SubscriptionsUrlCommand => _subscriptionsUrlCommand;
        public ICommand LicensesUrlCommand => _licensesUrlCommand;
        public ICommand LogInCommand => _logInCommand;
        public ICommand LogOutCommand => _logOutCommand;
        public ICommand ExitCommand => _exitCommand;


        private readonly ICommand
            _syncCommand,
            _dashboardUrlCommand,
            _profileUrlCommand,
            _subscriptionsUrlCommand,
            _licensesUrlCommand,
            _logInCommand,
            _logOutCommand,
            _exitCommand;


        public AccountModule(MainModule mainModule, IAuthService authService) : base()
        {
            this._mainModule = mainModule;
            this._authService = authService;

            this._syncCommand = new RelayCommand(this.Sync_Execute, this.Default_CanExecute);
            this._dashboardUrlCommand = new RelayCommand(this.Dashboard_Execute);
            this._profileUrlCommand = new RelayCommand(this.Profile_Execute);
            this._subscriptionsUrlCommand = new RelayCommand(this.Subscriptions_Execute);
            this._licensesUrlCommand = new RelayCommand(this.Licenses_Execute);

            this._logInCommand = new RelayCommand(this.LogIn_Execute, this.LogIn_CanExecute);
            this._logOutCommand = new RelayCommand(this.LogOut_Execute, this.LogOut_CanExecute);
            this._exitCommand = new RelayCommand(this.Exit_Execute);

            // The handler is attached before the current value is read, so a change reported after
            // this point is not lost between the read and the subscription.
            this._authService.IsLogInChanged += this.AuthService_IsLogInChanged;
            this.IsLogIn = _authService.IsLogIn;
            // Called directly so that IsLogOut matches the starting state without relying on the
            // setter's callback. If the service reports false, IsLogIn keeps its default and
            // IsLogOut becomes true here.
            this.UpdateIsLogOut(this.IsLogIn);
        }


        private bool _isLogIn;
        public bool IsLogIn
        {
            get => this._isLogIn;
            // UpdateIsLogOut is handed to SetProperty as a callback, which keeps IsLogOut the
            // inverse of IsLogIn when the value is set. Setting IsLogIn to true, for example, sets
            // IsLogOut to false.
            private set => SetProperty(ref this._isLogIn, value, nameof(IsLogIn), this.UpdateIsLogOut);
        }

        private bool _isLogOut;
        public bool IsLogOut
        {
            get => this._isLogOut;
            private set => SetProperty(ref this._isLogOut, value);
        }

        /// <summary>
        /// Read from the auth service on every get rather than stored in this view model.
        /// </summary>
        public string Email => _authService.Email;


        private void Sync_Execute(object commandData)
        {
            LogAnalyticsEvent();
            _mainModule.RefreshSession();
        }

        private void Dashboard_Execute(object obj)
        {
            LogAnalyticsEvent();
            GoUrl(Resources.URL_Main_Account_Dashboard);
        }

        private void Profile_Execute(object obj)
        {
            LogAnalyticsEvent();
            GoUrl(Resources.URL_Main_Account_ProfileUrl);
        }

        private void Subscriptions_Execute(object obj)
        {
            LogAnalyticsEvent();
            GoUrl(Resources.URL_Main_Account_Subscriptions);
        }

        private void Licenses_Execute(object obj)
        {
            LogAnalyticsEvent();
            GoUrl(Resources.URL_Main_Account_Licenses);
        }

        private void LogIn_Execute(object commandData)
        {
            LogAnalyticsEvent();
            // Only shows the sign-in page through the main module; this method does not call the
            // auth service itself.
            _mainModule.ShowLogInPage();
        }

        private void LogOut_Execute(object commandData)
        {
            LogAnalyticsEvent();
            // The main module logs out through the auth service and shows the sign-in page; this
            // method does not call the auth service itself.
            _mainModule.LogOut();
        }

        private void Exit_Execute(object commandData)
        {
            LogAnalyticsEvent();
            GetMainWindow().Quit();
        }

        private void UpdateIsLogOut(bool isLogIn)
        {
            IsLogOut = !isLogIn;
        }


        /// <summary>
        /// Used only by the sync command, which stays unavailable while the main module is
        /// synchronizing.
        /// </summary>
        private bool Default_CanExecute(object commandData)
        {
            return (!_mainModule.IsSynchronizing);
        }

        private bool LogIn_CanExecute(object commandData)
        {
            // Reads the backing field. Not logged in and not synchronizing gives true; logged in,
            // or in the middle of a sync, gives false. LogOut_CanExecute is the mirror image.
            return !_isLogIn && !_mainModule.IsSynchronizing;
        }

        private bool LogOut_CanExecute(object commandData)
        {
            return _isLogIn && !_mainModule.IsSynchronizing;
        }

        /// <summary>
        /// The new value is applied through InvokeOnDispatcher, so the IsLogIn change and its
        /// UpdateIsLogOut callback run on the dispatcher rather than on the thread that raised the
        /// event.
        /// </summary>
        private void AuthService_IsLogInChanged(bool isLogIn)
        {
            InvokeOnDispatcher(() => { IsLogIn = isLogIn; });
        }
    }
}
