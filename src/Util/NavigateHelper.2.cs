/*
 * Switches the main window between its saved windowed layout and a borderless, topmost, maximized
 * full-screen mode, with App.PreviousWindowStatus remembering and restoring the earlier layout and
 * the display timeout toggled to match. WindowStyle.None marks that full screen is active.
 */
using System.Windows;
using System.Windows.Controls;
using FactoryControl.Command;

namespace VideoPlay.Util
{
    public class NavigateHelper
    {
        public static Frame Frame => (Application.Current.MainWindow as MainWindow)?.frame;

        public static void ToggleFullscreenCommandExcuted()
        {
            var mWindow = Application.Current.MainWindow;

            if (mWindow.WindowStyle == WindowStyle.None)
            {
                App.PreviousWindowStatus.Apply(mWindow);
                FactoryService.Util.WindowStatus.EnableDisplayTimeout();
            }
            else
            {
                App.PreviousWindowStatus.Capture(mWindow);
                mWindow.WindowStyle = WindowStyle.None;
                mWindow.ResizeMode = ResizeMode.NoResize;
                mWindow.Topmost = true;
                // Setting Normal first makes the Maximized assignment a real change, so a window
                // that is already maximized re-maximizes with the borderless style.
                mWindow.WindowState = WindowState.Normal;
                mWindow.WindowState = WindowState.Maximized;
                FactoryService.Util.WindowStatus.DisableDisplayTimeout();
            }
        }


        public static void NormalScreenCommandExcuted()
        {
            var mWindow = Application.Current.MainWindow;

            if (mWindow.WindowStyle == WindowStyle.None)
            {
                App.PreviousWindowStatus.Apply(mWindow);
                FactoryService.Util.WindowStatus.EnableDisplayTimeout();
            }
        }

    }
}
