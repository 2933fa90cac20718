/*
 * Binds a view to the view model given at construction, which becomes its data context before the
 * XAML loads.
 */
using System.Windows;

namespace JalriRen.Views.Main
{
	sealed internal partial class Apps_UserControl : System.Windows.Controls.UserControl
	{
		readonly ViewModels.Windows.Main.Apps_MainViewModel _viewModel;

		public Apps_UserControl(ViewModels.Windows.Main.Apps_MainViewModel viewModel)
		{
			DataContext = _viewModel = viewModel;
			InitializeComponent();
		}
	}
}
