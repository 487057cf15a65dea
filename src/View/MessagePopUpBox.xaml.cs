/*
 * A popup window whose single button handler closes the window.
 */
using System.Windows;

namespace VideoPlay.View
{
    /// <summary>
    /// MessagePopUpBox.xaml 的交互逻辑
    /// </summary>
    public partial class MessagePopUpBox : Window
    {
        public MessagePopUpBox()
        {
           InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
