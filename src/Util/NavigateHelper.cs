/*
 * Main-window helpers: a lookup for the navigation frame and two commands that switch between
 * maximized and normal. Each switch toggles the display timeout and sends the new WindowState on
 * WindowStateToken, which PlayController listens for.
 */
using FactoryService.Util;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using System.Windows.Controls;

namespace VideoPlay.Util
{
    public class NavigateHelper
    {
        /// <summary>
        /// Null when the main window is not a MainWindow, so callers must handle a missing frame.
        /// </summary>
        public static Frame Frame => (Application.Current.MainWindow as MainWindow)?.frame;

        /// <summary>
        /// 切换为全屏命令
        /// </summary>
        public static void ToggleFullscreenCommandExcuted()
        {
            var window = Application.Current.MainWindow;
            // Any state other than Maximized, including Minimized, takes the else branch and
            // maximizes.
            if (window.WindowState == WindowState.Maximized)
            {
                window.WindowState = WindowState.Normal;
                WindowStatus.EnableDisplayTimeout();
            }
            else
            {
                window.WindowState = WindowState.Maximized;
                //加载禁用休眠
                WindowStatus.DisableDisplayTimeout();
            }

            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(window.WindowState, MessengerTokenHelper.WindowStateToken);
        }

        /// <summary>
        /// Leaves full screen: undoes what ToggleFullscreenCommandExcuted does when maximized.
        /// </summary>
        public static void NormalScreenCommandExcuted()
        {
            var window = Application.Current.MainWindow;
            if (window.WindowState == WindowState.Maximized)
            {
                window.WindowState = WindowState.Normal;
                WindowStatus.EnableDisplayTimeout();
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(window.WindowState, MessengerTokenHelper.WindowStateToken);
            }
        }
    }
}
