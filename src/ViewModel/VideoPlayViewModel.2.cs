/*
 * Backs the video player: bound commands open, play, pause, seek, change speed, step through the
 * play list and capture frames, all acting on the shared MediaElementHelper.MediaElement. Three
 * observable collections hold the play list, the play history and the screenshots. Each fills
 * lazily on first read, from CustomXmlHelper storage or the screenshot folder. Adding files and
 * deleting entries update both the collection and storage. Opening files builds entries on
 * background tasks, which send every collection change to the UI dispatcher. A message on
 * MediaElementHelper.MediaElementUpdateToken attaches the position handler that moves on to the
 * next video at the end of playback.
 */
using FactoryModel.DbModel;
using FactoryModel.Model;
using FactoryService.Util;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using Unosquare.FFME.Common;
using VideoPlay.Control;
using VideoPlay.Util;
using VideoPlay.View;

namespace VideoPlay.ViewModel
{
    public class VideoPlayViewModel : ViewModelBase
    {
        #region Ctor
        public VideoPlayViewModel()
        {
            OpenVideoCommand = new RelayCommand(OpenVideoCommandExcuted);
            PlayCommand = new RelayCommand(PlayCommandExcuted);
            PauseCommand = new RelayCommand(PauseCommandExcuted);
            RestartCommand = new RelayCommand(RestartCommandExcuted);
            BackwardCommand = new RelayCommand(BackwardCommandExcuted);
            ForwardCommand = new RelayCommand(ForwardCommandExcuted);
            PreviousVideoCommand = new RelayCommand(PreviousVideoCommandExcuted);
            NextVideoCommand = new RelayCommand(NextVideoCommandExcuted);
            PlayVideoCommand = new RelayCommand<VideoPlayListModel>(PlayVideoCommandExcuted);
            DeleteHistoryCommand = new RelayCommand<VideoPlayListModel>(DeleteHistoryCommandExcuted);
            DeletePlayCommand = new RelayCommand<VideoPlayListModel>(DeletePlayCommandExcuted);
            PlayRateCommand = new RelayCommand<string>(PlayRateCommandExcuted);
            CaptureBitmapCommand = new RelayCommand(CaptureBitmapCommandExcuted);
            // Each message received under this token runs MediaElementUpdate, which adds one more
            // PositionChanged subscription to the current element.
            Messenger.Default.Register<string>(this, MediaElementHelper.MediaElementUpdateToken, MediaElementUpdate);
        }

        #endregion
        /// <summary>
        /// Only the two delete commands take this lock. It keeps each storage delete together with
        /// the matching in-memory removal.
        /// </summary>
        private readonly object lockObj = new object();
        /// <summary>
        /// Thumbnail width in pixels. The height is pic_size * 9 / 16, so 256 gives 144 for a 16:9
        /// frame.
        /// </summary>
        private int pic_size = 256;

        /// <summary>
        /// Storage is matched through a PlayHistoryModel rebuilt from the entry's fields. The
        /// collection entry itself is removed by reference.
        /// </summary>
        private void DeleteHistoryCommandExcuted(VideoPlayListModel obj)
        {
            lock (lockObj)
            {
                CustomXmlHelper.DeleteHistoryModel(new PlayHistoryModel { FileSource = obj.FileSource, VideoTitle = obj.Title, LastPlayTime = obj.LastPlayTime });

                foreach (var item in VideoPlayHistoryModels)
                {
                    if (item == obj)
                    {
                        VideoPlayHistoryModels.Remove(obj);
                        // The break is needed: carrying on the foreach after Remove would make the
                        // enumerator throw, because the collection changed.
                        break;
                    }
                }
                HasPlayHistory = VideoPlayHistoryModels.Count > 0;
            }
        }

        private void DeletePlayCommandExcuted(VideoPlayListModel obj)
        {
            lock (lockObj)
            {
                // Unlike the history delete, this storage record carries the entry's CreateTime as
                // AddTime.
                CustomXmlHelper.DeletePlayListModel(new PlayListModel { FileSource = obj.FileSource, VideoTitle = obj.Title, AddTime = obj.CreateTime });

                foreach (var item in VideoPlayListModels)
                {
                    if (item == obj)
                    {
                        VideoPlayListModels.Remove(obj);
                        break;
                    }
                }
                HasPlayVideo = VideoPlayListModels.Count > 0;
            }
        }



        private void NextVideoCommandExcuted()
        {
            // The index ends one past the current entry. If the current entry is at 0, index is 1
            // and entry 1 plays. If it is last, or not in the list, index equals Count and
            // playback wraps to entry 0.
            int index = 0;
            foreach (var item in VideoPlayListModels)
            {
                index++;
                if (item == CurrentVideoPlayListModel)
                {
                    break;
                }
            }

            if (index < videoPlayListModels.Count)
            {
                PlayVideoCommandExcuted(VideoPlayListModels[index]);
            }
            else if (VideoPlayListModels.Count > 0)
            {
                PlayVideoCommandExcuted(VideoPlayListModels[0]);
            }
        }

        private void PreviousVideoCommandExcuted()
        {
            // The index counts the entries before the current one, minus one. If the current entry
            // is at 2, index is 1. If it is at 0, index stays -1 and the last entry plays.
            int index = -1;
            foreach (var item in VideoPlayListModels)
            {
                if (item == CurrentVideoPlayListModel)
                {
                    break;
                }
                index++;
            }

            if (index >= 0)
            {
                PlayVideoCommandExcuted(VideoPlayListModels[index]);
            }
            else if (VideoPlayListModels.Count > 0)
            {
                // If the current item is not in the list, index ends at Count - 1, the same entry
                // this branch picks. An empty list plays nothing.
                PlayVideoCommandExcuted(VideoPlayListModels[VideoPlayListModels.Count - 1]);
            }
        }

        /// <summary>
        /// Pauses before rewinding, so the player is left stopped at zero. IsPlay false records
        /// that state.
        /// </summary>
        private async void RestartCommandExcuted()
        {
            await MediaElementHelper.MediaElement.Pause();
            MediaElementHelper.MediaElement.Position = TimeSpan.Zero;
            IsPlay = false;
        }

        private async void CaptureBitmapCommandExcuted()
        {
            // The second-resolution timestamp gives file names that sort by time, which
            // RefreshScreenShot relies on. Two captures within one second share a name.
            string code = DateTime.Now.ToString("yyyyMMddHHmmss");

            var filename = Path.Combine(ValueBase.ScreenShotFolder, code + ".png");
            var image = await MediaElementHelper.MediaElement.CaptureBitmapAsync();
            image.Save(filename);
            // The GDI bitmap is released once it is on disk. The balloon preview is loaded back
            // from the saved file instead, and shown for 4000 ms.
            image.Dispose();
            if (ValueBase.IsSend)
            {
                BitmapImage bitmap = new BitmapImage(new Uri(filename));
                FancyBalloon fancyBalloon = new FancyBalloon()
                {
                    DataContext = new FancybolloonViewModel() { FileFullName = filename, ImageSource = bitmap }
                };
                App.Taskbar.ShowCustomBalloon(fancyBalloon, System.Windows.Controls.Primitives.PopupAnimation.Slide, 4 * 1000);
            }

        }

        private void MediaElementUpdate(string obj)
        {
            MediaElementHelper.MediaElement.PositionChanged += MediaElement_PositionChanged;
        }

        /// <summary>
        /// Advances only when the position equals PlaybackEndTime exactly. When the end time is
        /// null, the comparison is false and nothing happens. IsPlay is set true first, so the next
        /// video opens in the playing state.
        /// </summary>
        private async void MediaElement_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            var position = e.Position;
            var endTime = MediaElementHelper.MediaElement.PlaybackEndTime;
            if (position == endTime)
            {
                await MediaElementHelper.MediaElement.Pause();
                IsPlay = true;
                NextVideoCommandExcuted();
            }
        }

        /// <summary>
        /// The rate label is stored and the popup closed for any input. The speed changes only for
        /// text with an x that parses once the x is removed, for example "1.5x" gives 1.5.
        /// SpeedRatio also sets the seek step in Forward and Backward.
        /// </summary>
        private async void PlayRateCommandExcuted(string obj)
        {
            IsOpenRate = false;
            CurrentPlayRate = obj;
            double speed;
            if (obj.Contains("x") && double.TryParse(obj.Replace("x", "").Trim(), out speed))
            {
                // Pause, set the ratio, then play again so the new speed takes effect on resume;
                // IsPlay follows the playback.
                await MediaElementHelper.MediaElement.Pause();
                MediaElementHelper.MediaElement.SpeedRatio = speed;
                SpeedRatio = speed;
                await MediaElementHelper.MediaElement.Play();
                IsPlay = true;
            }
        }

        /// <summary>
        /// Opens a fresh VideoPlayPage for the entry and records it in the history.
        /// PlayVideoSetting with no argument then only sets IsOpen, HasPlayVideo and the "1x"
        /// label.
        /// </summary>
        private void PlayVideoCommandExcuted(VideoPlayListModel obj)
        {
            NavigateHelper.Frame.Content = new VideoPlayPage(obj);
            UpdatePlayHistory(obj);
            PlayVideoSetting();
            CurrentVideoPlayListModel = obj;
            IsPlay = true;
        }

        /// <summary>
        /// Given a file, it builds a thumbnail and a new entry, appends it and makes it current.
        /// This list change is not written to CustomXmlHelper, unlike PlayVideo.
        /// </summary>
        public void PlayVideoSetting(VideoFileModel obj = null)
        {
            if (obj != null)
            {
                var bitmapSource = WindowsThumbnailProvider.BitmapToBitmapImage(obj.FileFullName, pic_size, pic_size * 9 / 16, ThumbnailOptions.None);
                var model = new VideoPlayListModel { Title = obj.FileName, FileSource = obj.FileFullName, CreateTime = DateTime.Now, ImageSource = bitmapSource, LastPlayTime = DateTime.Now };
                VideoPlayListModels.Add(model);
                CurrentVideoPlayListModel = model;
            }

            IsOpen = true;
            HasPlayVideo = VideoPlayListModels.Count > 0;
            CurrentPlayRate = "1x";

        }

        /// <summary>
        /// Example: with SpeedRatio 2 at 30 s the target is 50 s. If PlaybackEndTime is 45 s, the
        /// seek goes to 45 s.
        /// </summary>
        private async void ForwardCommandExcuted()
        {
            if (MediaElementHelper.MediaElement != null)
            {
                // Step scales with speed and is clamped to the playback end time when that is
                // known; a live stream has none.
                var toSeconds = 10 * SpeedRatio + MediaElementHelper.MediaElement.Position.TotalSeconds;
                await MediaElementHelper.MediaElement.Seek(TimeSpan.FromSeconds(toSeconds <= (MediaElementHelper.MediaElement.PlaybackEndTime?.TotalSeconds ?? toSeconds) ? toSeconds : MediaElementHelper.MediaElement.PlaybackEndTime.Value.TotalSeconds));
                await MediaElementHelper.MediaElement.StepForward();
                // Play is called again only if IsPlay says playback was running before the seek.
                if (IsPlay)
                    await MediaElementHelper.MediaElement.Play();
            }
        }

        /// <summary>
        /// PlayVideo adds the entry to the list and storage with a thumbnail, then the play command
        /// opens it. PlayVideo uses Dispatcher.Invoke, so this can be called from the UI thread or
        /// from a worker.
        /// </summary>
        public void FileFolderPlayVideo(string title, string source)
        {
            VideoPlayListModel videoModel = new VideoPlayListModel { Title = title, FileSource = source };
            PlayVideo(videoModel);
            PlayVideoCommandExcuted(videoModel);
        }

        private async void BackwardCommandExcuted()
        {
            if (MediaElementHelper.MediaElement != null)
            {
                // Example: at 5 s with SpeedRatio 1 the target is -5 s, which is clamped to 0.
                var toSeconds = MediaElementHelper.MediaElement.Position.TotalSeconds - 10 * SpeedRatio;
                await MediaElementHelper.MediaElement.Seek(TimeSpan.FromSeconds(toSeconds >= 0 ? toSeconds : 0));
                await MediaElementHelper.MediaElement.StepBackward();
                if (IsPlay)
                    await MediaElementHelper.MediaElement.Play();
            }
        }

        private async void PauseCommandExcuted()
        {
            if (MediaElementHelper.MediaElement != null && MediaElementHelper.MediaElement.IsEnabled)
            {
                await MediaElementHelper.MediaElement.Pause();
            }

            // IsPlay becomes false even when no element exists or the element is disabled.
            IsPlay = false;
        }

        private async void PlayCommandExcuted()
        {
            if (MediaElementHelper.MediaElement != null && MediaElementHelper.MediaElement.IsEnabled)
            {
                // Within the last second, playback restarts from the beginning instead of stopping
                // at once. A live stream has no remaining duration and plays on.
                if (MediaElementHelper.MediaElement.RemainingDuration?.TotalSeconds < 1)
                {
                    await MediaElementHelper.MediaElement.Seek(TimeSpan.FromSeconds(0));
                    await MediaElementHelper.MediaElement.StepBackward();
                }
                await MediaElementHelper.MediaElement.Play();
            }

            IsPlay = true;
        }

        #region 打开视频文件夹
        private void OpenVideoCommandExcuted()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            // The filter also admits audio extensions that ValidationVideoFile's list does not
            // contain.
            dialog.Filter = "视频文件|*.mp3;*.mp4;*.wma;*.aac;*.midi;*.wav;*.avi;*.mkv";
            dialog.Multiselect = true;
            if (dialog.ShowDialog() == true)
            {
                ProgessControl progessControl = new ProgessControl();
                DialogHost.Show(progessControl, "RootDialog", RootDialog.ClosingEventHandler);

                // The work runs off the UI thread while the progress dialog stays open on the
                // RootDialog host.
                Task.Run(() =>
                {
                    List<VideoPlayListModel> listModel = new List<VideoPlayListModel>();
                    for (int i = 0; i < dialog.FileNames.Length; i++)
                    {
                        // Id keeps the selection order. The list itself fills in the order the
                        // workers finish.
                        listModel.Add(new VideoPlayListModel() { Id = i, Title = dialog.SafeFileNames[i], FileSource = dialog.FileNames[i] });
                    }
                    ConcurrentQueue<VideoPlayListModel> concurrentQueue = new ConcurrentQueue<VideoPlayListModel>(listModel);

                    // At most three workers run at once. Each task dequeues at most one file, and
                    // only a successful dequeue signals the countdown.
                    int threadCount = 3;//线程数量
                    // The countdown starts at the number of selected files. It reaches zero once
                    // every file has passed through PlayVideo.
                    CountdownEvent countdown = new CountdownEvent(dialog.FileNames.Length);
                    Task[] tasks = new Task[threadCount];
                    for (int i = 0; i < threadCount; i++)
                    {
                        tasks[i] = Task.Factory.StartNew(() =>
                        {
                            if (!concurrentQueue.IsEmpty)
                            {
                                if (concurrentQueue.TryDequeue(out VideoPlayListModel videoPlayListModel))
                                {
                                    PlayVideo(videoPlayListModel);
                                    // Signal lowers the countdown by one atomically, so workers
                                    // that finish together lose no step.
                                    countdown.Signal();
                                }
                            }
                        });
                    }

                    do
                    {
                        // WaitAny blocks until some slot's task finishes. That slot gets a new
                        // task, and Wait(0) then checks without blocking whether every file has
                        // signalled.
                        var index = Task.WaitAny(tasks);
                        // Example: with five files, the first three tasks take three files and the
                        // loop's replacement tasks take the other two. Tasks started after the
                        // queue empties do nothing.
                        tasks[index] = Task.Factory.StartNew(() =>
                        {
                            if (!concurrentQueue.IsEmpty)
                            {
                                if (concurrentQueue.TryDequeue(out VideoPlayListModel videoPlayListModel))
                                {
                                    PlayVideo(videoPlayListModel);
                                    countdown.Signal();
                                }
                            }
                        });
                    } while (!countdown.Wait(0));

                    // Runs on the UI thread once all entries exist. It closes the progress dialog,
                    // opens the first file in selection order and sets the same state the play
                    // command would.
                    App.Current.Dispatcher.Invoke(() =>
                    {
                        DialogHost.CloseDialogCommand.Execute(null, progessControl);
                        NavigateHelper.Frame.Content = new VideoPlayPage(listModel[0]);
                        UpdatePlayHistory(listModel[0]);
                        CurrentVideoPlayListModel = listModel[0];
                        IsOpen = true;
                        IsPlay = true;
                        CurrentPlayRate = "1x";
                    });

                    // Runs on the worker thread after the synchronous Invoke has returned.
                    HasPlayVideo = VideoPlayListModels.Count > 0;
                });



            }
        }

        private void PlayVideo(VideoPlayListModel model)
        {
            BitmapSource bitmapSource = null;
            // The thumbnail and the collection add run on the UI thread because the bound
            // ObservableCollection must change there. Invoke waits, so the model is complete
            // before the storage write below.
            App.Current.Dispatcher.Invoke(() =>
            {
                bitmapSource = WindowsThumbnailProvider.BitmapToBitmapImage(model.FileSource, pic_size, pic_size * 9 / 16, ThumbnailOptions.None);
                model.ImageSource = bitmapSource;
                model.CreateTime = DateTime.Now;
                // Each added entry gets a new GUID, even when the same file was added before.
                model.CodeTitle = Guid.NewGuid().ToString();
                VideoPlayListModels.Add(model);
            });

            CustomXmlHelper.AddPlayListModel(new PlayListModel { FileSource = model.FileSource, VideoTitle = model.Title, AddTime = DateTime.Now });
        }

        /// <summary>
        /// Matches on both FileSource and Title. A match only refreshes LastPlayTime. Otherwise the
        /// same instance is appended, so it can be shared with the play list. Nothing is written to
        /// storage here.
        /// </summary>
        public void UpdatePlayHistory(VideoPlayListModel model)
        {
            foreach (var item in VideoPlayHistoryModels)
            {
                if (model.FileSource == item.FileSource && model.Title == item.Title)
                {
                    item.LastPlayTime = DateTime.Now;
                    return;
                }
            }
            VideoPlayHistoryModels.Add(model);
        }

        public void UpdatePlayHistory(VideoFileModel model)
        {
            foreach (var item in VideoPlayHistoryModels)
            {
                if (model.FileFullName == item.FileSource && model.FileName == item.Title)
                {
                    item.LastPlayTime = DateTime.Now;
                    return;
                }
            }

            // The new entry is built on the UI thread and its LastPlayTime is left unset.
            App.Current.Dispatcher.Invoke(() =>
            {
                var bitmapSource = WindowsThumbnailProvider.BitmapToBitmapImage(model.FileFullName, pic_size, pic_size * 9 / 16, ThumbnailOptions.None);
                VideoPlayHistoryModels.Add(new VideoPlayListModel { FileSource = model.FileFullName, Title = model.FileName, CreateTime = DateTime.Now, ImageSource = bitmapSource });

            });
        }

        public void RefreshPlayHistory()
        {
            // Clear goes through the property getter. When called from that getter, the field is
            // already set, so no second refresh starts.
            VideoPlayHistoryModels.Clear();
            // The collection is refilled asynchronously, so a first read of VideoPlayHistoryModels
            // returns it empty.
            Task.Run(() =>
            {
                foreach (var item in CustomXmlHelper.GetPlayHistoryModels())
                {
                    if (File.Exists(item.FileSource))
                    {
                        // Year 1 is the default DateTime value, so entries that were never given a
                        // play time are skipped.
                        if (item.LastPlayTime.Date.Year != 1)
                        {
                            App.Current.Dispatcher.Invoke(() =>
                            {
                                var bitmapSource = WindowsThumbnailProvider.BitmapToBitmapImage(item.FileSource, pic_size, pic_size * 9 / 16, ThumbnailOptions.None);
                                VideoPlayHistoryModels.Add(new VideoPlayListModel { FileSource = item.FileSource, Title = item.VideoTitle, CreateTime = item.AddTime, ImageSource = bitmapSource, LastPlayTime = item.LastPlayTime });

                            });
                        }
                    }
                    else
                    {
                        // Stored entries whose file no longer exists are dropped from storage.
                        CustomXmlHelper.DeleteHistoryModel(item);

                    }
                }
                HasPlayHistory = VideoPlayHistoryModels.Count > 0;
            });

        }

        /// <summary>
        /// Only files whose first two bytes read as "6677" (BMP) or "13780" (PNG, as the captures
        /// are saved) in decimal are listed; newest first relies on timestamp filenames sorting by
        /// name.
        /// </summary>
        public void RefreshScreenShot()
        {
            // Clears the field directly. From the getter, this is the collection that was just
            // created.
            screenShotModels.Clear();

            var directoryInfo = new DirectoryInfo(ValueBase.ScreenShotFolder);
            foreach (var item in directoryInfo.GetFiles())
            {
                // Each file is opened to read its first two bytes. A file that cannot be opened
                // throws out of this method.
                var fileType = item.FullName.CheckTrueFileName();
                if (fileType == "6677" || fileType == "13780")
                {
                    BitmapImage bitmap = new BitmapImage(new Uri(item.FullName));
                    screenShotModels.Add(new ScreenShotListModel() { Image = bitmap, ImageSource = item.FullName, Key = item.Name });
                }
            }
            // Replaces the collection through the setter with a sorted copy, so bindings receive
            // the new instance.
            ScreenShotModels = new ObservableCollection<ScreenShotListModel>(screenShotModels.OrderByDescending(s => s.ImageSource).ToList());
            HasScreenShot = screenShotModels.Count > 0;
        }

        #endregion

        #region Command
        public RelayCommand OpenVideoCommand { get; private set; }
        public RelayCommand PlayCommand { get; private set; }
        public RelayCommand PauseCommand { get; private set; }
        public RelayCommand BackwardCommand { get; private set; }
        public RelayCommand ForwardCommand { get; private set; }
        public RelayCommand<string> PlayRateCommand { get; private set; }
        /// <summary>
        /// The only command with a public setter. All are assigned once in the constructor.
        /// </summary>
        public RelayCommand CaptureBitmapCommand { get; set; }
        public RelayCommand RestartCommand { get; private set; }
        public RelayCommand<VideoPlayListModel> PlayVideoCommand { get; private set; }
        public RelayCommand<VideoPlayListModel> DeleteHistoryCommand { get; private set; }
        public RelayCommand<VideoPlayListModel> DeletePlayCommand { get; private set; }
        public RelayCommand PreviousVideoCommand { get; private set; }
        public RelayCommand NextVideoCommand { get; private set; }
        #endregion

        #region property

        private bool isPlay;
        /// <summary>
        /// Tracks whether playback should continue. Forward and Backward read it to decide whether
        /// to resume after seeking.
        /// </summary>
        public bool IsPlay
        {
            get { return isPlay; }
            set { Set(ref isPlay, value); }
        }

        private bool isOpen;
        public bool IsOpen
        {
            get { return isOpen; }
            set { Set(ref isOpen, value); }
        }

        private bool hasPlayVideo;
        public bool HasPlayVideo
        {
            get { return hasPlayVideo; }
            set { Set(ref hasPlayVideo, value); }
        }

        private bool hasPlayHistory;
        public bool HasPlayHistory
        {
            get { return hasPlayHistory; }
            set { Set(ref hasPlayHistory, value); }
        }

        private bool hasScreenShot;
        public bool HasScreenShot
        {
            get { return hasScreenShot; }
            set { Set(ref hasScreenShot, value); }
        }


        private ObservableCollection<VideoPlayListModel> videoPlayListModels;
        public ObservableCollection<VideoPlayListModel> VideoPlayListModels
        {
            // First read loads stored entries whose file exists, on the calling thread, and prunes
            // missing files from storage. Stored play times are not carried over.
            get
            {
                if (videoPlayListModels == null)
                {
                    videoPlayListModels = new ObservableCollection<VideoPlayListModel>();
                    foreach (var item in CustomXmlHelper.GetPlayListModels())
                    {
                        if (File.Exists(item.FileSource))
                        {
                            var bitmapSource = WindowsThumbnailProvider.BitmapToBitmapImage(item.FileSource, pic_size, pic_size * 9 / 16, ThumbnailOptions.None);
                            videoPlayListModels.Add(new VideoPlayListModel { FileSource = item.FileSource, Title = item.VideoTitle, CreateTime = item.AddTime, ImageSource = bitmapSource });
                        }
                        else
                        {
                            CustomXmlHelper.DeletePlayListModel(item);

                        }
                    }
                }
                // HasPlayVideo is recomputed on every read, not only at first load.
                HasPlayVideo = videoPlayListModels.Count > 0;
                return videoPlayListModels;
            }
            private set { Set(ref videoPlayListModels, value); }

        }

        private ObservableCollection<VideoPlayListModel> videoPlayHistoryModels;
        public ObservableCollection<VideoPlayListModel> VideoPlayHistoryModels
        {
            get
            {
                if (videoPlayHistoryModels == null)
                {
                    videoPlayHistoryModels = new ObservableCollection<VideoPlayListModel>();
                    RefreshPlayHistory();
                }

                return videoPlayHistoryModels;
            }
            private set { Set(ref videoPlayHistoryModels, value); }
        }


        private ObservableCollection<ScreenShotListModel> screenShotModels;
        public ObservableCollection<ScreenShotListModel> ScreenShotModels
        {
            get
            {
                // First read fills the collection from the screenshot folder. RefreshScreenShot
                // then replaces the field through the setter, so the getter returns the sorted
                // collection.
                if (screenShotModels == null)
                {
                    screenShotModels = new ObservableCollection<ScreenShotListModel>();
                    RefreshScreenShot();
                }
                return screenShotModels;
            }
            set { Set(ref screenShotModels, value); }
        }

        private VideoPlayListModel currentVideoPlayListModel;
        public VideoPlayListModel CurrentVideoPlayListModel
        {
            get { return currentVideoPlayListModel; }
            set { Set(ref currentVideoPlayListModel, value); }
        }

        private bool isOpenRate = false;
        public bool IsOpenRate
        {
            get { return isOpenRate; }
            set { Set(ref isOpenRate, value); }
        }

        /// <summary>
        /// Multiplier for the seek step. The default of 1 matches the "1x" label.
        /// </summary>
        private double speedRatio = 1;
        public double SpeedRatio
        {
            get { return speedRatio; }
            set { Set(ref speedRatio, value); }
        }

        private string currentPlayRate = "1x";
        public string CurrentPlayRate
        {
            get { return currentPlayRate; }
            set { Set(ref currentPlayRate, value); }
        }


        #endregion

    }
}
