/*
 * Base class for dialog view models. CloseCommand ignores its parameter and sets DialogResult to
 * false. Every assignment to DialogResult goes through SetProperty, which is given
 * OnDialogResultChanged as its callback, so subclasses can override that method to react to the
 * result.
 */
#region

using System.Windows.Input;

#endregion

namespace JalriRen.ViewModels
{
    internal abstract class BaseDialogViewModel : BaseViewModel
    {
        private readonly ICommand _closeCommand;
        private bool? _dialogResult;

        protected BaseDialogViewModel()
        {
            _closeCommand = new RelayCommand(Close, null);
        }

        public ICommand CloseCommand => _closeCommand;

        public bool? DialogResult
        {
            get => _dialogResult;
            set => SetProperty(ref _dialogResult, value, StringResolver.Lookup(2087), OnDialogResultChanged);
        }

        protected virtual void OnDialogResultChanged(bool? dialogResult)
        {
        }

        private void Close(object parameter)
        {
            DialogResult = false;
        }
    }
}
