/*
 * Command that hands navigation to an INavigationService. Execute ignores both its parameter and
 * the optional view model, and only calls Navigate on the service given to the constructor.
 */
using MileRex.Navigation;
using MileRex.ViewModels;

namespace MileRex.Commands
{
    internal class NavigateCommand : CommandBase
    {
        internal readonly ViewModelBase _vm;
        private readonly INavigationService _navigationService;

        public NavigateCommand(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public NavigateCommand(INavigationService navigationService, ViewModelBase vm)
        {
            _navigationService = navigationService;
            _vm = vm;
        }

        public override void Execute(object parameter)
        {
            _navigationService.Navigate();
        }
    }
}
