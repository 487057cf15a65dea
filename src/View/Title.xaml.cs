/*
 * Custom title bar for the main window. Close either ends the process or only hides the window,
 * depending on ValueBase.IsExit. Maximize toggles the window state and border, switches the
 * display timeout and broadcasts the new state through the MVVM Light messenger. TitleViewModel
 * exposes the same toggle as a command without the border change or message.
 */
using FactoryService.Util;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using VideoPlay.Util;

namespace VideoPlay.View
{
    /// <summary>
    /// Title.xaml 的交互逻辑
    /// </summary>
    public partial class Title : UserControl
    {
        /// <summary>
        /// 是否是鼠标点击了最大化
        /// </summary>
        private bool isClickMax = false;

        public Title()
        {
            InitializeComponent();
            btnMax.MouseEnter += BtnMax_MouseEnter;
        }

        private void BtnMax_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            isClickMax = true;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (ValueBase.IsExit)
            {
                // Ends the process at once with exit code 0; the other branch only hides the
                // window, so the app keeps running.
                Environment.Exit(0);
            }
            else
            {
                Window w = Application.Current.MainWindow;
                w.Hide();
                return;
            }
        }

        private void btnHide_Click(object sender, RoutedEventArgs e)
        {
            SystemCommands.MinimizeWindow(Application.Current.MainWindow);
        }

        private void btnMax_Click(object sender, RoutedEventArgs e)
        {
            var w = Application.Current.MainWindow;
            if (w.WindowState == WindowState.Maximized)        //判断目前窗口状态，进而执行相应操作
            {
                w.WindowState = WindowState.Normal;
                // Normal windows get a 20-unit border, maximized ones none.
                App.Locator.VideoPlay.MainWindow.BorderThickness = new Thickness(20);
                WindowStatus.EnableDisplayTimeout();
            }
            else
            {
                w.WindowState = WindowState.Maximized;
                App.Locator.VideoPlay.MainWindow.BorderThickness = new Thickness(0);
                WindowStatus.DisableDisplayTimeout();
            }

            // Sent after the state change, so receivers get the new WindowState.
            Messenger.Default.Send(w.WindowState, MessengerTokenHelper.WindowStateToken);
        }
    }

    public class TitleViewModel : ViewModelBase
    {
        /// <summary>
        /// 最大化命令
        /// 切换窗口状态
        /// 添加按钮最大的切换
        /// </summary>
        public RelayCommand MaxCommand {
            get
            {
                // Every read of MaxCommand builds a new RelayCommand instance.
                return new RelayCommand(() =>
                {
                    Window win = Application.Current.MainWindow;
                    if (win.WindowState == WindowState.Maximized)        //判断目前窗口状态，进而执行相应操作
                    {
                        win.WindowState = WindowState.Normal;
                        WindowStatus.EnableDisplayTimeout();
                    }
                    else
                    {
                        win.WindowState = WindowState.Maximized;
                        WindowStatus.DisableDisplayTimeout();
                    }
                });
            }
        }
    }
}
