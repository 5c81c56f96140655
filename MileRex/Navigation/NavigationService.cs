/*
 * Navigates by building a new view model from the factory on each Navigate call and making it
 * current directly. It uses no layout wrapper and never calls Load.
 */
using MileRex.ViewModels;
using System;

namespace MileRex.Navigation
{
    internal class NavigationService<TViewModel> : INavigationService where TViewModel : ViewModelBase
    {

        private readonly NavigationModel _navigationModel;
        private readonly Func<TViewModel> _createViewModel;


        public NavigationService(NavigationModel navigationModel, Func<TViewModel> createViewModel)
        {
            _navigationModel = navigationModel;
            _createViewModel = createViewModel;
        }

        public void Navigate()
        {

            _navigationModel.CurrentViewModel = _createViewModel();
        }
    }
}
