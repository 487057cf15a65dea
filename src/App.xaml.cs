using FactoryModel.DbModel;
using H.NotifyIcon;
using System;
using System.Windows;
using VideoPlay.Util;
using VideoPlay.ViewModel;

namespace VideoPlay
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        public static ViewModelLocator Locator => (ViewModelLocator)Current.FindResource("Locator");

        /// <summary>
        /// The tray icon, with its menu on MainViewModel's show, hide and exit.
        /// </summary>
        public static TaskbarIcon Taskbar { get; private set; }

        /// <summary>
        /// Raised when the language changes; controls add their handlers.
        /// </summary>
        public static Action LanguageChange = () => { };

        /// <summary>
        /// Raised with the folder whose video list was opened.
        /// </summary>
        public static Action<FolderModel> PlayReturn = folder => { };

        /// <summary>
        /// True while the return button leads back to a folder's video list.
        /// </summary>
        public static bool canPlayReturn;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            LanguageHelper.LoadLanguage();
            Taskbar = (TaskbarIcon)FindResource("Taskbar");
            Taskbar.ForceCreate(false);
            new MainWindow().Show();
        }
    }
}
