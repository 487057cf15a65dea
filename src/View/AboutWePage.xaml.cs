/*
 * Code-behind for an about page whose link buttons start a target built by joining each button's
 * Tag and Content through Process.Start; the second handler also picks an English variant for any
 * language but zh-cn.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace VideoPlay.View
{
    /// <summary>
    /// AboutWePage.xaml 的交互逻辑
    /// </summary>
    public partial class AboutWePage : Page
    {
        public AboutWePage()
        {
            InitializeComponent();
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            System.Diagnostics.Process.Start(string.Format("{0}{1}", btn.Tag, btn.Content));
        }

        private void Button_Click1(object sender, RoutedEventArgs e)
        {
                Button btn = sender as Button;
            string url= string.Format("{0}{1}", btn.Tag, btn.Content);
            // The language is lowercased first, so ZH-CN also keeps the target; otherwise every
            // "_cn" becomes "_en", e.g. page_cn turns into page_en.
            if(Util.LanguageHelper.Getlanguage.ToLower()!="zh-cn")
            {
                url= url.Replace("_cn","_en");
            }
            System.Diagnostics.Process.Start(url);
        }
    }
}
