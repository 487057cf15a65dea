/*
 * Serves the main window: its commands show, hide or end the application and open web or store
 * pages through the shell. OtherProducts supplies a list of related store products for binding.
 * That list is built lazily on its first read, with titles and descriptions looked up through
 * LanguageHelper at that moment. The product command receives one of its entries as the bound
 * parameter.
 */
using CommonServiceLocator;
using FactoryModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Media;
using System.Windows;
using VideoPlay.Util;
using VideoPlay.View;

namespace VideoPlay.ViewModel
{
    public class MainViewModel : ViewModelBase
    {

        /// <summary>
        /// Commands are created once here and their setters are private, so bindings see the same
        /// instances for the view model's lifetime.
        /// </summary>
        public MainViewModel()
        {
            ShowWindowCommand = new RelayCommand(ShowWindowCommandExcuted);
            ExitApplicationCommand = new RelayCommand(ExitApplicationCommandExcuted);
            HideWindowCommand = new RelayCommand(HideWindowCommandExcuted);
            // This is a generic command, so the view must pass the clicked Product as
            // CommandParameter; OpenOtherProductCommandExcuted reads its StoreAddresss.
            OpenOtherProductCommand = new RelayCommand<Product>(OpenOtherProductCommandExcuted);
            OfficeWebsiteCommand = new RelayCommand(OfficeWebsiteCommandExcuted);
            MailBoxCommand = new RelayCommand(MailBoxCommandExcuted);
            EvalutionCommand = new RelayCommand(EvalutionCommandExcuted);
        }

        private void EvalutionCommandExcuted()
        {
            // A single string passed to Process.Start is treated as a file name, so the shell
            // resolves the URI scheme to whatever handler is registered for it. The website and
            // product commands use the same pattern.
            Process.Start("ms-windows-store://pdp/?productid=9NM1T5LS4F4T");
        }

        private void MailBoxCommandExcuted()
        {

        }

        private void OfficeWebsiteCommandExcuted()
        {
            Process.Start("https://www.jalbera.com/cn/");
        }

        private void OpenOtherProductCommandExcuted(Product obj)
        {
            // Opens the store page of the entry bound to the clicked item, taken from the list
            // built in InitLoadOtherProducts.
            Process.Start(obj.StoreAddresss);
        }

        private void HideWindowCommandExcuted()
        {
            // Hide keeps the window object and the application alive, so ShowWindowCommandExcuted
            // can bring the same window back with Show.
            App.Current.MainWindow.Hide();
        }

        private void ExitApplicationCommandExcuted()
        {
            // Environment.Exit ends the process at once with exit code 0 rather than closing the
            // windows one by one.
            Environment.Exit(0);
        }
        private void ShowWindowCommandExcuted()
        {
            App.Current.MainWindow.Show();
        }
        public RelayCommand ShowWindowCommand { get; private set; }
        public RelayCommand HideWindowCommand { get; private set; }
        public RelayCommand ExitApplicationCommand { get; private set; }
        public RelayCommand<Product> OpenOtherProductCommand { get; private set; }
        public RelayCommand OfficeWebsiteCommand { get; private set; }
        public RelayCommand MailBoxCommand { get; private set; }
        public RelayCommand EvalutionCommand { get; private set; }


        private ObservableCollection<Product> otherProducts;
        /// <summary>
        /// On the first read the field is null, so InitLoadOtherProducts assigns the list through
        /// the setter, raising PropertyChanged, and that same list is returned. Later reads return
        /// it unchanged until it is replaced.
        /// </summary>
        public ObservableCollection<Product> OtherProducts { get
            {
                if (otherProducts is null)
                {
                    InitLoadOtherProducts();
                }

                return otherProducts; 
            }
            // Set stores the value and raises PropertyChanged only when it differs from the
            // current one.
            set => Set(ref otherProducts, value);
        }

        /// <summary>
        /// Builds the product list in a fixed order. Text comes from LanguageHelper when this runs,
        /// so after a language change the titles stay as they were unless this method is called
        /// again. Calling it again replaces the whole collection and notifies bindings.
        /// </summary>
        public void InitLoadOtherProducts()
        {
            // Each entry pairs a title key and a description key with a relative image resource
            // path and a store page address. The player entry uses the same store address as
            // EvalutionCommand, and the audioGet and AudioEditor entries share one image.
            OtherProducts = new ObservableCollection<Product>()
            {
               new Product(){ Title=LanguageHelper.GetValue("memoEdit_name"), Description=LanguageHelper.GetValue("memoEdit_description"), ImageSource="/Resource/Image/备忘录.png",StoreAddresss= "ms-windows-store://pdp/?productid=9NPH591HJXKZ" },
                     new Product(){ Title=LanguageHelper.GetValue("screen_Name"), Description=LanguageHelper.GetValue("screen_description"), ImageSource="/Resource/Image/录屏.png", StoreAddresss= "ms-windows-store://pdp/?productid=9PJMTJ0WTCTZ" },
                     new Product(){ Title = LanguageHelper.GetValue("format_name"), Description = LanguageHelper.GetValue("format_description"), ImageSource="/Resource/Image/format_icon.png",StoreAddresss= "ms-windows-store://pdp/?productid=9NPSX9N4T3TJ" },
                     new Product(){ Title = LanguageHelper.GetValue("unzip_name"), Description = LanguageHelper.GetValue("unzip_description"), ImageSource="/Resource/Image/unzip_icon.png",StoreAddresss= "ms-windows-store://pdp/?productid=9MT44RNLPXXT" },
                     new Product(){ Title = LanguageHelper.GetValue("screenImg_name"), Description = LanguageHelper.GetValue("screenImg_description"), ImageSource="/Resource/Image/截图.png" ,StoreAddresss= "ms-windows-store://pdp/?productid=9PF2MK4H77F6"},
                     new Product(){ Title = LanguageHelper.GetValue("wallpaper_name"), Description = LanguageHelper.GetValue("wallpaper_description"), ImageSource="/Resource/Image/wallpaper_icon.png", StoreAddresss= "ms-windows-store://pdp/?productid=9MTQ0DGS82GJ"},
                     new Product(){ Title = LanguageHelper.GetValue("speedtest_name"), Description = LanguageHelper.GetValue("speedtest_description"), ImageSource="/Resource/Image/测速.png", StoreAddresss= "ms-windows-store://pdp/?productid=9P0WS875JXQ8"},
                     new Product(){ Title = LanguageHelper.GetValue("day_name"), Description = LanguageHelper.GetValue("day_description"), ImageSource="/Resource/Image/纪念日.png", StoreAddresss= "ms-windows-store://pdp/?productid=9NWN0KBPG24Z"},
                     new Product(){ Title = LanguageHelper.GetValue("pdf_name"), Description = LanguageHelper.GetValue("pdf_description"), ImageSource="/Resource/Image/pdf_icon.png", StoreAddresss= "ms-windows-store://pdp/?productid=9PKS1RP1XFB8"},
                     new Product(){ Title = LanguageHelper.GetValue("photo_name"), Description = LanguageHelper.GetValue("photo_description"), ImageSource="/Resource/Image/photo_icon.png",StoreAddresss= "ms-windows-store://pdp/?productid=9NKC7MQ4LNWP"},
                     new Product() { Title = LanguageHelper.GetValue("player_name"), Description = LanguageHelper.GetValue("player_description"), StoreAddresss= "ms-windows-store://pdp/?productid=9NM1T5LS4F4T" ,ImageSource= "/Resource/Image/视频播放.png"},
                     new Product() { Title = LanguageHelper.GetValue("encrypt_name"), Description = LanguageHelper.GetValue("encrypt_description"), StoreAddresss= "ms-windows-store://pdp/?productid=9P8F5CSGDQ97" ,ImageSource= "/Resource/Image/加密.png"},
                     new Product() { Title = LanguageHelper.GetValue("weather_name"), Description = LanguageHelper.GetValue("weather_description"), StoreAddresss= "ms-windows-store://pdp/?productid=9NVKJ68QL691" ,ImageSource= "/Resource/Image/天气.png"},
                     new Product() { Title = LanguageHelper.GetValue("audioGet_name"), Description = LanguageHelper.GetValue("audioGet_description"), StoreAddresss= "ms-windows-store://pdp/?productid=9NCZP3MS96SP" ,ImageSource= "/Resource/Image/音频剪辑.png"},
                     new Product() { Title = LanguageHelper.GetValue("watermark_name"), Description = LanguageHelper.GetValue("watermark_description"), StoreAddresss= "ms-windows-store://pdp/?productid=9PMSX64DT05V" ,ImageSource= "/Resource/Image/去水印.png"},
                     new Product() { Title = LanguageHelper.GetValue("AudioEditor_name"), Description = LanguageHelper.GetValue("AudioEditor_description"), StoreAddresss= "ms-windows-store://pdp/?productid=9N5VWVKJZ34M" ,ImageSource= "/Resource/Image/音频剪辑.png"},
                     new Product() { Title = LanguageHelper.GetValue("VoiceRecorder_name"), Description = LanguageHelper.GetValue("VoiceRecorder_description"), StoreAddresss= "ms-windows-store://pdp/?productid=9MW8PMP9PN0H" ,ImageSource= "/Resource/Image/录音.png"},
                     new Product() { Title = LanguageHelper.GetValue("Calendar_name"), Description = LanguageHelper.GetValue("Calendar_description"), StoreAddresss= "ms-windows-store://pdp/?productid=9N2RCHR57QTX" ,ImageSource= "/Resource/Image/日历.png"},
            };
        }
    }
}
