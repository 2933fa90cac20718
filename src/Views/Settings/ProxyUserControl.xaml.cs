/*
 * Code-behind for the proxy settings page, which binds it to its view model and passes the proxy
 * password box to the view model.
 */
#region

using System.Windows.Controls;
using JalriRen.ViewModels.Windows.Settings;

#endregion

namespace JalriRen.Views.Settings
{
    /// <summary>
    ///     Interaction logic for ProxyUserControl.xaml
    /// </summary>
    internal sealed partial class ProxyUserControl : UserControl
    {
        private readonly Proxy_SettingsViewModel _viewModel;

        public ProxyUserControl(Proxy_SettingsViewModel viewModel)
        {
            DataContext = _viewModel = viewModel;

            InitializeComponent();

            // Password content cannot be data-bound, so the view model receives the control.
            _viewModel.SetPasswordBox(_password);
        }
    }
}
