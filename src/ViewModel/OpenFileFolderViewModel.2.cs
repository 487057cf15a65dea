/*
 * A view model that keeps a list of video folders and lists, searches and plays the video files
 * inside them. It also opens and deletes screenshot images. The folder list is built from a fixed
 * app folder plus the folders saved through CustomXmlHelper, and adding or deleting a folder
 * updates both the in-memory list and that store. Opening a folder or typing search text clears
 * VideoFileList and starts a background scan that reports each matching video back on the UI
 * dispatcher. Each scan carries a number from scanVersion, so results from an older scan stop
 * being added as soon as a newer one starts.
 */
using FactoryModel.DbModel;
using FactoryService.Util;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using VideoPlay.Util;
using VideoPlay.View;

namespace VideoPlay.ViewModel
{
    public class OpenFileFolderViewModel : ViewModelBase
    {
        public OpenFileFolderViewModel()
        {
            // Each command's handler is wired once here; the getters are private-set, so these
            // instances are the ones the views bind to.
            DeleteFolderCommand = new RelayCommand<FolderModel>(DeleteFolderCommandExcuted);
            OpenFolderCommand = new RelayCommand<FolderModel>(OpenFolderCommandExcuted);
            AddFolderCommand = new RelayCommand(AddFolderCommandExcuted);
            PlayVideoCommand = new RelayCommand<VideoFileModel>(PlayVideoCommandExcuted);
            TextChangedCommand = new RelayCommand<string>(TextChangedCommandExcuted);
            OpenImageCommand = new RelayCommand<ScreenShotListModel>(OpenImageCommandExcuted);
            DeleteImageCommand = new RelayCommand<ScreenShotListModel>(DeleteImageCommandExcuted);
        }

        private ObservableCollection<FolderModel> folderList;
        private ObservableCollection<VideoFileModel> videoFileList;
        private bool hasVideoFile;
        private string searchText;
        /// <summary>
        /// Raised by each new scan on the UI thread; a scan adds only while it is still the newest.
        /// </summary>
        private int scanVersion;

        /// <summary>
        /// Removes the screenshot from the shared list on the VideoPlay view model first, then
        /// deletes its image file only if it still exists on disk.
        /// </summary>
        private void DeleteImageCommandExcuted(ScreenShotListModel obj)
        {
            App.Locator.VideoPlay.ScreenShotModels.Remove(obj);
            //同步删除到本地
            if (File.Exists(obj.ImageSource))
            {
                File.Delete(obj.ImageSource);
            }
        }

        /// <summary>
        /// Opens Explorer with the screenshot file selected.
        /// </summary>
        private void OpenImageCommandExcuted(ScreenShotListModel obj)
        {
            using (Process process = new Process())
            {
                process.StartInfo.FileName = "explorer";
                // Double quotes are stripped from the path so it cannot close the quoted argument
                // early, and a null path becomes an empty quoted argument.
                process.StartInfo.Arguments = "/select,\"" + (obj.ImageSource ?? string.Empty).Replace("\"", string.Empty) + "\"";
                process.Start();
            }
        }

        /// <summary>
        /// Blank or whitespace text returns to a new OpenFilePage and starts no search.
        /// </summary>
        public void TextChangedCommandExcuted(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                var openFilePageFolder = new OpenFilePage();
                NavigateHelper.Frame.Content = openFilePageFolder;
                return;
            }
            //在这里启动搜索任务
            SearchVideoFileList(FolderList.ToList(), text);

            // If the video list page is already showing, only its search box is updated; otherwise
            // a new page is created with the text.
            var videoList = NavigateHelper.Frame.Content as VideoListPage;
            if (videoList == null)
            {
                var videoListPage = new VideoListPage(text);
                NavigateHelper.Frame.Content = videoListPage;
                return;
            }
            videoList.txtSearchVideo.Text = text;
        }

        /// <summary>
        /// Navigates to the player first, then appends a play-list entry stamped with the current
        /// time, then updates the play history and player settings through the VideoPlay view
        /// model.
        /// </summary>
        private void PlayVideoCommandExcuted(VideoFileModel obj)
        {
            VideoPlayPage videoPlayPage = new VideoPlayPage(obj);
            NavigateHelper.Frame.Content = videoPlayPage;
            CustomXmlHelper.AddPlayListModel(new PlayListModel
            {
                FileSource = obj.FileFullName,
                VideoTitle = obj.FileName,
                AddTime = DateTime.Now
            });
            //添加到数据库 用于排序
            App.Locator.VideoPlay.UpdatePlayHistory(obj);
            //更新视频播放相关设置
            App.Locator.VideoPlay.PlayVideoSetting(obj);
        }

        /// <summary>
        /// On first read, an empty collection is created and RefreshFolderList then replaces it
        /// through the setter, so bindings receive a change notification with the loaded folders.
        /// </summary>
        public ObservableCollection<FolderModel> FolderList
        {
            get
            {
                if (folderList == null)
                {
                    folderList = new ObservableCollection<FolderModel>();
                    RefreshFolderList();
                }
                return folderList;
            }
            set { Set(() => FolderList, ref folderList, value); }
        }

        /// <summary>
        /// 当前视频文件夹文件列表
        /// </summary>
        public ObservableCollection<VideoFileModel> VideoFileList
        {
            get
            {
                if (videoFileList == null)
                {
                    videoFileList = new ObservableCollection<VideoFileModel>();
                }
                return videoFileList;
            }
            set
            {
                Set(() => VideoFileList, ref videoFileList, value);
            }
        }
        /// <summary>
        /// Reset to false when a scan starts and set true after a matching video is found.
        /// </summary>
        public bool HasVideoFile
        {
            get { return hasVideoFile; }
            set
            {
                Set(() => HasVideoFile, ref hasVideoFile, value);
            }
        }

        public string SearchText
        {
            get { return searchText; }
            set { Set(() => SearchText, ref searchText, value); }
        }

        /// <summary>
        /// 打开视频文件夹
        /// </summary>
        public RelayCommand AddFolderCommand { get; private set; }
        /// <summary>
        /// 打开视频列表
        /// </summary>
        public RelayCommand<FolderModel> OpenFolderCommand { get; private set; }
        /// <summary>
        /// 从列表中删除本地视频文件视图
        /// </summary>
        public RelayCommand<FolderModel> DeleteFolderCommand { get; private set; }
        /// <summary>
        /// 播放本地视频文件
        /// </summary>
        public RelayCommand<VideoFileModel> PlayVideoCommand { get; private set; }
        /// <summary>
        /// 搜索输入框内容变化
        /// </summary>
        public RelayCommand<string> TextChangedCommand { get; private set; }
        /// <summary>
        /// 打开所在文件夹
        /// </summary>
        public RelayCommand<ScreenShotListModel> OpenImageCommand { get; private set; }
        /// <summary>
        /// 删除图片
        /// </summary>
        public RelayCommand<ScreenShotListModel> DeleteImageCommand { get; private set; }

        /// <summary>
        /// Shows a folder picker. The display name is the last path segment, while the full picked
        /// path is what gets scanned. No check is made here for a folder already in the list.
        /// </summary>
        private void AddFolderCommandExcuted()
        {
            CommonOpenFileDialog commonOpenFileDialog = new CommonOpenFileDialog();
            commonOpenFileDialog.IsFolderPicker = true;
            if (commonOpenFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                // Example: picking D:\Videos\Clips gives FolderName "Clips" and FolderFullName
                // "D:\Videos\Clips".
                DirectoryInfo directoryInfo = new DirectoryInfo(commonOpenFileDialog.FileName);
                FolderModel model = new FolderModel
                {
                    FolderName = directoryInfo.Name,
                    CanDelete = true,
                    FolderFullName = commonOpenFileDialog.FileName
                };

                FolderList.Add(model);
                CustomXmlHelper.AddFolderModel(model);
            }
        }

        /// <summary>
        /// The scan starts before the page is created, so the list starts empty and fills while the
        /// page is showing.
        /// </summary>
        private void OpenFolderCommandExcuted(FolderModel obj)
        {
            RefreshVideoFileList(obj);
            VideoListPage videoListPage = new VideoListPage();
            NavigateHelper.Frame.Content = videoListPage;
        }

        /// <summary>
        /// Removes the folder from the view and from the saved store; no files on disk are touched.
        /// </summary>
        private void DeleteFolderCommandExcuted(FolderModel obj)
        {
            FolderList.Remove(obj);
            CustomXmlHelper.DeleteFolderModel(obj);
        }
        /// <summary>
        /// 刷新文件夹视图
        /// </summary>
        private void RefreshFolderList()
        {
            // The built-in entry always comes first and has CanDelete false, so it cannot be
            // removed the way user-added folders can.
            List<FolderModel> folders = new List<FolderModel>
            {
                new FolderModel
                {
                    FolderName = "FileFolder",
                    CanDelete = false,
                    FolderFullName = ValueBase.FileFolder
                }
            };
            var list = CustomXmlHelper.GetFolderModels();
            foreach (var item in list)
            {
                // A saved folder that no longer exists is recreated, so later scans of that path
                // find a directory rather than failing.
                if (!Directory.Exists(item.FolderFullName))
                {
                    // 文件夹不存在
                    Directory.CreateDirectory(item.FolderFullName);
                }
            }
            // The saved folders are read again after the existence loop, and those entries are
            // what end up in the list.
            folders.AddRange(CustomXmlHelper.GetFolderModels());
            FolderList = new ObservableCollection<FolderModel>(folders);
        }

        /// <summary>
        /// 刷新文件视图
        /// </summary>
        private void RefreshVideoFileList(FolderModel model)
        {
            // Old results are cleared and the flag reset on the calling thread before the new
            // version is taken, so the view empties at once.
            VideoFileList.Clear();
            HasVideoFile = false;
            // Because this value is captured, dispatcher callbacks from earlier scans see a
            // mismatch and add nothing.
            int version = ++scanVersion;
            Task.Run(() =>
            {
                DirectoryInfo folder = new DirectoryInfo(model.FolderFullName);
                ScanVideoFiles(folder, version);
            });
        }

        private void SearchVideoFileList(List<FolderModel> folders, string fileName)
        {
            VideoFileList.Clear();
            HasVideoFile = false;
            // Every folder in the search shares one version, so the results of all folders gather
            // into one list until another scan begins.
            int version = ++scanVersion;
            Task.Run(() =>
            {
                //开始搜索
                foreach (var item in folders)
                {
                    DirectoryInfo folder = new DirectoryInfo(item.FolderFullName);
                    ScanVideoFiles(folder, version, fileName);
                }
            });
        }

        /// <summary>
        /// 遍历文件
        /// </summary>
        /// <param name="directory">文件夹</param>
        /// <param name="version">the scan's number; once a newer scan has started, this one adds nothing more</param>
        /// <param name="fileName">模糊搜索文件名</param>
        private void ScanVideoFiles(DirectoryInfo directory, int version, string fileName = null)
        {
            // The thumbnail is 256 wide by 256 * 9 / 16 = 144 high, a 16:9 frame.
            int pic_size = 256;
            // 获取当前文件夹下面的文件
            FileInfo[] files = directory.GetFiles();

            // Only files directly in this directory are read; subfolders are not entered.
            for (int i = 0; i < files.Length; i++)
            {
                FileInfo file = files[i];
                // With no search text, every file that passes the video type check is listed. With
                // search text, the name must contain it exactly as typed, since string.Contains
                // compares ordinally and is case-sensitive.
                if (string.IsNullOrWhiteSpace(fileName))
                {
                    if (CheckFileType.ValidationVideoFile(file.FullName))
                    {
                        // Invoke blocks this worker until the UI thread has run the callback. Both
                        // the version check and the thumbnail work happen on the UI thread, where
                        // scanVersion is raised.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            // A newer scan has started, so this file is dropped without building
                            // its thumbnail.
                            if (version != scanVersion)
                                return;
                            var imgsource = WindowsThumbnailProvider.BitmapToBitmapImage(file.FullName, pic_size, pic_size * 9 / 16, ThumbnailOptions.None);
                            VideoFileList.Add(new VideoFileModel
                            {
                                FileName = file.Name,
                                FileFullName = file.FullName,
                                ImageSource = imgsource
                            });
                        });
                        // Set after each added video, so the flag becomes true once the first
                        // match appears.
                        HasVideoFile = VideoFileList.Count > 0;
                    }
                }
                else if (file.Name.Contains(fileName))
                {
                    // Same steps as the unfiltered branch, applied only to files whose name
                    // contains the search text.
                    if (CheckFileType.ValidationVideoFile(file.FullName))
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            // Stale search results are skipped the same way as stale folder
                            // listings.
                            if (version != scanVersion)
                                return;
                            var imgsource = WindowsThumbnailProvider.BitmapToBitmapImage(file.FullName, pic_size, pic_size * 9 / 16, ThumbnailOptions.None);
                            VideoFileList.Add(new VideoFileModel
                            {
                                FileName = file.Name,
                                FileFullName = file.FullName,
                                ImageSource = imgsource
                            });
                        });
                        // Updated after each matching file, so it becomes true once the first
                        // search result is added.
                        HasVideoFile = VideoFileList.Count > 0;
                    }
                }
            }
        }
    }
}
