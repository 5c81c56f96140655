/*
 * The updater's window, built from its XAML when constructed.
 */
using System.Windows;

namespace LorraTia
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
