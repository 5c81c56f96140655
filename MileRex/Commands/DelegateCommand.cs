/*
 * Adapts a parameterless Action into a command; Execute ignores its parameter and runs the Action
 * through DynamicInvoke.
 */
using System;

namespace MileRex.Commands
{
    internal class DelegateCommand : CommandBase
    {
        private Action _delegate;
        public DelegateCommand(Action func)
        {
            _delegate = func;
        }

        public override void Execute(object parameter)
        {
            _delegate.DynamicInvoke();
        }
    }
}
