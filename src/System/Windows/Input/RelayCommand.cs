/*
 * Wraps an execute delegate and an optional predicate as a WPF ICommand.
 */
using System;
using System.Windows.Input;

namespace System.Windows.Input
{
    internal sealed class RelayCommand : ICommand
    {
        private readonly Action<object> _methodToExecute;
        private readonly Func<object, bool> _canExecuteEvaluator;
        /// <summary>
        /// Forwards to CommandManager.RequerySuggested, so WPF re-queries CanExecute on its own
        /// input events; the command never raises the event itself.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            _methodToExecute = execute;
            _canExecuteEvaluator = canExecute;
        }
        public bool CanExecute(object parameter)
        {
            // With no evaluator the command is always enabled.
            if (_canExecuteEvaluator == null)
            {
                return true;
            }
            return _canExecuteEvaluator.Invoke(parameter);
        }
        public void Execute(object parameter) { _methodToExecute.Invoke(parameter); }
    }
}
