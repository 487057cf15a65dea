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
            // The payload of a return message is ignored. It only checks rbtPlayList.
            Messenger.Default.Register<object>(this, FactoryService.Util.MessengerTokenHelper.ReturnCommandToken, ReturnCommand);
            App.LanguageChange += languageChange;
            this.Loaded += ListPlayerController_Loaded;
        }

        private void ListPlayerController_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// The rbtPlayHistory checks run last and override the txtTitle size. For example, txtTitle
        /// at 12 characters and rbtPlayHistory at 26 characters end at 11. Only when neither check
        /// applies is the size 16.
        /// </summary>
        private void languageChange()
        {
           
            bool flag = false;
            if (txtTitle.Text.Length > 10)
            {
                this.SetMenuFontSize(14);
                flag = true;
            }
            if (rbtPlayHistory.ContentText.Length > 29)
            {
                this.SetMenuFontSize(9);
                flag = true;
            }
            else if (rbtPlayHistory.ContentText.Length > 24)
            {
                this.SetMenuFontSize(11);
                flag = true;
            }

            if (!flag) {
                this.SetMenuFontSize(16);
            }
        }

        private void SetMenuFontSize(int num)
        {
            // rbtOpenFile keeps its own size.
            txtTitle.FontSize = num;            
            rbtScreenShot.ContentTextFontSize = num;
            rbtPlayList.ContentTextFontSize = num;
            rbtOpenFolder.ContentTextFontSize = num;
            rbtPlayHistory.ContentTextFontSize = num;
            rbtOpenUrl.ContentTextFontSize = num;
        }

        private void ReturnCommand(object obj)
        {
            this.rbtPlayList.IsChecked = true;
        }
    }
}
