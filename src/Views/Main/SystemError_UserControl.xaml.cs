/*
 * Code-behind for the system error view, which binds it to the error view model. For
 * server-unavailable errors it runs TryAgainCommand automatically on load, limited by a connection
 * error counter stored in the session settings.
 */
#region

using System.Windows.Controls;
using JalriRen.Models.Single.Settings;
using JalriRen.ViewModels.Windows.Main;

#endregion

namespace JalriRen.Views.Main
{
    /// <summary>
    ///     Interaction logic for SystemError_UserControl.xaml
    /// </summary>
    internal sealed partial class SystemError_UserControl : UserControl
    {
        public SystemError_UserControl(SystemError_MainViewModel viewModel)
        {
            DataContext = viewModel;

            InitializeComponent();

            if (viewModel.Error.ErrorType != Types.ErrorType.ServerUnavailable) return;

            SessionSettings session = Setting.Session;

            // Post-increment, so the counter grows on every server-unavailable error, but the old
            // value decides the retry: old values 0, 1 and 2 retry, and 3 or more do not.
            int connectionErrorsCount = session.ConnectionErrorsCount++;

            if (connectionErrorsCount > 2) return;

            Loaded += (sender, e) => viewModel.TryAgainCommand.Execute(null);
        }
    }
}
