/*
 * Code-behind for the progress view, which binds it to the given view model. The DataContext is
 * set before InitializeComponent, so the markup loads against that view model.
 */
#region

using System.Windows.Controls;
using JalriRen.ViewModels.Windows.Main;

#endregion

namespace JalriRen.Views.Main
{
    /// <summary>
    ///     Interaction logic for Progress_UserControl.xaml
    /// </summary>
    internal sealed partial class Progress_UserControl : UserControl
    {
        private readonly Progress_MainViewModel _viewModel;

        public Progress_UserControl(Progress_MainViewModel viewModel)
        {
            DataContext = _viewModel = viewModel;

            InitializeComponent();
        }
    }
}
