/*
 * Code-behind for the general settings page, which binds it to the given view model. The
 * DataContext is set before InitializeComponent, so the markup loads against that view model.
 */
#region

using System.Windows.Controls;
using JalriRen.ViewModels.Windows.Settings;

#endregion

namespace JalriRen.Views.Settings
{
    /// <summary>
    ///     Interaction logic for GeneralUserControl.xaml
    /// </summary>
    internal sealed partial class GeneralUserControl : UserControl
    {
        private readonly General_SettingsViewModel _viewModel;

        public GeneralUserControl(General_SettingsViewModel viewModel)
        {
            DataContext = _viewModel = viewModel;

            InitializeComponent();
        }
    }
}
