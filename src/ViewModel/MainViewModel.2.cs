/*
 * Holds the commands bound to the application's main window and tray: showing, closing and exiting
 * the window, and opening store and web pages. It also holds a lazily built catalogue of other
 * products. Each command is a RelayCommand that wraps a private handler. OtherProducts builds its
 * collection on first read, with titles and descriptions taken from LanguageHelper.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using VideoPlay.Util;
using VideoPlay.View;

namespace VideoPlay.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Stays null until OtherProducts is first read, which triggers the build.
        /// </summary>
        private ObservableCollection<FactoryModel.Product> otherProducts;

        public MainViewModel()
        {
            // MvvmLight's keepTargetAlive is false here, so each command refers to its handler
            // weakly.
            ShowWindowCommand = new RelayCommand(ShowWindowCommandExcuted, false);
            ExitApplicationCommand = new RelayCommand(ExitApplicationCommandExcuted, false);
            HideWindowCommand = new RelayCommand(HideWindowCommandExcuted, false);
            OpenOtherProductCommand = new RelayCommand<FactoryModel.Product>(OpenOtherProductCommandExcuted, false);
            OfficeWebsiteCommand = new RelayCommand(OfficeWebsiteCommandExcuted, false);
            MailBoxCommand = new RelayCommand(MailBoxCommandExcuted, false);
            EvalutionCommand = new RelayCommand(EvalutionCommandExcuted, false);
        }

        private void EvalutionCommandExcuted()
        {
            // Hands the store URI to Process.Start, which opens the product page outside the
            // application.
            Process.Start("ms-windows-store://pdp/?productid=<VIDEOPLAY_PRODUCT_ID>");
        }

        private void MailBoxCommandExcuted()
        {
        }

        private void OfficeWebsiteCommandExcuted()
        {
            Process.Start("https://www.vendor-apps.example/cn/");
        }

        /// <summary>
        /// Uses the bound product's StoreAddresss with no null check, so the command parameter must
        /// be a product.
        /// </summary>
        private void OpenOtherProductCommandExcuted(FactoryModel.Product obj)
        {
            Process.Start(obj.StoreAddresss);
        }

        private void HideWindowCommandExcuted()
        {
            // The window is closed, not hidden. ShowWindowCommand therefore builds a new
            // MainWindow, because a closed WPF Window cannot be shown again.
            Application.Current.MainWindow.Close();
        }

        private void ExitApplicationCommandExcuted()
        {
            Application.Current.Shutdown();
        }

        private void ShowWindowCommandExcuted()
        {
            // The new window replaces Application.MainWindow and is shown before the shared frame
            // is pointed at a fresh PlayListPage.
            Application.Current.MainWindow = new MainWindow();
            Application.Current.MainWindow.Show();
            Util.NavigateHelper.Frame.Content = new PlayListPage();
        }

        public RelayCommand ShowWindowCommand
        {
            get;
            private set;
        }

        public RelayCommand HideWindowCommand
        {
            get;
            private set;
        }



        public RelayCommand ExitApplicationCommand
        {
            get;
            private set;
        }

        public RelayCommand<FactoryModel.Product> OpenOtherProductCommand
        {
            get;
            private set;
        }

        public RelayCommand OfficeWebsiteCommand
        {
            get;
            private set;
        }

        public RelayCommand MailBoxCommand
        {
            get;
            private set;
        }

        public RelayCommand EvalutionCommand
        {
            get;
            private set;
        }

        public ObservableCollection<FactoryModel.Product> OtherProducts
        {
            get
            {
                // On the first read the field is null, so InitLoadOtherProducts fills it through
                // the setter; the return then reads the new collection.
                if (otherProducts == null)
                {
                    InitLoadOtherProducts();
                }
                return otherProducts;
            }
            set
            {
                // Set raises PropertyChanged only when the new collection differs from the current
                // one.
                Set(ref otherProducts, value);
            }
        }

        /// <summary>
        /// 初始化其他产品
        /// </summary>
        public void InitLoadOtherProducts()
        {
            // Assigning through the property raises the change notification. The Add calls that
            // follow read the getter, which now finds a non-null field, so the build does not
            // recurse. Each call replaces the whole collection with seven entries in a fixed
            // order.
            OtherProducts = new ObservableCollection<FactoryModel.Product>();

            OtherProducts.Add(new FactoryModel.Product
            {
                Title = LanguageHelper.GetValue("memoEdit_name"),
                Description = LanguageHelper.GetValue("memoEdit_description"),
                ImageSource = "/Resource/Image/memo_icon.png",
                StoreAddresss = "ms-windows-store://pdp/?productid=<MEMO_PRODUCT_ID>"

            });
            OtherProducts.Add(new FactoryModel.Product()
            {
                Title = LanguageHelper.GetValue("pdf_name"),
                Description = LanguageHelper.GetValue("pdf_description"),
                ImageSource = "/Resource/Image/pdf_icon.png",
                StoreAddresss = "ms-windows-store://pdp/?productid=<PDF_PRODUCT_ID>"
            });
            OtherProducts.Add(new FactoryModel.Product()
            {
                Title = LanguageHelper.GetValue("photo_name"),
                Description = LanguageHelper.GetValue("photo_description"),
                ImageSource = "/Resource/Image/photo_icon.png",
                StoreAddresss = "ms-windows-store://pdp/?productid=<PHOTO_PRODUCT_ID>"
            });
            OtherProducts.Add(new FactoryModel.Product()
            {
                Title = LanguageHelper.GetValue("unzip_name"),
                Description = LanguageHelper.GetValue("unzip_description"),
                ImageSource = "/Resource/Image/unzip_icon.png",
                StoreAddresss = "ms-windows-store://pdp/?productid=<UNZIP_PRODUCT_ID>"
            });
            OtherProducts.Add(new FactoryModel.Product()
            {
                Title = LanguageHelper.GetValue("screen_Name"),
                Description = LanguageHelper.GetValue("screen_description"),
                ImageSource = "/Resource/Image/video_icon.png",
                StoreAddresss = "ms-windows-store://pdp/?productid=<SCREEN_PRODUCT_ID>"
            });
            OtherProducts.Add(new FactoryModel.Product()
            {
                Title = LanguageHelper.GetValue("format_name"),
                Description = LanguageHelper.GetValue("format_description"),
                ImageSource = "/Resource/Image/format_icon.png",
                StoreAddresss = "ms-windows-store://pdp/?productid=<FORMAT_PRODUCT_ID>"
            });
            OtherProducts.Add(new FactoryModel.Product()
            {
                Title = LanguageHelper.GetValue("wallpaper_name"),
                Description = LanguageHelper.GetValue("wallpaper_description"),
                ImageSource = "/Resource/Image/wallpaper_icon.png",
                StoreAddresss = "ms-windows-store://pdp/?productid=<WALLPAPER_PRODUCT_ID>"
            });

        }
    }
}
