/*
 * Navigates by wrapping a newly created view model in a LayoutViewModel and making that wrapper
 * current. It then calls Load on the wrapped content. Because CurrentViewModel is set first,
 * CurrentViewModelChanged fires before Load runs.
 */
using MileRex.ViewModels;
using System;

namespace MileRex.Navigation
{
    internal class LayoutNavigationService<TViewModel> : INavigationService where TViewModel : ViewModelBase
    {

        private readonly NavigationModel _navigationModel;
        private readonly Func<TViewModel> _createViewModel;


        public LayoutNavigationService(NavigationModel navigationModel, Func<TViewModel> createViewModel)
        {
            _navigationModel = navigationModel;
            _createViewModel = createViewModel;
        }

        public void Navigate()
        {
            _navigationModel.CurrentViewModel = new LayoutViewModel(_createViewModel());
            (_navigationModel.CurrentViewModel as LayoutViewModel).ContentViewModel.Load();
        }
    }
}
