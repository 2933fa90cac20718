/*
 * Backs the general settings page by loading language, tray, taskbar and autostart options from
 * Setting.User.General into bindable properties and writing them back on Save. Several setters
 * pass a callback to SetProperty that acts at once. Choosing a language applies the culture
 * through the language service. The tray and taskbar flags drive the tray module and the main
 * window's taskbar button, and hiding one while the other is already hidden turns the other back
 * on. Load and Save both end with StoreSettings on the live settings object, and Save persists
 * only when HasSettingsChanged reports a difference.
 */
using System;
using System.Collections.Generic;
using JalriRen.Models.Single.Settings.User;
using JalriRen.Models.Single.Views;
using JalriRen.Services.Single.Views;
using JalriRen.ViewModels.Windows.Modules;

namespace JalriRen.ViewModels.Windows.Settings
{
    internal sealed class General_SettingsViewModel : BaseSettingsViewModel
    {
        private readonly ILangService _langService;
        private readonly TrayModule _trayModule;
        private List<LangModel> _langs;
        private LangModel _selectedLang;
        private bool _showTrayIcon;
        private bool _showTaskbarIcon;
        private bool _launchWhenSystemStart;
        private bool _launchMinimized;
        /// <summary>
        /// Only PropertyChanged_LaunchWhenSystemStart assigns this, keeping it the inverse of the
        /// autostart flag.
        /// </summary>
        private bool _hideLaunchMinimized;

        public General_SettingsViewModel(ILangService langService, TrayModule trayModule)
        {
            _langService = langService;
            _trayModule = trayModule;

            // Syncs HideLaunchMinimized with the autostart flag before anything is loaded; the
            // field is still false here, so HideLaunchMinimized starts as true.
            PropertyChanged_LaunchWhenSystemStart(LaunchWhenSystemStart);
        }

        #region Public properties

        public List<LangModel> Langs
        {
            get => _langs;
            private set => SetProperty(ref _langs, value, nameof(Langs));
        }

        public LangModel SelectedLang
        {
            get => _selectedLang;
            set => SetProperty(ref _selectedLang, value, nameof(SelectedLang), PropertyChanged_SelectedLang);
        }

        public bool ShowTrayIcon
        {
            get => _showTrayIcon;
            set => SetProperty(ref _showTrayIcon, value, nameof(ShowTrayIcon), PropertyChanged_ShowTrayIcon);
        }

        public bool ShowTaskbarIcon
        {
            get => _showTaskbarIcon;
            set => SetProperty(ref _showTaskbarIcon, value, nameof(ShowTaskbarIcon), PropertyChanged_ShowTaskbarIcon);
        }

        public bool LaunchWhenSystemStart
        {
            get => _launchWhenSystemStart;
            set => SetProperty(ref _launchWhenSystemStart, value, nameof(LaunchWhenSystemStart), PropertyChanged_LaunchWhenSystemStart);
        }

        public bool LaunchMinimized
        {
            get => _launchMinimized;
            set => SetProperty(ref _launchMinimized, value, nameof(LaunchMinimized));
        }

        public bool HideLaunchMinimized
        {
            get => _hideLaunchMinimized;
            private set => SetProperty(ref _hideLaunchMinimized, value, nameof(HideLaunchMinimized));
        }

        #endregion Public properties

        #region Public functions

        public override void Load()
        {
            var settings = Setting.User.General;

            LoadFromObject(settings);
            StoreSettings(settings);
        }

        private void LoadFromObject(GeneralSettings gs)
        {
            if (gs is null)
            {
                throw new ArgumentNullException(nameof(gs));
            }

            // The list is fetched again on every load or reset and must be assigned before
            // SelectedLang, because GetFirst picks the entry from it by gs.Language.
            Langs = _langService.GetLanguages();
            // Goes through the SelectedLang setter and its callback, so loading can also apply
            // that culture through the language service.
            SelectedLang = _langService.GetFirst(Langs, gs.Language);
            ShowTrayIcon = gs.ShowTrayIcon;
            ShowTaskbarIcon = gs.ShowTaskbarIcon;
            LaunchWhenSystemStart = gs.LaunchWhenSystemStart;
            LaunchMinimized = gs.LaunchMinimized;
        }

        public override void Reset()
        {
            // Only the language is carried over from the current choice; every other option takes
            // the default a new GeneralSettings has, and nothing is persisted until Save runs.
            var gs = new GeneralSettings { Language = SelectedLang.Culture };

            LoadFromObject(gs);
        }

        public override bool Save()
        {
            // The values are copied into the live Setting.User.General object before the change
            // check, so that object holds them even when Save returns false.
            var gs = Setting.User.General;

            gs.Language = SelectedLang.Culture;
            gs.ShowTrayIcon = ShowTrayIcon;
            gs.ShowTaskbarIcon = ShowTaskbarIcon;
            gs.LaunchWhenSystemStart = LaunchWhenSystemStart;
            gs.LaunchMinimized = LaunchMinimized;

            if (!HasSettingsChanged(gs))
            {
                return false;
            }

            // Set only when something changed, just before the user settings are written and the
            // new state is stored.
            gs.ShowTrayHideInfo = true;
            Setting.User.Save();
            StoreSettings(gs);
            return true;
        }

        #endregion Public functions

        #region Event handlers

        private void PropertyChanged_SelectedLang(LangModel lm)
        {
            if (lm is null)
            {
                return;
            }

            // Applies the chosen culture right away, before Save stores it in the settings.
            _langService.SetCulture(lm.Culture);
        }

        private void PropertyChanged_ShowTrayIcon(bool v)
        {
            // При скрытии значка в трее включаем значок в панели задач, так
            // как значки в панели и в трее не должны отсутствовать совсем
            if (!v && !_showTaskbarIcon)
            {
                // Assigning through the property rather than the field also runs
                // PropertyChanged_ShowTaskbarIcon and shows the taskbar button; e.g. with the
                // taskbar button hidden, unchecking the tray leaves ShowTrayIcon false and
                // ShowTaskbarIcon true.
                ShowTaskbarIcon = true;
            }

            _trayModule.Visible = v;
        }

        private void PropertyChanged_ShowTaskbarIcon(bool v)
        {
            // При скрытии значка в панели задач включаем значок в трее, так
            // как значки в панели и в трее не должны отсутствовать совсем
            if (!v && !_showTrayIcon)
            {
                // Goes through the property so PropertyChanged_ShowTrayIcon also makes the tray
                // module visible.
                ShowTrayIcon = true;
            }

            App.Instance.MainWindow.ShowInTaskbar = v;
        }

        private void PropertyChanged_LaunchWhenSystemStart(bool v)
        {
            // With autostart on, HideLaunchMinimized is false; with autostart off, it is true.
            HideLaunchMinimized = !v;
        }

        #endregion Event handlers
    }
}
