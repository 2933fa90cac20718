/*
 * Opens the settings window as a dialog for a given settings type. After ShowDialogWindow returns,
 * it applies the general settings that affect the taskbar button, the tray icon and the UI
 * language. The window model is held in a field while the dialog is open, so SetCultureChanged can
 * forward culture changes to it.
 */
using System.Windows;
using System.Windows.Input;
using JalriRen.Autofac;
using JalriRen.Extensions;
using JalriRen.Models.Single.Settings.User;
using JalriRen.Properties;
using JalriRen.Types;
using JalriRen.Views;

namespace JalriRen.ViewModels.Windows.Modules
{
    internal sealed class SettingsModule : BaseViewModel
    {
        private readonly TrayModule _trayModule;
        private Settings_WindowModel _windowModel;

        public ICommand OpenCommand { get; }

        public SettingsModule(TrayModule trayModule)
        {
            _trayModule = trayModule;

            OpenCommand = new RelayCommand(OpenCommand_Execute);
        }

        public void OpenSettings(SettingsType settingsType)
        {
            LogAnalyticsEvent("Open", settingsType);

            // A fresh model is resolved on each open, so no state carries over from an earlier
            // dialog.
            _windowModel = Injection.Resolve<Settings_WindowModel>();
            _windowModel.ApplySettingsType(settingsType);
            ShowDialogWindow(new SettingsWindow(_windowModel), null, false);

            var window = GetMainWindow();
            
            if (window == null) 
                return;

            // These settings are read after the dialog, so any changes made in it are what gets
            // applied.
            var generalSettings = Setting.User.General;

            window.ShowTaskBarButton(generalSettings.ShowTaskbarIcon);
            _trayModule.Visible = generalSettings.ShowTrayIcon;
            App.ApplyLanguageSettings();
            _windowModel = null;
        }

        public override void SetCultureChanged()
        {
            // Does nothing when no settings dialog is open, because the field is null then.
            _windowModel?.SetCultureChanged();
        }

        private void OpenCommand_Execute(object parameter)
        {
            // The cast throws if the command parameter is not a SettingsType.
            OpenSettings((SettingsType) parameter); 
        }
    }
}
