/*
 * Owns the notification-area icon: its tooltip text, context menu, double-click handling and
 * balloon tips. The menu items open the launcher window, start one of two companion apps through
 * MainModule, or quit; if an app does not start, the main window is restored instead. The action
 * to run on a balloon click is kept in one field. Each ShowBalloonTip call replaces it and
 * ShowHideInfo clears it, so a click only runs the action that belongs to the latest tip. The
 * constructor builds the first menu by calling SetCultureChanged.
 */
using System;
using System.Windows.Forms;
using JalriRen.Extensions;
using JalriRen.Properties;
using JalriRen.Types;

namespace JalriRen.ViewModels.Windows.Modules
{
    internal sealed class TrayModule : BaseViewModel
    {
        private readonly MainModule _mainModule;
        private readonly NotifyIcon _notifyIcon;
        /// <summary>
        /// Set by ShowBalloonTip and read when a balloon is clicked; null means a click does
        /// nothing.
        /// </summary>
        private Action _tipClickedAction;

        public TrayModule(MainModule mainModule)
        {
            _mainModule = mainModule;

            // The icon's initial visibility follows the saved user setting; SettingsModule later
            // updates it through Visible.
            _notifyIcon = new NotifyIcon()
            {
                Icon = Resources.launcher_icon,
                Visible = Setting.User.General.ShowTrayIcon
            };
            _notifyIcon.DoubleClick += NotifyIcon_DoubleClick;
            _notifyIcon.BalloonTipClicked += NotifyIcon_BalloonTipClicked;

            // At this point no context menu exists yet, so only the text and the first menu are
            // set.
            SetCultureChanged();
        }

        public bool Visible
        {
            get => _notifyIcon.Visible;
            set => _notifyIcon.Visible = value;
        }

        public void DisposeIcon()
        {
            _notifyIcon.Dispose();
        }

        /// <summary>
        /// Shows the hide-info balloon once, then turns the setting off and saves it.
        /// </summary>
        public void ShowHideInfo()
        {
            // Cleared even when no tip is shown, so a click on an earlier balloon no longer runs
            // its action.
            _tipClickedAction = null;

            var settings = Setting.User.General;
            if (!settings.ShowTrayHideInfo)
                return;

            // The balloon is requested to stay for 15000 milliseconds.
            _notifyIcon.ShowBalloonTip(
                15000,
                Resources.Tray_BalloonTip_HideInfo_Title,
                Resources.Tray_BalloonTip_HideInfo_Text,
                ToolTipIcon.Info);
            settings.ShowTrayHideInfo = false;
            Setting.User.Save();
        }

        /// <summary>
        /// The timeout defaults to int.MaxValue, but DesktopAlerts passes its own duration, which
        /// is 7000 by default.
        /// </summary>
        public void ShowBalloonTip(string title, string text, Action tipClickedAction = null, int timeout = int.MaxValue)
        {
            if (title.IsEmpty())
                throw new ArgumentException($"The '{nameof(title)}' can not be null or empty.");
            if (text.IsEmpty())
                throw new ArgumentException($"The '{nameof(text)}' can not be null or empty.");

            // Overwrites any earlier action, so only the most recently shown tip reacts to clicks.
            _tipClickedAction = tipClickedAction;
            _notifyIcon.ShowBalloonTip(timeout, title, text, ToolTipIcon.Info);
        }

        public override void SetCultureChanged()
        {
            var name = Resources.All_TextBlock_AppName;
            if (Setting.Session.LauncherIsBeta)
                name = name.Insert(name.Length, " [Beta]");

            _notifyIcon.Text = name;
            // Rebuilt on each culture change so the menu item captions use the current language; the
            // previous menu is disposed.
            _notifyIcon.ContextMenuStrip?.Dispose();
            _notifyIcon.ContextMenuStrip = CreateTrayContextMenu();
        }

        private ContextMenuStrip CreateTrayContextMenu()
        {
            var menu = new ContextMenuStrip();
            menu.Items.AddRange(new ToolStripItem[]
            {
                new ToolStripMenuItem(Resources.Tray_MenuItem_OpenLauncher, Resources.jalriren_icon_16px, OpenLauncherMenuItem_Click),
                new ToolStripSeparator(),
                new ToolStripMenuItem(Resources.Tray_MenuItem_StartNorritroSpider, Resources.norritro_spider_icon_16px, NorritroSpiderMenuItem_Click),
                new ToolStripMenuItem(Resources.Tray_MenuItem_StartNorritroChecker, Resources.norritro_checker_icon_16px, NorritroCheckerMenuItem_Click),
                new ToolStripSeparator(),
                new ToolStripMenuItem(Resources.Tray_MenuItem_QuitLauncher, Resources.Close_12x_16x, QuitLauncherMenuItem_Click)
            });
            return menu;
        }

        private void OpenLauncherMenuItem_Click(object sender, EventArgs e)
        {
            base.GetMainWindow().RefreshWindowState();
        }

        private void QuitLauncherMenuItem_Click(object sender, EventArgs e)
        {
            base.GetMainWindow().Quit();
        }

        private void NorritroSpiderMenuItem_Click(object sender, EventArgs e)
        {
            StartProcess(AppType.NorritroSpider);
        }

        private void NorritroCheckerMenuItem_Click(object sender, EventArgs e)
        {
            StartProcess(AppType.NorritroChecker);
        }

        private void StartProcess(AppType appType)
        {
            // When the app cannot be started, the launcher window is brought back instead of
            // failing silently.
            if (!_mainModule.TryStartApp(appType))
                base.GetMainWindow().RefreshWindowState();
        }

        private void NotifyIcon_DoubleClick(object sender, EventArgs e)
        {
            var mouseArgs = e as MouseEventArgs;
            // The DoubleClick EventArgs is cast to MouseEventArgs; if the cast fails or the button
            // is not the left one, nothing happens.
            if (mouseArgs?.Button == MouseButtons.Left)
                OpenLauncherMenuItem_Click(sender, e);
        }

        private void NotifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            // The field is copied to a local so the null check and the call use the same value.
            var clickAction = _tipClickedAction;
            if (clickAction == null)
                return;

            clickAction.Invoke();
        }
    }
}
