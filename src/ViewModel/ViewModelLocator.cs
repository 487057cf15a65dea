/*
 * Central registry for the view models. The constructor makes SimpleIoc the service locator and
 * registers four view model types, and each property resolves its type from it. It also keeps a
 * bindable MediaElement and an IsMax flag whose setter switches full screen.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using Unosquare.FFME;
using VideoPlay.Util;
using VideoPlay.View;

namespace VideoPlay.ViewModel
{
    public class ViewModelLocator:ViewModelBase
    {
        public ViewModelLocator()
        {
            // Must run before any property getter, since the getters resolve through
            // ServiceLocator.Current.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
            SimpleIoc.Default.Register<MainViewModel>();
            SimpleIoc.Default.Register<VideoPlayViewModel>();
            SimpleIoc.Default.Register<NavigateViewModel>();
            SimpleIoc.Default.Register<OpenFileFolderViewModel>();
        }

        /// <summary>
        /// GetInstance without a key returns SimpleIoc's single default instance, so repeated reads
        /// yield the same object.
        /// </summary>
        public MainViewModel Main { get => ServiceLocator.Current.GetInstance<MainViewModel>(); }

        public VideoPlayViewModel VideoPlay { get => ServiceLocator.Current.GetInstance<VideoPlayViewModel>(); }

        public NavigateViewModel Navigate { get => ServiceLocator.Current.GetInstance<NavigateViewModel>(); }

        public OpenFileFolderViewModel OpenFileFolder { get => ServiceLocator.Current.GetInstance<OpenFileFolderViewModel>(); }

        internal void OnApplicationLoaded()
        {
            // Relies on NavigateHelper.Frame, which is null unless the main window is a
            // MainWindow.
            NavigateHelper.Frame.Content = new PlayListPage();
        }

        private bool isMax;
        public bool IsMax
        {
            get
            {
                return isMax;
            }
            set
            {
                Set(ref isMax, value);
                // The switch follows the window's current state, not the assigned value: each
                // assignment maximizes a normal window or restores a maximized one.
                NavigateHelper.ToggleFullscreenCommandExcuted();
            }
        }

        private MediaElement mediaElement;
        public MediaElement MediaElement
        {
            get
            {
                return mediaElement;
            }
            set
            {
                Set(ref mediaElement, value);
            }
        }

    }
}
