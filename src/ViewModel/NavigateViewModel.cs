/*
 * Switches the pages shown in the shared navigation frame from the left menu. Each command first
 * checks the type of the frame's current content, so a page already shown is not rebuilt. Most
 * commands close the shared MediaElement when leaving playback. App.canPlayReturn, set when a
 * folder is opened elsewhere, decides whether the return command goes back to that folder's video
 * list or to the play list.
 */
using CommonServiceLocator;
using FactoryModel.DbModel;
using FactoryService.Util;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using VideoPlay.Util;
using VideoPlay.View;

namespace VideoPlay.ViewModel
{
    public class NavigateViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the last folder passed through App.PlayReturn, written by playReturn.
        /// </summary>
        private FolderModel folderModel;

        public NavigateViewModel()
        {
            HistoryCommand = new RelayCommand(HistoryCommandExcuted);
            PlayListCommand = new RelayCommand(PlayListCommandExcuted);
            OpenFileCommand = new RelayCommand(OpenFileCommandExcuted);
            ScreenShotCommand = new RelayCommand(ScreenShotCommandExcuted);
            MoreCommand = new RelayCommand(MoreCommandExcuted);
            PlayreturnCommand=new RelayCommand(PlayreturnCommandExcuted);
            SettingCommand = new RelayCommand(SettingCommandExcuted);
            // Subscribing here lets the folder command in OpenFileFolderViewModel hand the opened
            // folder to this view model through App.PlayReturn.
            App.PlayReturn += playReturn;
       
        }

        private void playReturn(FolderModel obj)
        {
            folderModel = obj;
        }

        /// <summary>
        /// The media is closed only when the page actually changes, whereas the screenshot and
        /// history commands close it even when their page is already shown.
        /// </summary>
        private async void SettingCommandExcuted()
        {
            if (!(NavigateHelper.Frame.Content is SettingPage))
            {
                NavigateHelper.Frame.Content = new SettingPage();

                if (MediaElementHelper.MediaElement!=null&& MediaElementHelper.MediaElement.IsOpen)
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
                // The screenshot list is refreshed only when the page is newly created, not when
                // the command repeats on the same page.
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
            try
            {
                // Position is read before the awaited Close, so the stored Duration is the point
                // playback had reached. That value goes to the in-memory history and to both XML
                // records.
                if (MediaElementHelper.MediaElement != null && MediaElementHelper.MediaElement.IsOpen)
                {
                    App.Locator.VideoPlay.CurrentVideoPlayListModel.Duration = MediaElementHelper.MediaElement.Position;
                    App.Locator.VideoPlay.UpdatePlayHistory(App.Locator.VideoPlay.CurrentVideoPlayListModel);
                    CustomXmlHelper.UpdatePlayHistoryModel(new PlayHistoryModel() { FileSource = App.Locator.VideoPlay.CurrentVideoPlayListModel.FileSource, VideoTitle = App.Locator.VideoPlay.CurrentVideoPlayListModel.Title, AddTime = DateTime.Now, LastPlayTime = DateTime.Now, Duration = App.Locator.VideoPlay.CurrentVideoPlayListModel.Duration }) ;
                    CustomXmlHelper.UpdatePlayListModel(new PlayListModel() { FileSource = App.Locator.VideoPlay.CurrentVideoPlayListModel.FileSource, VideoTitle = App.Locator.VideoPlay.CurrentVideoPlayListModel.Title, Duration = App.Locator.VideoPlay.CurrentVideoPlayListModel.Duration });
                    await MediaElementHelper.MediaElement.Close();
                    // Checks the play list button in the left menu so the menu matches the page,
                    // including when this runs from the return command.
                    App.Locator.VideoPlay.MainWindow.LeftMenu.rbtPlayList.IsChecked = true;
                }

                if (!(NavigateHelper.Frame.Content is PlayListPage))
                {
                    NavigateHelper.Frame.Content = new PlayListPage();
                }

                // These steps run whether or not media was open. Playback is marked closed,
                // NormalScreenCommandExcuted runs, and canPlayReturn is cleared so the next return
                // command comes back here.
                App.Locator.VideoPlay.IsOpen = false;
                NavigateHelper.NormalScreenCommandExcuted();
                App.canPlayReturn = false;
            }
            catch (Exception)
            {
                // Any exception on this path is swallowed and only written to the console, so the
                // page switch may be left partly done.
                Console.WriteLine("退出时错误");
            }
          
        }

        public void GetsTheCurrentVideoFrame()
        {

        }

        private async void HistoryCommandExcuted()
        {
            if (!(NavigateHelper.Frame.Content is PlayHistoryPage))
            {
                NavigateHelper.Frame.Content = new PlayHistoryPage();
                App.Locator.VideoPlay.RefreshPlayHistory();
            }

            if (MediaElementHelper.MediaElement != null && MediaElementHelper.MediaElement.IsOpen)
            {
                await MediaElementHelper.MediaElement.Close();
            }

            App.canPlayReturn = false;
        }

        private void PlayreturnCommandExcuted()
        {
            // canPlayReturn is true after a folder was opened and false after the history or play
            // list command. The VideoListPage shown here displays whatever VideoFileList holds
            // from the last scan or search.
            if (App.canPlayReturn)
            {
                if (!(NavigateHelper.Frame.Content is VideoListPage))
                {
                    NavigateHelper.Frame.Content = new VideoListPage();
                }

                App.Locator.VideoPlay.IsOpen = false;
  
            }
            else
            {
                PlayListCommandExcuted();

            }
        }

        public RelayCommand HistoryCommand { get; private set; }
        public RelayCommand PlayListCommand { get; private set; }
        public RelayCommand OpenFileCommand { get; private set; }
        public RelayCommand ScreenShotCommand { get; private set; }
        public RelayCommand MoreCommand { get; private set; }
        public RelayCommand PlayreturnCommand { get; private set; }
        public RelayCommand SettingCommand { get; private set; }
    }
}
