/*
 * Settings window that turns view-model requests into focus on the OK button or the filter box,
 * and focuses OK on load.
 */
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace JalriRen.Views
{
	sealed internal partial class SettingsWindow : BaseWindow
	{
		readonly ViewModels.Windows.Settings_WindowModel _viewModel;

		public SettingsWindow(ViewModels.Windows.Settings_WindowModel viewModel)
		{
			this.DataContext = _viewModel = viewModel;
			InitializeComponent();
			_viewModel.OkRequested += () => _okButton.Focus();
			_viewModel.FocusFilterRequested += () => _filterTextBox.Focus();
			this.Loaded += (_, __) => _okButton.Focus();
		}

		void OnKeyDown(object sender, KeyEventArgs keyEventArgs)
		{
			if (!keyEventArgs.IsDown || keyEventArgs.Key != Key.Down || _viewModel.SettingsTypes.View.IsEmpty)
			{
				return;
			}

			// The Down arrow selects the first settings type and moves focus onward, marked
			// handled so the event goes no further; it is ignored when the list is empty.
			keyEventArgs.Handled = true;
			_viewModel.SettingsTypes.View.MoveCurrentToFirst();
			MoveFocusToNext();
		}
	}
}
