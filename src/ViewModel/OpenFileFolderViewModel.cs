/*
 * Manages the watched folders, the scan of their video files, search, starting playback and
 * screenshot files. Folders come from a fixed default entry plus those stored through
 * CustomXmlHelper. Opening a folder or typing search text clears VideoFileList and scans on a
 * worker thread, which adds each file with its thumbnail back on the UI thread. scanVersion ties
 * each scan to its run, so results of an older scan are dropped. Opening a folder also sets
 * App.canPlayReturn and notifies NavigateViewModel through App.PlayReturn.
 */
using CommonServiceLocator;
using FactoryModel.DbModel;
using FactoryService.Util;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using VideoPlay.Util;
using VideoPlay.View;

namespace VideoPlay.ViewModel
{
    public class OpenFileFolderViewModel:ViewModelBase
    {
        /// <summary>
        /// Holds the play page created by PlayVideoCommandExcuted, which is reused while it is
        /// still the frame's content.
        /// </summary>
        private VideoPlayPage playPage;
        private ObservableCollection<FolderModel> folderList;
        private ObservableCollection<VideoFileModel> videoFileList;
        private bool hasVideoFile;
        private string searchText;
        /// <summary>
        /// Raised by each new scan on the UI thread; a scan adds only while it is still the newest.
        /// </summary>
        private int scanVersion;

        public OpenFileFolderViewModel()
        {
            DeleteFolderCommand = new RelayCommand<FolderModel>(DeleteFolderCommandExcuted);
            OpenFolderCommand = new RelayCommand<FolderModel>(OpenFolderCommandExcuted);
            AddFolderCommand = new RelayCommand(AddFolderCommandExcuted);
            PlayVideoCommand = new RelayCommand<VideoFileModel>(PlayVideoCommandExcuted);
            TextChangedCommand = new RelayCommand<string>(TextChangedCommandExcuted);
            OpenImageCommand= new RelayCommand<ScreenShotListModel>(OpenImageCommandExcuted);
            DeleteImageCommand= new RelayCommand<ScreenShotListModel>(DeleteImageCommandExcuted);
        }

        /// <summary>
        /// The item leaves the shared screenshot collection first. The image file is then deleted
        /// only if it still exists, so a missing file does not throw.
        /// </summary>
        private void DeleteImageCommandExcuted(ScreenShotListModel obj)
        {
            App.Locator.VideoPlay.ScreenShotModels.Remove(obj);
            if (File.Exists(obj.ImageSource))
            {
                File.Delete(obj.ImageSource);
            }
        }

        private void OpenImageCommandExcuted(ScreenShotListModel obj)
        {
            using (System.Diagnostics.Process process = new System.Diagnostics.Process())
            {
                process.StartInfo.FileName = "explorer";
                process.StartInfo.Arguments = "/select,\"" + obj.ImageSource + "\"";
                process.Start();
            }
        }

        public void TextChangedCommandExcuted(string text)
        {
            // Empty or whitespace text returns to the folder page instead of starting a search.
            if (string.IsNullOrWhiteSpace(text))
            {
               
                NavigateHelper.Frame.Content = new OpenFilePage();
                return;
            }
          
            // Searches every folder in the current list, stored ones included, then shows the
            // results page. An existing results page only gets the new text in its search box.
            SearchVideoFileList(FolderList.ToList(), text);
            if (!(NavigateHelper.Frame.Content is VideoListPage))
            {
        
                NavigateHelper.Frame.Content = new VideoListPage(text);
            }
            else
            {
                ((VideoListPage)NavigateHelper.Frame.Content).txtSearchVideo.Text = text;
            }
        }

        private void PlayVideoCommandExcuted(VideoFileModel obj)
        {
            // This is a reference comparison: if the frame shows anything other than the stored
            // page, even another VideoPlayPage, a new page is built. Otherwise the running page
            // switches to the new file.
            if (NavigateHelper.Frame.Content!=playPage) 
            {
                playPage = new VideoPlayPage(obj);
                NavigateHelper.Frame.Content = playPage;
            }
            else
            {
                playPage.ChangePlay(obj);
            }

            // Each play adds a play list record with the current time, then updates the in-memory
            // history and applies the play settings for this file.
            CustomXmlHelper.AddPlayListModel(new PlayListModel() { FileSource =obj.FileFullName,VideoTitle=obj.FileName,AddTime=DateTime.Now });
            App.Locator.VideoPlay.UpdatePlayHistory(obj);
            App.Locator.VideoPlay.PlayVideoSetting(obj);
        }

        private void AddFolderCommandExcuted()
        {
            CommonOpenFileDialog dialog = new CommonOpenFileDialog();
            dialog.IsFolderPicker = true;
            if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
            {

                DirectoryInfo folder = new DirectoryInfo(dialog.FileName);

                // Folders added here are deletable, unlike the default entry from
                // RefreshFolderList. They are shown at once and also stored for later runs.
                FolderModel model = new FolderModel() { FolderName = folder.Name, CanDelete = true, FolderFullName = dialog.FileName };
                FolderList.Add(model);
                CustomXmlHelper.AddFolderModel(model);
            }
        }

        private void OpenFolderCommandExcuted(FolderModel obj)
        {
            // The scan starts before the page is set, so it fills VideoFileList while the page is
            // already visible.
            RefreshVideoFileList(obj);

            NavigateHelper.Frame.Content = new VideoListPage();

            App.canPlayReturn = true;
            // Marks that the return command can come back to this folder's list, and hands the
            // folder to NavigateViewModel.
            App.PlayReturn(obj);
        
        }

        private void DeleteFolderCommandExcuted(FolderModel obj)
        {
            FolderList.Remove(obj);
            CustomXmlHelper.DeleteFolderModel(obj);
        }

        public ObservableCollection<FolderModel> FolderList { get {

                // The first read loads the folders. RefreshFolderList then replaces the empty
                // collection with the loaded one through the setter, and that one is returned.
                if (folderList is null)
                {
                    folderList = new ObservableCollection<FolderModel>();
                    RefreshFolderList();

                }

                return folderList; } set => Set(ref folderList, value); }
        public ObservableCollection<VideoFileModel> VideoFileList { get
            {
                if (videoFileList is null) 
                {
                    videoFileList = new ObservableCollection<VideoFileModel>();
                }

                return videoFileList;
            } set => Set(ref videoFileList, value); }

        private void RefreshFolderList()
        {
            List<FolderModel> list = new List<FolderModel>();
            list.Add(new FolderModel() { FolderName = "FileFolder", CanDelete = false, FolderFullName = ValueBase.FileFolder });
            var storedFolders= CustomXmlHelper.GetFolderModels();
            foreach (var item in storedFolders)
            {
               // Missing stored folders are recreated, since DirectoryInfo.GetFiles in a later
               // scan throws for a directory that does not exist.
               if (!Directory.Exists(item.FolderFullName))
	            {
                    Directory.CreateDirectory(item.FolderFullName);
	            }
            }
            // The stored folders are read again here, after the directories were created, and they
            // follow the default entry, which stays first in this list.
            list.AddRange(CustomXmlHelper.GetFolderModels());

            FolderList = new ObservableCollection<FolderModel>(list);
        }

        private void RefreshVideoFileList(FolderModel model)
        {
            VideoFileList.Clear();
            HasVideoFile = false;
            // For example, opening folder A gives version 1, and opening folder B gives version 2
            // before A's scan ends. A's pending callbacks compare 1 with 2 and add nothing, so
            // only B's files appear.
            int version = ++scanVersion;

            Task.Run(() => {

                DirectoryInfo directory = new DirectoryInfo(model.FolderFullName);
                ScanVideoFiles(directory, version);
            });
        }

        private void SearchVideoFileList(List<FolderModel> folders,string fileName)
        {
            VideoFileList.Clear();
            HasVideoFile = false;
            int version = ++scanVersion;

            Task.Run(() => {
                foreach (var item in folders)
                {
                    DirectoryInfo directory = new DirectoryInfo(item.FolderFullName);
                    // Folders are scanned one after another on a single worker thread, so results
                    // arrive in folder order.
                    ScanVideoFiles(directory, version, fileName);
                }     
            });
        }

        public bool HasVideoFile { get => hasVideoFile; set => Set(ref hasVideoFile, value); }
        public string SearchText { get => searchText; set => Set(ref searchText, value); }

        /// <summary>
        /// Only the files directly inside directory are scanned; subdirectories are not visited.
        /// With fileName null or whitespace, every video file is listed. Once a newer scan has
        /// started, this one adds nothing more.
        /// </summary>
        private void ScanVideoFiles(DirectoryInfo directory,int version,string fileName=null)
        {
            // Thumbnails are 256 wide and 256 * 9 / 16 = 144 high, a 16:9 box.
            int pic_size = 256;
            foreach (var file in directory.GetFiles())
            {
               
                if (string.IsNullOrWhiteSpace(fileName))
                {
                    if (Util.CheckFileType.ValidationVideoFile(file.FullName))
                    {
                        // Invoke blocks this worker until the UI thread has run the callback. The
                        // version check runs there because scanVersion is changed only by the
                        // commands running on the UI thread.
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            if (version != scanVersion) return;
                            BitmapSource bitmapSource= WindowsThumbnailProvider.BitmapToBitmapImage(file.FullName,pic_size,pic_size * 9 / 16);
                            VideoFileList.Add(new VideoFileModel() { FileName = file.Name, FileFullName = file.FullName, ImageSource=bitmapSource });
                        }));
                        // This is read after Invoke returns, so the count includes the file just
                        // added; if the callback returned early, it reflects the newer scan's
                        // list.
                        HasVideoFile = VideoFileList.Count > 0;
                    }
                }
                else
                {
                    // string.Contains is ordinal and case-sensitive, so searching clip matches
                    // myclip.mp4 but not Clip.mp4.
                    if (file.Name.Contains(fileName)&& Util.CheckFileType.ValidationVideoFile(file.FullName))
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            if (version != scanVersion) return;
                            BitmapSource bitmapSource = WindowsThumbnailProvider.BitmapToBitmapImage(file.FullName, pic_size, pic_size * 9 / 16);
                            VideoFileList.Add(new VideoFileModel() { FileName = file.Name, FileFullName = file.FullName, ImageSource = bitmapSource });
                        }));
                        HasVideoFile = VideoFileList.Count > 0;
                    }
                }
             

            }
        }

        public RelayCommand<FolderModel> DeleteFolderCommand { get; private set; }
        public RelayCommand<FolderModel> OpenFolderCommand { get; private set; }
        public RelayCommand AddFolderCommand { get; private set; }
        public RelayCommand<VideoFileModel> PlayVideoCommand { get; private set; }
        public RelayCommand<string> TextChangedCommand { get; private set; }
        public RelayCommand<ScreenShotListModel> OpenImageCommand { get; private set; }
        public RelayCommand<ScreenShotListModel> DeleteImageCommand { get; private set; }
    }
}
