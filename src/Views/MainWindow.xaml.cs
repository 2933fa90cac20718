/*
 * Main window that can start minimized, hides to the tray instead of closing while the tray icon
 * is visible, and remembers its last non-minimized state. OnStateChanged records that state and
 * RefreshWindowState reapplies it. Quit clears _preventClosing so that the following Close really
 * closes. A real close pushes analytics, and OnClosed then disposes the tray icon.
 */
using System;
using System.ComponentModel;
using System.Windows;

using JalriRen.Extensions;
using JalriRen.Helpers.AppHelpers;
using JalriRen.Views;

namespace JalriRen.Views
{
	internal sealed partial class MainWindow : BaseWindow
	{
		private readonly ViewModels.Windows.Main_WindowModel _viewModel;
		private          WindowState                         _restoreWindowState;

		private bool _preventClosing = true;


		public MainWindow(ViewModels.Windows.Main_WindowModel viewModel)
		{
			DataContext = _viewModel = viewModel;

			InitializeComponent();

			if (Setting.Session.LauncherIsBeta)
				Title += Const.VersionPostfix;

			this.ShowTaskBarButton(Setting.User.General.ShowTaskbarIcon);
			// Seeds the restore state before any minimizing below, so RefreshWindowState has a
			// value even if the window never leaves the minimized state.
			_restoreWindowState = this.WindowState;

			if (Setting.Session.StartMinimized)
			{
				// fit window size to smaller subviewmodel height initially
				// otherwise the window will be way taller than needed
				base.InitializeFitSize(true);
				if (!this.ShowInTaskbar)
				{
					Visibility = Visibility.Hidden;
				}

				WindowState = WindowState.Minimized;
				// here ActualHeight is not yet correct
				bool needInitFullSize = true;
				// After loading, hides the window if it has no taskbar button and runs the
				// full-size fit on the first size change only; the handler stays attached, but
				// needInitFullSize makes later calls do nothing.
				this.Loaded += (s, e) =>
				{
					if (!this.ShowInTaskbar)
					{
						this.Hide();
					}

					SizeChanged += (_s, _e) =>
					{
						if (needInitFullSize)
						{
							// Calls the base directly because this class's override skips fitting
							// whenever the session starts minimized.
							base.InitializeFitSize(false);
						}
						needInitFullSize = false;
					};
				};

			}

			this.Loaded += OnLoaded;
		}

		public void Quit()
		{
			_preventClosing = false;

			ServiceLocator.AppAnalytics.Push();
			Close();
		}

		public void RefreshWindowState()
		{
			// Reapplies the state cached by OnStateChanged, forces the taskbar button on and
			// activates the window, then resets the taskbar button from the user setting.
			Show();
			WindowState   = _restoreWindowState;
			ShowInTaskbar = true;
			Show();
			Activate();
			this.ShowTaskBarButton(Setting.User.General.ShowTaskbarIcon);
		}

		protected override void InitializeFitSize(bool isInitial)
		{
			if (Setting.Session.StartMinimized)
			{
				return;
			}

			base.InitializeFitSize(isInitial);
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			_viewModel.Modules.Main.CheckSyncInterval();
		}

		protected override void OnStateChanged(EventArgs e)
		{
			base.OnStateChanged(e);

			if (!this.ShowInTaskbar)
			{
				if (this.WindowState == WindowState.Minimized)
				{
					_viewModel.Modules.Tray.ShowHideInfo();
					this.Hide();
				}
			}

			// 'cache' non-minimized state (so we could unminimize to this state)
			if (this.WindowState != WindowState.Minimized)
			{
				_restoreWindowState = this.WindowState;
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// While the tray icon is visible, closing only hides to the tray; Quit
			// clears the flag so Close really closes.
			if (_preventClosing && _viewModel.Modules.Tray.Visible)
			{
				this.WindowState = WindowState.Minimized;
				this.Hide();
				e.Cancel         = true;
				_viewModel.Modules.Tray.ShowHideInfo();
				return;
			}

			ServiceLocator.AppAnalytics.Push();
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			_viewModel.Modules.Tray.DisposeIcon();
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			ServiceLocator.AppAnalytics.Log(StringResolver.Lookup(3642), StringResolver.Lookup(3627), null);
			// Starts the view model only once the window has loaded, after logging the event.
			_viewModel.Start();
		}
	}
}
