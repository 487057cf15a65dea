/*
 * Once loaded, the window passes itself to the VideoPlay view model's load command, then calls the
 * locator's OnApplicationLoaded; pressing the title drags it.
 */
using System.Windows;
using System.Windows.Input;

namespace VideoPlay
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            App.Locator.VideoPlay.MainWindowLoadCommand.Execute(this);
            App.Locator.OnApplicationLoaded();
        }

        private void Title_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
