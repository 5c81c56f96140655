using System.ComponentModel;

namespace MileRex.ViewModels
{
    /// <summary>
    /// Base for every view model: property change notification, Load when a layout page is shown,
    /// and Dispose for the state a subclass holds.
    /// </summary>
    internal class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void Load()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
