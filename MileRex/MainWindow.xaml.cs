using MileRex.Navigation;
using MileRex.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace MileRex
{
    /// <summary>
    /// Shows NavigationModel.CurrentViewModel through the page templates in MainWindow.xaml.
    /// </summary>
    public partial class MainWindow : Window
    {
        internal MainWindow(NavigationModel navigationModel)
        {
            InitializeComponent();
            navigationModel.CurrentViewModelChanged += () => Content = navigationModel.CurrentViewModel;
        }

        /// <summary>
        /// PasswordBox.Password cannot be bound, so the login page's box hands it on here.
        /// </summary>
        void PasswordChanged(object sender, RoutedEventArgs e)
        {
            var passwordBox = (PasswordBox)sender;
            ((LoginViewModel)passwordBox.DataContext).Password = passwordBox.Password;
        }
    }
}
