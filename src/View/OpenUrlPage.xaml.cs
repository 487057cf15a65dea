/*
 * A draggable window for entering a URL that sizes itself from its text on load and, however it
 * closes, hides the player's URL indicator.
 */
using System.Windows;
using System.Windows.Input;

namespace VideoPlay.View
{
    /// <summary>
    /// OpenUrlPage.xaml 的交互逻辑
    /// </summary>
    public partial class OpenUrlPage : Window
    {
        public OpenUrlPage()
        {
            InitializeComponent();
            // Closed fires for every close, not just the button, so VisIsUrl is hidden whichever
            // way the window goes away.
            this.Closed += OpenUrlPage_Closed;
            this.Loaded += OpenUrlPage_Loaded;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Close runs first, so the Closed handler has already hidden VisIsUrl before IsOpen is
            // checked.
            this.Close();
            // If nothing is playing after closing, the left menu's play list entry is checked and
            // its command run.
            if (!App.Locator.VideoPlay.IsOpen)
            {
                App.Locator.VideoPlay.MainWindow.LeftMenu.rbtPlayList.IsChecked = true;
                App.Locator.VideoPlay.MainWindow.LeftMenu.rbtPlayList.Command.Execute(null);
            }

        }

        private void OpenUrlPage_Closed(object sender, System.EventArgs e)
        {
            App.Locator.VideoPlay.VisIsUrl = Visibility.Hidden;

        }

        private void OpenUrlPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Text measuring 40 high makes the window 210 tall; text of 20 makes it 200.
            if (this.text.ActualHeight > 30)
            {
                this.Height = 210;
            }
            else
            {
                this.Height = 200;
            }
        }

        private void Window_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
