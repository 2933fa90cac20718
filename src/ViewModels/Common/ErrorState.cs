/*
 * Holds a localized error message for display, with flags that hide it entirely for ErrorType.None
 * and show a download link only for download and app-install errors.
 */
using JalriRen.Services.Single.Common;
using JalriRen.Types;
using System.Windows.Controls;

namespace JalriRen.ViewModels.Common
{
    internal sealed class ErrorState : NotifyViewModel
    {
        private TextBlock _error;

        public ErrorType ErrorType { get; }
        public bool HideError { get; }
        public bool HideDownloadLink { get; }
        public TextBlock Error
        {
            get { return _error; }
            set { SetProperty(ref _error, value, nameof(Error), null); }
        }
        public ErrorState(ErrorType errorType)
        {
            // For None the constructor stops here, leaving ErrorType at its default and
            // HideDownloadLink false.
            HideError = (errorType == ErrorType.None);
            if (HideError)
                return;

            ErrorType = errorType;
            HideDownloadLink = (errorType != ErrorType.DownloadError && errorType != ErrorType.App_InstallError);
            SetCultureChanged();
        }

        public override void SetCultureChanged()
        {
            if (HideError)
                return;

            InvokeOnDispatcher(UpdateError);
        }

        private void UpdateError()
        {
            // The resource key is built from the enum name, e.g. ErrorType_DownloadError.
            Error = CreateLinkedTextBlock(Properties.Resources.ResourceManager.GetString($"ErrorType_{ErrorType}"));
        }
    }
}
