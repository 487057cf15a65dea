/*
 * A title-bar control whose buttons hide, minimise or toggle maximise on the application's main
 * window, with the toggle also updating border and display sleep and then broadcasting the new
 * state over Messenger.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FactoryService.Util;
using GalaSoft.MvvmLight.Messaging;

namespace VideoPlay.View
{
    /// <summary>
    /// Interaction logic for PlayTitle.xaml
    /// </summary>
    public partial class PlayTitle : UserControl
    {
        private bool isClickMax;
        public PlayTitle()
        {

            InitializeComponent();
            btnMax.MouseEnter += BtnMax_MouseEnter;
        }

        private void BtnMax_MouseEnter(object sender, MouseEventArgs e)
        {
            isClickMax = true;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Hide keeps the main window alive rather than closing it, so the application goes on
            // running.
            Application.Current.MainWindow.Hide();
        }

        private void btnMax_Click(object sender, RoutedEventArgs e)
        {
            Window window = Application.Current.MainWindow;
            // Maximised uses no border so content fills the screen; normal restores a 20-pixel
            // border. Maximised keeps the display awake; normal lets it sleep again.
            if (window.WindowState == WindowState.Maximized)
            {
                window.WindowState = WindowState.Normal;
                App.Locator.VideoPlay.MainWindow.BorderThickness = new Thickness(20);      
                WindowStatus.EnableDisplayTimeout();
            }
            else
            {
                window.WindowState = WindowState.Maximized;
                App.Locator.VideoPlay.MainWindow.BorderThickness = new Thickness(0);   
                WindowStatus.DisableDisplayTimeout();
            }
            // Sent after the state change, so receivers on WindowStateToken get the new state,
            // e.g. Maximized after a click from Normal.
            Messenger.Default.Send(window.WindowState, MessengerTokenHelper.WindowStateToken);

        }

        private void btnHide_Click(object sender, RoutedEventArgs e)
        {
            // Minimises the application's main window, not necessarily the window hosting this
            // control.
            SystemCommands.MinimizeWindow(Application.Current.MainWindow);
        }
    }
}
