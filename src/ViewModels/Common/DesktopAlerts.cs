/*
 * Shows desktop notifications. Each one goes to the tray balloon tip when the tray icon is
 * visible, and otherwise to a Telerik desktop alert at the bottom right of the screen. Initialize
 * must run before ShowAlert, because it creates the alert manager and hooks the main window's
 * Closed event, which closes the open alerts. The choice between tray and alert is made inside the
 * dispatcher action, so it uses the tray's visibility at the time the action runs.
 */
using System;
using System.Windows;
using Telerik.Windows;
using Telerik.Windows.Controls;
using JalriRen.Properties;
using JalriRen.ViewModels.Windows.Modules;

namespace JalriRen.ViewModels.Common
{
    internal sealed class DesktopAlerts : BaseViewModel
    {
        private readonly TrayModule _trayModule;
        private RadDesktopAlertManager _alertManager;

        public DesktopAlerts(TrayModule trayModule)
        {
            _trayModule = trayModule;
        }

        public void Initialize()
        {
            _alertManager = new RadDesktopAlertManager(AlertScreenPosition.BottomRight, new Point(0, -12), 10);
            GetMainWindow().Closed += MainWindow_Closed;
        }

        public void ShowAlert(string headerRes, string contentRes, Action clickAction = null, int showDuration = 7000)
        {
            // Calling ShowAlert before Initialize fails here rather than later on the dispatcher.
            if (_alertManager == null)
                throw new InvalidOperationException("The alert manager is not initialized.");
            if (headerRes == null)
                throw new ArgumentNullException(nameof(headerRes));
            if (contentRes == null)
                throw new ArgumentNullException(nameof(contentRes));

            Action action = () =>
            {
                // When the tray icon is shown, the balloon tip replaces the Telerik alert
                // entirely, and the same click action and duration are passed on.
                if (_trayModule.Visible)
                {
                    _trayModule.ShowBalloonTip(headerRes, contentRes, clickAction, showDuration);
                    return;
                }

                var alertManager = _alertManager;
                var desktopAlertParameters = new DesktopAlertParameters
                {
                    Header = $"{headerRes} - {Resources.All_TextBlock_AppName}:{Environment.NewLine}",
                    Content = contentRes,
                    Click = (sender, args) => clickAction?.Invoke()
                };
                desktopAlertParameters.ShowCloseButton = true;
                desktopAlertParameters.CanAutoClose = true;
                desktopAlertParameters.ShowDuration = showDuration;
                alertManager.ShowAlert(desktopAlertParameters, true);
            };
            InvokeOnDispatcher(action);
        }

        private void MainWindow_Closed(object sender, EventArgs e)
        {
            // Alerts are closed through the dispatcher, like they are shown, so closing runs on
            // the same thread that created them.
            InvokeOnDispatcher(() =>
            {
                _alertManager.CloseAllAlerts(false);
            });
        }
    }
}
