/*
 * Settings page that loads the current options into its controls, lets the user edit them, and
 * writes them back on Confirm. LoadSettings reads the autostart entry from the current user's Run
 * registry key, the language list, ValueBase flags and the project folder. It runs on Loaded, on
 * Cancel, after Confirm and from RefreshLanguage. btnConfirm_Click stores the edits through
 * ValueBase and LanguageHelper and adds or removes the Run entry through startup. It then reloads
 * the page and tells the rest of the app about the language change. The checkbox handlers only
 * swap label text, and nothing is stored until Confirm.
 */
using FactoryControl;
using FactoryService.Util;
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using VideoPlay.Util;
using Forms = System.Windows.Forms;
using WinVersion = System.Environment;
using System.Diagnostics;
using System.Windows.Threading;


namespace VideoPlay.View
{
    /// <summary>
    /// SettingPage.xaml 的交互逻辑
    /// </summary>
    public partial class SettingPage : Page
    {
        /// <summary>
        /// Maps each display name shown in cmbLanguage to its region code. It is rebuilt on every
        /// LoadSettings, so Confirm can look up whatever name the combo box currently holds.
        /// </summary>
        private static Dictionary<string, string> languageDic;
        public SettingPage()
        {
            InitializeComponent();
            // Subscribing to Loaded refills the controls each time the page is loaded, not just
            // once at construction.
            this.Loaded += SettingPage_Loaded;
        }

        private void SettingPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs LoadSettings synchronously on the UI thread at Loaded priority.
            Application.Current.Dispatcher.Invoke(() =>
            {
                LoadSettings();
            }, DispatcherPriority.Loaded);
        }

        /// <summary>
        /// Rebuilds every control so names and labels follow the current language; the bool
        /// argument is ignored.
        /// </summary>
        private void RefreshLanguage(bool obj)
        {
            LoadSettings();
        }

        private void LoadSettings()
        {
            // If reading the registry throws, the method returns here, so the language list,
            // labels, exit option and folder are not refreshed on that call.
            try
            {
                RegistryKey regService = Registry.CurrentUser;
                RegistryKey regist = regService.OpenSubKey(@"Software\\Microsoft\\Windows\\CurrentVersion\\Run\");
                var value = regist.GetValue("JcShutdown");
                regist.Close();
                // chbStartup is checked only when the value equals exactly the quoted executable
                // path plus " autostart", the form startup(true) writes; for C:\App\VideoPlay.exe
                // that is "\"C:\App\VideoPlay.exe\" autostart".
                if (value == null || ("\"" + Forms.Application.ExecutablePath + "\" autostart" != value.ToString()))
                {
                    chbStartup.IsChecked = false;
                }
                else
                {
                    chbStartup.IsChecked = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return;
            }
            var userLanguage = UserLanguageExtend.GetLanguageList<UserLanguageEnum>().ToList();
            // Both the dictionary and the combo items are rebuilt from scratch, so repeated loads
            // neither duplicate items nor hit a duplicate-key error in Add.
            languageDic = new Dictionary<string, string>();
            cmbLanguage.Items.Clear();
            var currentLanguage = LanguageHelper.Getlanguage;
            foreach (var item in userLanguage)
            {
                languageDic.Add(item.DisplayName, item.RegionCode);
                cmbLanguage.Items.Add(item.DisplayName);
                // Region codes are compared case-insensitively, so "zh-CN" matches "zh-cn"; if
                // none matches, nothing is selected and a later Confirm fails in its catch.
                if (item.RegionCode.ToLower() == currentLanguage.ToLower())
                {
                    cmbLanguage.SelectedItem = item.DisplayName;
                }
            }
            chbSend.IsChecked = ValueBase.IsSend;
            // The label names the action the checkbox stands for: "CloseSend" while checked,
            // "OpenSend" while unchecked. The same rule applies to chbStartup and txtStartup.
            if (chbSend.IsChecked == true)
            {
                txtSend.Text = LanguageHelper.GetValue("CloseSend");
            }
            else
            {
                txtSend.Text = LanguageHelper.GetValue("OpenSend");
            }

            if (chbStartup.IsChecked == true)
            {
                txtStartup.Text = LanguageHelper.GetValue("CloseSend");
            }
            else
            {
                txtStartup.Text = LanguageHelper.GetValue("OpenSend");
            }
            radioExit.IsChecked = ValueBase.IsExit;
            txtFileFolder.Text = ValueBase.ProjectFileFolder;
        }

        private void chbSend_Checked(object sender, RoutedEventArgs e)
        {
            txtSend.Text = LanguageHelper.GetValue("CloseSend");
        }

        private void chbSend_Unchecked(object sender, RoutedEventArgs e)
        {
            txtSend.Text = LanguageHelper.GetValue("OpenSend");
        }

        /// <summary>
        /// Only fills the folder text box; a cancelled dialog leaves it unchanged, and the folder
        /// is saved only by Confirm.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog();
            dialog.IsFolderPicker = true;
            if (dialog.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
            {
                txtFileFolder.Text = dialog.FileName;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel discards unsaved edits by reloading from the stored values and the registry.
            LoadSettings();
        }

        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            var codeResult = true;
            // Steps run in order and the first exception skips the rest, so settings stored before
            // the failing step stay stored while codeResult turns false.
            try
            {
                ValueBase.SetFolder(txtFileFolder.Text);
                var language = languageDic[cmbLanguage.SelectedItem.ToString()];
                ValueBase.SetLanguage(language);
                ValueBase.IsExit = radioExit.IsChecked == true;
                ValueBase.IsSend = chbSend.IsChecked == true;
                // The language is applied before the label texts below are looked up.
                LanguageHelper.LanguageSetting(language);
                if (chbStartup.IsChecked == false)
                {
                    startup(false);
                }
                else
                {
                    startup(true);
                }
                Thread.Sleep(100);
                if (chbSend.IsChecked == true)
                {
                    txtSend.Text = LanguageHelper.GetValue("CloseSend");
                }
                else
                {
                    txtSend.Text = LanguageHelper.GetValue("OpenSend");
                }

                if (chbStartup.IsChecked == true)
                {
                    txtStartup.Text = LanguageHelper.GetValue("CloseSend");
                }
                else
                {
                    txtStartup.Text = LanguageHelper.GetValue("OpenSend");
                }
            }
            catch (Exception)
            {
                codeResult = false;
            }
            // These run whether or not saving succeeded, so the page always shows the stored state
            // and the message reports the outcome, e.g. the "SaveSetting" text followed by the
            // "Success" text.
            LoadSettings();
            App.Locator.Main.InitLoadOtherProducts();
            App.LanguageChange();
            var msg = LanguageHelper.GetValue("SaveSetting");
            var result = codeResult ? LanguageHelper.GetValue("Success") : LanguageHelper.GetValue("Failed");
            MessageBox.Show($"{msg}{result}", msg, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        private void btnSoft_Click(object sender, RoutedEventArgs e)
        {
            // Opens the Store publisher page through its URI scheme; any failure is swallowed.
            try
            {
                Process.Start($"ms-windows-store://publisher/?name=Example Software Co., Ltd");
            }
            catch
            {

            }
        }

        private void btnMark_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the Store review page for the product; any failure is swallowed.
                Process.Start($"ms-windows-store://review/?productid=YOUR_STORE_PRODUCT_ID");
            }
            catch
            {

            }
        }

        /// <summary>
        /// Looks up the packaged startup task by its id and returns its state; this is separate
        /// from the registry entry that startup manages.
        /// </summary>
        public async Task<Windows.ApplicationModel.StartupTaskState> State()
		{
			var task = await Windows.ApplicationModel.StartupTask.GetAsync("VideoPlayAutoLaunchTask");
			return task.State;
		}

        /// <summary>
        /// true writes the Run value as the quoted executable path plus " autostart"; false deletes
        /// it. CreateSubKey opens the key or creates it if absent.
        /// </summary>
        public void startup(bool boot)
        {
            if (boot)
            {
                var exePath = Forms.Application.ExecutablePath;
                exePath = "\"" + exePath + "\"";
                var newPath = exePath + " autostart";
                RegistryKey regService = Registry.CurrentUser;
                RegistryKey regist = regService.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
                regist.SetValue("JcShutdown", newPath);
                regist.Close();
                regService.Close();
            }
            else
            {
                RegistryKey regService = Registry.CurrentUser;
                RegistryKey regist = regService.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
                // Passing false means a missing value is not an error, so turning autostart off
                // twice is harmless.
                regist.DeleteValue("JcShutdown", false);
                regist.Close();
                regService.Close();
            }
        }

        private void chbStartup_Checked(object sender, RoutedEventArgs e)
        {
            txtStartup.Text = LanguageHelper.GetValue("CloseSend");
        }

        private void chbStartup_Unchecked(object sender, RoutedEventArgs e)
        {
            txtStartup.Text = LanguageHelper.GetValue("OpenSend");
        }
    }
}
