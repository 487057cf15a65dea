/*
 * Subscribes each new control to the default messenger's return token, so any object sent there,
 * such as ReturnController's click, checks rbtPlayList.
 */
using System.Windows;
using System.Windows.Controls;
using FactoryService.Util;
using GalaSoft.MvvmLight.Messaging;

namespace VideoPlay.Control
{
    /// <summary>
    /// ListPlayerController.xaml 的交互逻辑
    /// </summary>
    public partial class ListPlayerController 
    {
        public ListPlayerController()
        {
            InitializeComponent();

            Messenger.Default.Register<object>(this, MessengerTokenHelper.ReturnCommandToken, ReturnCommand);
        }

        private void ReturnCommand(object obj)
        {
            rbtPlayList.IsChecked = true;

        }
    }

}
