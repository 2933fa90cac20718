/*
 * Holds the state behind the system-error screen. ShowError checks and stores the error and the
 * retry callback. Three commands let the user retry, open the manual download address or open the
 * contact address, and each logs an analytics event first. ShowError should run before
 * TryAgainCommand executes, because that command calls the stored callback.
 */
using JalriRen.Services.Web;
using JalriRen.Types;
using JalriRen.Utilities.Attributes;
using JalriRen.ViewModels.Common;
using JalriRen.ViewModels.Windows.Main;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace JalriRen.ViewModels.Windows.Main
{
    [Localization]
    internal sealed class SystemError_MainViewModel : BaseViewModel
    {
        #region Services
        private readonly IDownloadInstallerService _downloadInstallerService;
        #endregion

        #region Actions
        private Action _tryAgainAction;
        #endregion

        #region Initialization

        public SystemError_MainViewModel(IDownloadInstallerService downloadInstallerService)
        {
            _downloadInstallerService = downloadInstallerService;
            TryAgainCommand = new RelayCommand(TryAgain_Execute_EventHandler);
            DownloadManualUrlCommand = new RelayCommand(DownloadManualUrl_Execute_EventHandler);
            ContactUsUrlCommand = new RelayCommand(ContactUsUrl_Execute_EventHandler);
        }

        #endregion
        #region Commands

        public ICommand TryAgainCommand { get; }

        public ICommand DownloadManualUrlCommand { get; }

        public ICommand ContactUsUrlCommand { get; }

        #endregion

        #region Business Logic

        public void ShowError(ErrorType errorType, Action tryAgainAction)
        {
            // ErrorType.None means no error, so it cannot be shown here.
            if (errorType == ErrorType.None)
            {
                throw new ArgumentException($"Can't set non-system-error type '{errorType.ToString()}'");
            }
            if (tryAgainAction == null)
            {
                throw new ArgumentNullException(nameof(tryAgainAction));
            }
            // Both values replace any earlier error and callback, so a later call fully redefines
            // what retry does.
            Error = new ErrorState(errorType);
            _tryAgainAction = tryAgainAction;
        }
        #endregion

        #region Properties

        private ErrorState _error;
        public ErrorState Error
        {
            get { return _error; }
            private set { SetProperty(ref _error, value, nameof(Error), null); }
        }
        #endregion

        #region Event handlers

        public override void SetCultureChanged()
        {
            // Error stays null until ShowError runs, so the forward is skipped before then.
            Error?.SetCultureChanged();
        }

        private void TryAgain_Execute_EventHandler(object obj)
        {
            LogAnalyticsEvent();
            // The callback is whatever the latest ShowError call stored.
            _tryAgainAction.SafeInvoke();
        }

        private void DownloadManualUrl_Execute_EventHandler(object obj)
        {
            LogAnalyticsEvent();
            // The address is fetched on each click from the service, using the configured launcher
            // key.
            GoUrl(_downloadInstallerService.GetManualDownloadURL(Config.LauncherKey));
        }

        private void ContactUsUrl_Execute_EventHandler(object obj)
        {
            LogAnalyticsEvent();
            GoUrl(Properties.Resources.URL_SystemError_ErrorPanel_ContactUs);
        }

        #endregion

    }
}
