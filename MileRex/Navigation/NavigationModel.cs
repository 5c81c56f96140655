/*
 * Holds the view model on screen. Every assignment, including the same instance or null, raises
 * CurrentViewModelChanged so that listeners can swap the view.
 */
using MileRex.ViewModels;
using System;

namespace MileRex.Navigation
{
    internal class NavigationModel
    {
        ViewModelBase _currentViewModel;
        public ViewModelBase CurrentViewModel
        {
            get => _currentViewModel;
            set
            {
                _currentViewModel = value;

                OnCurrentViewModelChanged();
            }
        }

        public event Action CurrentViewModelChanged;
        private void OnCurrentViewModelChanged()
        {
            CurrentViewModelChanged?.Invoke();
        }
    }
}
