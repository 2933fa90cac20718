/*
 * Code-behind for the download progress view, which binds the view to the view model passed in.
 * The DataContext is set before InitializeComponent, so the markup loads with the view model
 * already in place.
 */
#region

using System.Windows.Controls;
using JalriRen.ViewModels.Windows.Main;

#endregion

namespace JalriRen.Views.Main
{
    /// <summary>
    ///     Interaction logic for DownloadProgress_UserControl.xaml
    /// </summary>
    internal sealed partial class DownloadProgress_UserControl : UserControl
    {
        private readonly DownloadProgress_MainViewModel _viewModel;

        public DownloadProgress_UserControl(DownloadProgress_MainViewModel viewModel)
        {
            DataContext = _viewModel = viewModel;

            InitializeComponent();
        }
    }
}
