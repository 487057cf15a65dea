/*
 * Switches the shared NavigateHelper.Frame between the application's pages. Each command creates a
 * new page only when the frame is not already showing a page of that type, so repeated clicks keep
 * the current page. The history, play-list and screenshot commands also close the shared
 * MediaElement whenever it is open. The settings command closes it only when it actually switches
 * pages. The open-file and more commands leave playback running.
 */
using GalaSoft.MvvmLight;
using System;
using GalaSoft.MvvmLight.Command;
using VideoPlay.View;
using VideoPlay.Util;

namespace VideoPlay.ViewModel
{
    public class NavigateViewModel:ViewModelBase
    {
        public NavigateViewModel()
        {
            HistoryCommand = new RelayCommand(HistoryCommandExcuted, false);
            PlayListCommand = new RelayCommand(PlayListCommandExcuted, false);

            OpenFileCommand = new RelayCommand(OpenFileCommandExcuted, false);
            ScreenShotCommand = new RelayCommand(ScreenShotCommandExcuted, false);
            MoreCommand = new RelayCommand(MoreCommandExcuted, false);
            SettingCommand = new RelayCommand(SettingCommandExcuted, false);

        }

        /// <summary>
        /// The frame switches before the await, so the new page shows while the media element is
        /// still closing.
        /// </summary>
        private async void SettingCommandExcuted()
        {
            if (!(NavigateHelper.Frame.Content is SettingPage))
            {
                NavigateHelper.Frame.Content = new SettingPage();
                // Playback is closed only when the page actually changes; a click while already on
                // SettingPage does nothing.
                if (MediaElementHelper.MediaElement != null && MediaElementHelper.MediaElement.IsOpen)
                {
                    await MediaElementHelper.MediaElement.Close();
                }
            }
        }

        private void MoreCommandExcuted()
        {
            if (!(NavigateHelper.Frame.Content is AboutWePage))
            {
                NavigateHelper.Frame.Content = new AboutWePage();
            }
        }

        private async void ScreenShotCommandExcuted()
        {
            if (!(NavigateHelper.Frame.Content is ScreenShotPage))
            {
                NavigateHelper.Frame.Content = new ScreenShotPage();
                // The screenshot list is refreshed only when a new ScreenShotPage is created,
                // while playback is closed on every click.
                App.Locator.VideoPlay.RefreshScreenShot();
            }
            if (MediaElementHelper.MediaElement != null && MediaElementHelper.MediaElement.IsOpen)
            {
                await MediaElementHelper.MediaElement.Close();
            }
        }

        private void OpenFileCommandExcuted()
        {
            if (!(NavigateHelper.Frame.Content is OpenFilePage))
            {
                NavigateHelper.Frame.Content = new OpenFilePage();
            }
        }

        private async void PlayListCommandExcuted()
        {
            if (!(NavigateHelper.Frame.Content is PlayListPage))
            {
                NavigateHelper.Frame.Content = new PlayListPage();
            }
            if (MediaElementHelper.MediaElement != null && MediaElementHelper.MediaElement.IsOpen)
            {
                await MediaElementHelper.MediaElement.Close();
            }
            // After closing the media element, the play state is cleared and the window leaves
            // full screen, so the list page shows in normal size.
            App.Locator.VideoPlay.IsOpen = false;
            //退出全屏 
            NavigateHelper.NormalScreenCommandExcuted();
        }

        private async void HistoryCommandExcuted()
        {
            if (!(NavigateHelper.Frame.Content is PlayHistoryPage))
            {
                NavigateHelper.Frame.Content = new PlayHistoryPage();
            }
            // Closing runs whether or not the page changed, so a click on History always stops any
            // open video.
            if (MediaElementHelper.MediaElement != null && MediaElementHelper.MediaElement.IsOpen)
            {
                await MediaElementHelper.MediaElement.Close();
            }
        }

        public RelayCommand HistoryCommand
        {
            get; private set;
        }

        public RelayCommand PlayListCommand
        {
            get; private set;
        }

        public RelayCommand OpenFileCommand
        {
            get;
            private set;
        }

        public RelayCommand ScreenShotCommand
        {
            get;
            private set;
        }

        public RelayCommand MoreCommand
        {
            get;
            private set;
        }

        public RelayCommand SettingCommand
        {
            get;
            private set;
        }
    }
}
