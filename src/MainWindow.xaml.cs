using System.ComponentModel;
using System.Windows;
using ZalriLor.Interfaces;
using ZalriLor.ViewModels;

namespace ZalriLor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            DataContext = new vmMainWindow();
            Loaded += MainWindow_Loaded;
            Closing += MainWindow_Closing;
        }

        // New replaces the DataContext, so it is read when the event comes.
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as ILoaded)?.OnLoaded();
        }

        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            if ((DataContext as IClosing)?.OnClosing() == false)
            {
                e.Cancel = true;
            }
        }
    }
}
