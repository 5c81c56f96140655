namespace MileRex.ViewModels
{
    /// <summary>
    /// The layout around a page; ContentViewModel is the page shown inside it.
    /// </summary>
    internal class LayoutViewModel : ViewModelBase
    {
        public ViewModelBase ContentViewModel { get; }

        public LayoutViewModel(ViewModelBase contentViewModel)
        {
            ContentViewModel = contentViewModel;
        }
    }
}
