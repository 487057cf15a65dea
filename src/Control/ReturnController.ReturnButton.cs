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
        /// <summary>
        /// Sends itself, typed as object, under the return token, so ListPlayerController's
        /// Register&lt;object&gt; receives it.
        /// </summary>
        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            Messenger.Default.Send<object>(this, MessengerTokenHelper.ReturnCommandToken);

        }
    }
}
