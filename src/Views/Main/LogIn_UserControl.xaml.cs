/*
 * Code-behind for the log-in view, which binds it to its view model and manages keyboard focus. On
 * load, focus goes to the email box if it is empty and to the password box otherwise. Focus moves
 * to the log-in button whenever the view model raises LogInCommandInvoked.
 */
#region

using System.Windows;
using System.Windows.Controls;
using JalriRen.ViewModels.Windows.Main;

#endregion

namespace JalriRen.Views.Main
{
    /// <summary>
    ///     Interaction logic for LogIn_UserControl.xaml
    /// </summary>
    internal sealed partial class LogIn_UserControl : UserControl
    {
        private readonly LogIn_MainViewModel _viewModel;

        public LogIn_UserControl(LogIn_MainViewModel viewModel)
        {
            DataContext = _viewModel = viewModel;

            InitializeComponent();

            // A PasswordBox's Password cannot be data-bound, so the view model is given the
            // control itself after InitializeComponent has created it.
            _viewModel.SetPasswordBox(_passwordBox);

            Loaded += OnLoaded;

            _viewModel.LogInCommandInvoked += () => _logInButton.Focus();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(_emailTextBox.Text))
                _emailTextBox.Focus();
            else
                _passwordBox.Focus();
        }
    }
}
