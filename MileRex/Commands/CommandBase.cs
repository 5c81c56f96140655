/*
 * Base for the app's ICommand types: every command can execute unless a subclass overrides
 * CanExecute, and subclasses raise CanExecuteChanged through OnCanExecuteChanged.
 */
using System;
using System.Windows.Input;

namespace MileRex.Commands
{
    internal abstract class CommandBase : ICommand
    {
        public event EventHandler CanExecuteChanged;

        public virtual bool CanExecute(object parameter)
        {
            return true;
        }

        public abstract void Execute(object parameter);

        protected void OnCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, new EventArgs());
        }
    }
}
