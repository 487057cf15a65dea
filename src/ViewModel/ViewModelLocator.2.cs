/*
 * Registers the four view models in the SimpleIoc container, makes it the ServiceLocator provider
 * and exposes each view model as a property. SimpleIoc hands out one shared instance per type,
 * created on first request. These properties work only after a locator has been constructed. The
 * class also holds window-level state: the FFME MediaElement, and IsMax, whose setter switches
 * full screen. OnApplicationLoaded puts the play-list page into the navigation frame.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using System.Windows;
using Unosquare.FFME;
using VideoPlay.Util;
using VideoPlay.View;

namespace VideoPlay.ViewModel
{
    public class ViewModelLocator : ViewModelBase
    {
        public ViewModelLocator()
        {

            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
            SimpleIoc.Default.Register<MainViewModel>();
            SimpleIoc.Default.Register<VideoPlayViewModel>();
            SimpleIoc.Default.Register<NavigateViewModel>();
            SimpleIoc.Default.Register<OpenFileFolderViewModel>();
            
        }
        #region ViewModel声明
        public MainViewModel Main => ServiceLocator.Current.GetInstance<MainViewModel>();
        public VideoPlayViewModel VideoPlay => ServiceLocator.Current.GetInstance<VideoPlayViewModel>();
        public NavigateViewModel Navigate => ServiceLocator.Current.GetInstance<NavigateViewModel>();
        public OpenFileFolderViewModel OpenFileFolder => ServiceLocator.Current.GetInstance<OpenFileFolderViewModel>();
        #endregion

        internal void OnApplicationLoaded()
        {
            NavigateHelper.Frame.Content = new PlayListPage();
        }

        #region property

        private bool isMax;
        public bool IsMax
        {
            get { return isMax; }
            set
            {
                Set(ref isMax, value);
                // The toggle runs on every assignment, even when Set finds the value unchanged and
                // raises no notification.
                NavigateHelper.ToggleFullscreenCommandExcuted();
            }
        }

        private MediaElement mediaElement;
        public MediaElement MediaElement
        {
            get { return mediaElement; }
            set { Set(ref mediaElement, value); }
        }



        #endregion

    }
}
