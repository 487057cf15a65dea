using System.Windows;
using System.Windows.Controls;
using FactoryService.Util;
using GalaSoft.MvvmLight.Messaging;

namespace VideoPlay.Control
{
    /// <summary>
    /// ReturnController.xaml 的交互逻辑
    /// </summary>
    public partial class ReturnController 
    {
        public ReturnController()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sends itself as the message under the return token, which ListPlayerController receives
        /// as its object payload.
        /// </summary>
        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            Messenger.Default.Send(this, MessengerTokenHelper.ReturnCommandToken);

        }
    }
}
