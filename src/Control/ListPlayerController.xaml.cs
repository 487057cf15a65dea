using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using System.Windows.Controls;

namespace VideoPlay.Control
{
    /// <summary>
    /// ListPlayerController.xaml 的交互逻辑
    /// </summary>
    public partial class ListPlayerController : UserControl
    {
        public ListPlayerController()
        {
            InitializeComponent();
            // The payload of a return message is ignored. It only checks text3.
            Messenger.Default.Register<object>(this, FactoryService.Util.MessengerTokenHelper.ReturnCommandToken, ReturnCommand);
            App.LanguageChange += languageChange;
            this.Loaded += ListPlayerController_Loaded;
        }

        private void ListPlayerController_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// The text5 checks run last and override the text1 size. For example, text1 at 12
        /// characters and text5 at 26 characters end at 11. Only when neither check applies is the
        /// size 16.
        /// </summary>
        private void languageChange()
        {
           
            bool flag = false;
            if (text1.Text.Length > 10)
            {
                this.FontSize(14);
                flag = true;
            }
            if (text5.ContentText.Length > 29)
            {
                this.FontSize(9);
                flag = true;
            }
            else if (text5.ContentText.Length > 24)
            {
                this.FontSize(11);
                flag = true;
            }

            if (!flag) {
                this.FontSize(16);
            }
        }

        private void FontSize(int num)
        {
            // text9 keeps its own size.
            text1.FontSize = num;            
            text2.ContentTextFontSize = num;
            text3.ContentTextFontSize = num;
            text4.ContentTextFontSize = num;
            text5.ContentTextFontSize = num;
            text10.ContentTextFontSize = num;
        }

        private void ReturnCommand(object obj)
        {
            this.text3.IsChecked = true;
        }
    }
}
