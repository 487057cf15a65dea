/*
 * Code-behind for the playback control bar. After each window-state message it moves focus back to
 * itself. Through a class handler shared by all windows, it turns F1 presses into the view model's
 * screenshot command.
 */
using FactoryService;
using FactoryService.Util;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Unosquare.FFME;
using VideoPlay.View;
using VideoPlay.ViewModel;

namespace VideoPlay.Control
{
    /// <summary>
    /// PlayController.xaml 的交互逻辑
    /// </summary>
    public partial class PlayController : UserControl
    {
        public PlayController()
        {
            InitializeComponent();
           
            // The false argument means only messages typed exactly as WindowState on this token
            // arrive here.
            Messenger.Default.Register<WindowState>(this, MessengerTokenHelper.WindowStateToken, state =>
            {                
                if (btnPlay.Visibility == Visibility.Visible) btnPlay.Focus();
                else if (btnPause.Visibility == Visibility.Visible) btnPause.Focus();
                Application.Current.MainWindow.Focus();
                this.Focus();
            },false);
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // A slider value of exactly zero checks the volume toggle, and any other value
            // unchecks it.
            controlVolumn.IsChecked = e.NewValue == 0;
        }

        static PlayController()
        {
            // A static constructor runs once for the type, so a KeyDown on any Window reaches
            // onKeyDown however many controls exist.
            EventManager.RegisterClassHandler(typeof(Window),Window.KeyDownEvent,new KeyEventHandler(onKeyDown));
        }
        public static event Action<KeyEventArgs> OnKeyDown;

        private static void onKeyDown(object sender, KeyEventArgs e)
        {
            //按下Key
            if (e.Key == Key.F1) {
                App.Locator.VideoPlay.CaptureBitmapCommand.Execute(null);
            }
        }
    }
}
