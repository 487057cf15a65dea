/*
 * Drives a WPF media player built on the FFME MediaElement that MediaElementHelper holds, exposing
 * MvvmLight relay commands for opening local files or network URLs, play, pause, seek, rate
 * change, screenshots and moving through a play list. Three observable collections (play list,
 * play history, screenshots) are filled lazily from their getters and kept in step with the XML
 * store behind CustomXmlHelper. Opening goes through PlayVideo, which builds a thumbnail and adds
 * the item to the list and the store. The opening code then points NavigateHelper.Frame at a
 * single reused VideoPlayPage and sets CurrentVideoPlayListModel, IsOpen and IsPlay. A messenger
 * registration hooks PositionChanged so that the next list item starts near the end of the current
 * one, and MainWindowLoadCommand must set MainWindow before the cancelled-dialog path in
 * OpenVideoCommandExcuted reads it.
 */
using FactoryModel.DbModel;
using FactoryModel.Model;
using FactoryService.Util;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using Unosquare.FFME.Common;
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
using VideoPlay.Control;
using VideoPlay.Util;
using VideoPlay.View;

namespace VideoPlay.ViewModel
{
    /// <summary>
    /// Derives from MvvmLight ViewModelBase; every bound property below stores through its Set,
    /// which raises PropertyChanged only when the new value differs from the old.
    /// </summary>
    public  class VideoPlayViewModel :ViewModelBase
    {
        #region 控件命令
        /// <summary>
        /// 打开视频的命令
        /// </summary>
        public RelayCommand OpenVideoCommand { get; private set; }

        /// <summary>
        /// 打开URL窗口的命令
        /// </summary>
        public RelayCommand OpenUrlWindowsCommand { get; private set; }
        /// <summary>
        /// The command parameter is the URL window itself; the handler casts it to OpenUrlPage, so
        /// the binding must pass that window.
        /// </summary>
        public RelayCommand<Window> OpenUrlCommand { get; private set; }
        /// <summary>
        /// 播放视频的命令
        /// </summary>
        public RelayCommand PlayCommand { get; private set; }

        /// <summary>
        /// 暂停视频的命令
        /// </summary>
        public RelayCommand PauseCommand { get; private set; }

        /// <summary>
        /// 快退视频的命令
        /// </summary>
        public RelayCommand BackwardCommand { get; private set; }

        /// <summary>
        /// 快进视频的命令
        /// </summary>
        public RelayCommand ForwardCommand { get; private set; }

        /// <summary>
        /// 倍数播放的命令
        /// </summary>
        public RelayCommand<string> PlayRateCommand { get; private set; }

        /// <summary>
        /// 视频截图的命令
        /// </summary>
        public RelayCommand CaptureBitmapCommand { get; set; }

        /// <summary>
        /// 重新播放视频的命令
        /// </summary>
        public RelayCommand RestartCommand { get; private set; }

        /// <summary>
        /// 播放视频的命令
        /// </summary>
        public RelayCommand<VideoPlayListModel> PlayVideoCommand { get; private set; }

        /// <summary>
        /// 删除历史记录的命令
        /// </summary>
        public RelayCommand<VideoPlayListModel> DeleteHistoryCommand { get; private set; }

        /// <summary>
        /// 删除播放单的命令
        /// </summary>
        public RelayCommand<VideoPlayListModel> DeletePlayCommand { get; private set; }

        /// <summary>
        /// 上一个视频的命令
        /// </summary>
        public RelayCommand PreviousVideoCommand { get; private set; }
        /// <summary>
        /// 下一个视频的命令
        /// </summary>
        public RelayCommand NextVideoCommand { get; private set; }

        /// <summary>
        /// 播放列表展开的命令
        /// </summary>
        public RelayCommand PlayListShowCommand { get; private set; }

        /// <summary>
        /// 主窗口加载完成的命令
        /// </summary>
        public RelayCommand<Window> MainWindowLoadCommand { get; private set; }

        /// <summary>
        /// 清空播放记录的命令
        /// </summary>
        public RelayCommand ClearingPlaylists { get; private set; }
        #endregion

        #region 变量 
        /// <summary>
        /// Cleared, through the dispatcher, by MediaElement_PositionChanged before it moves to the
        /// next item, so later position events inside the last 300 ms do not advance again while it
        /// stays false.
        /// </summary>
        public bool IsRun=true;
        /// <summary>
        /// 视频播放页面
        /// </summary>
        private VideoPlayPage playPage;
        #endregion

        #region 构造函数
        /// <summary>
        /// Binds each command to its handler and subscribes to media updates. No list or history
        /// data is loaded here; the collection getters load it on first read.
        /// </summary>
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
            OpenUrlWindowsCommand = new RelayCommand(OpenUrlWindowsExcuted);
            OpenUrlCommand =new RelayCommand<Window>(OpenUrlCommandExcuted);
            MainWindowLoadCommand = new RelayCommand<Window>(MainWindowLoadCommandExcuted);
            PlayListShowCommand = new RelayCommand(PlayListShowCommandExcuted);
            ClearingPlaylists = new RelayCommand(ClearingPlaylistsExcuted);
            // Each string message sent with this token runs MediaElementUpdate; the message text
            // itself is not used.
            Messenger.Default.Register<string>(this, MediaElementHelper.MediaElementUpdateToken, MediaElementUpdate);
        }

        /// <summary>
        /// 删除播放历史
        /// </summary>
        /// <param name="obj"></param>
        private void DeleteHistoryCommandExcuted(VideoPlayListModel obj)
        {
            // The same lock object is taken by DeletePlayCommandExcuted and
            // ClearingPlaylistsExcuted, so these edits of the lists and the store do not
            // interleave with each other.
            lock (lockObj)
            {
                // Removes the record from the XML store by passing a new record that carries the
                // item's source, title and last play time.
                CustomXmlHelper.DeleteHistoryModel(new PlayHistoryModel() { FileSource = obj.FileSource, VideoTitle = obj.Title, LastPlayTime = obj.LastPlayTime});
                // The search compares references, so only the exact object bound in the view is
                // removed. The loop breaks right after Remove because continuing to enumerate a
                // changed ObservableCollection throws InvalidOperationException.
                foreach (var item in VideoPlayHistoryModels)
                {
                    if(item==obj)
                    {
                        VideoPlayHistoryModels.Remove(obj);
                        break;
                    }
                }
                // HasPlayHistory mirrors whether any history entries remain, so the view can
                // switch to its empty state after the last delete.
                if (VideoPlayHistoryModels.Count> 0)
                {
                    HasPlayHistory = true;
                }
                else
                {
                    HasPlayHistory = false;
                }
            }
        }
        /// <summary>
        /// 删除播放单
        /// </summary>
        /// <param name="obj"></param>
        private void DeletePlayCommandExcuted(VideoPlayListModel obj)
        {
            // Shares lockObj with the history delete and the clear-all command.
            lock (lockObj)
            {
                // The store record is built from the item's source, title and CreateTime, with
                // CreateTime passed as AddTime.
                CustomXmlHelper.DeletePlayListModel(new PlayListModel() { FileSource = obj.FileSource, VideoTitle = obj.Title, AddTime = obj.CreateTime});
                // Reference match with an immediate break, for the same enumeration reason as in
                // the history delete.
                foreach (var item in VideoPlayListModels)
                {
                    if (item == obj)
                    {
                        VideoPlayListModels.Remove(obj);
                        break;
                    }
                }
                // Keeps HasPlayVideo equal to whether the list still has entries.
                if (VideoPlayListModels.Count > 0)
                {
                    HasPlayVideo = true;
                }
                else
                {
                    HasPlayVideo = false;
                }
            }
        }

        /// <summary>
        /// 下一个视频
        /// </summary>
        private void NextVideoCommandExcuted()
        {
            // After the loop, index is one past the current item's position, which is the next
            // item's position. With the list [A, B, C] and B current, index reaches 1 on A and 2
            // on B, then breaks, so C plays. With C current, or when the current item is not in
            // the list, index ends at 3, equal to Count, and nothing plays. An empty list leaves
            // 0, which also plays nothing.
            int index = 0;
            foreach (var item in VideoPlayListModels)
            {
                index++;
                if (item == CurrentVideoPlayListModel) break;
            }
            Console.WriteLine("list循环");
            // Reads the backing field; it is already loaded because the getter ran in the loop
            // above.
            if (index < videoPlayListModels.Count)
            {
                PlayVideoCommandExcuted(VideoPlayListModels[index]);
            }
        }

        /// <summary>
        /// 上一个视频
        /// </summary>
        private void PreviousVideoCommandExcuted()
        {
            try
            {
                // Starting at -1 and incrementing only for items before the current one leaves
                // index at the current position minus one. With [A, B, C] and C current, index
                // becomes 1 and B plays. With A current it stays -1 and playback wraps to the last
                // item. A current item missing from the list gives Count - 1, so the last item
                // plays as well.
                int index = -1;
                foreach (var item in VideoPlayListModels)
                {
                    if (item == CurrentVideoPlayListModel) break;
                    index++;
                }
                if (index >= 0)
                {
                    PlayVideoCommandExcuted(VideoPlayListModels[index]);
                }
                else
                {
                    // On an empty list this indexes -1, which throws ArgumentOutOfRangeException;
                    // the empty catch swallows it, so the command then does nothing.
                    PlayVideoCommandExcuted(VideoPlayListModels[VideoPlayListModels.Count - 1]);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 重新播放命令
        /// </summary>
        private async void RestartCommandExcuted()
        {
            try
            {
                // Pauses and rewinds to the start without resuming. IsPlay becomes false so the
                // controls show the paused state. A null MediaElement throws here, and the empty
                // catch swallows that too.
                await MediaElementHelper.MediaElement.Pause();
                MediaElementHelper.MediaElement.Position = TimeSpan.Zero;
                IsPlay = false;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 视频截图命令
        /// </summary>
        private void CaptureBitmapCommandExcuted()
        {
            // The name is the local time in the yyyyMMddHHmmss form, so names sort by time.
            // RefreshScreenShot relies on this when it orders files by path, newest first.
            string code = DateTime.Now.ToString("yyyyMMddHHmmss");
            string filename = Path.Combine(ValueBase.ScreenShotFolder, code + ".bmp");
            // Runs off the UI thread. The balloons are therefore created inside Dispatcher.Invoke,
            // because WPF objects must be built on the dispatcher's thread.
            Task.Run(async() => {
                // Remembers whether the video was playing, so only a running video is paused for
                // the capture and started again afterwards.
                bool isplay = MediaElementHelper.MediaElement.IsPlaying;//判断是否是播放状态
                if (isplay)
                {
                    await MediaElementHelper.MediaElement.Pause();
                }
                var inMemoryBitmap = await MediaElementHelper.MediaElement.CaptureBitmapAsync();
                if (isplay)
                {
                    await MediaElementHelper.MediaElement.Play();
                }
                if (inMemoryBitmap != null)
                {
                    // The bitmap is written to disk and then disposed; the balloon's preview image
                    // loads from the saved file, not from this bitmap.
                    inMemoryBitmap.Save(filename);
                    inMemoryBitmap.Dispose();

                    // The success balloon shows only while IsSend is on; the failure balloon is
                    // always shown.
                    if (ValueBase.IsSend)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            var customBalloon = new FancyBalloon(LanguageHelper.GetValue("ScreenshotSuccess"));
                            BitmapImage bimg = new BitmapImage();
                            bimg.BeginInit();
                            // OnLoad reads the whole image during EndInit, so the file is not kept
                            // open and can later be deleted or replaced.
                            bimg.CacheOption = BitmapCacheOption.OnLoad;
                            bimg.UriSource = new Uri(filename);
                            bimg.EndInit();
                            customBalloon.DataContext = new FancybolloonViewModel() { FileFullName = filename, ImageSource = bimg };
                            // Shows the balloon from the tray icon with a slide animation; it
                            // closes after 4000 ms.
                            App.Taskbar.ShowCustomBalloon(customBalloon, System.Windows.Controls.Primitives.PopupAnimation.Slide, 4000);//弹窗1
                            GC.Collect();
                        });
                    }
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        var customBalloon = new FancyBalloon(LanguageHelper.GetValue("ScreenshotsFailed"));
                        App.Taskbar.ShowCustomBalloon(customBalloon, System.Windows.Controls.Primitives.PopupAnimation.Slide, 4000);//弹窗1          
                        GC.Collect();
                    });
                }
            });
        }

        /// <summary>
        /// Guards the three list-editing commands named above; no other method in this class takes
        /// it.
        /// </summary>
        private readonly object lockObj = new object();
        /// <summary>
        /// 当前播放视频的信息更新的时候
        /// </summary>
        /// <param name="obj"></param>

        private void MediaElementUpdate(string obj)
        {
            // Attaches the handler to whichever MediaElement the helper holds at the time of the
            // message.
            MediaElementHelper.MediaElement.PositionChanged += MediaElement_PositionChanged;

        }
        private async void MediaElement_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            // Runs only when the end time is known and non-zero, so media with no known end, such
            // as a live stream, never auto-advances.
            if (MediaElementHelper.MediaElement.PlaybackEndTime != null && MediaElementHelper.MediaElement.PlaybackEndTime != TimeSpan.Zero)
            {
                // Fires once playback is within 300 ms of the end. With an end of 60 000 ms,
                // position 59 800 ms leaves 200 ms and advances, while position 59 600 ms leaves
                // 400 ms and waits for a later event.
                if (MediaElementHelper.MediaElement.PlaybackEndTime.Value.TotalMilliseconds- e.Position.TotalMilliseconds < 300&& IsRun)
                {
                    // Invoke is synchronous, so IsRun is already false before the await below
                    // gives other position events a chance to run.
                    Application.Current.Dispatcher.Invoke(() => { IsRun = false; });
                    await MediaElementHelper.MediaElement.Pause();
                    // IsPlay is set before moving on so the next item opens in the playing state.
                    // On the last item NextVideoCommandExcuted plays nothing, which leaves the
                    // media paused while IsPlay stays true.
                    IsPlay = true;
                    NextVideoCommandExcuted();
                }
            }
        }

        #region 播放速率选择的执行
        /// <summary>
        /// 播放速率选择的执行
        /// </summary>
        /// <param name="obj"></param>
        private async void PlayRateCommandExcuted(string obj)
        {
            // The picker closes and the label updates even if the text does not parse, so an
            // unparsable choice changes only the display.
            IsOpenRate = false;
            CurrentPlayRate = obj;
            // Expects labels such as "1.5x": removing the x and trimming leaves "1.5", which
            // parses to 1.5. A label without an x changes the display only.
            if(obj.Contains("x")&&double.TryParse(obj.Replace("x", "").Trim(), out double speed))
            {
                // Pause, set, then Play, so choosing a rate always leaves playback running, and
                // IsPlay says so.
                await MediaElementHelper.MediaElement.Pause();
                MediaElementHelper.MediaElement.SpeedRatio = speed;
                // The stored ratio also scales the 10 s step used by forward and backward seeks.
                SpeedRatio = speed;
                await MediaElementHelper.MediaElement.Play();
                IsPlay = true;
            }
        }
        #endregion

        /// <summary>
        /// 播放视频
        /// </summary>
        /// <param name="obj"></param>
        private void PlayVideoCommandExcuted(VideoPlayListModel obj)
        {
            try
            {
                ProgessControl view = new ProgessControl();
                // Before switching, saves progress for the item that is playing now; this runs
                // only if a media source is already open.
                if (MediaElementHelper.MediaElement != null && MediaElementHelper.MediaElement.IsOpen)
                {
                    // Stores the position as the resume point unless under 500 ms remain or the end
                    // is unknown, as for a live stream. With an end of 60 000 ms, position 59 700
                    // ms stores zero and rewinds; position 30 000 ms stores 30 s.
                    if(MediaElementHelper.MediaElement.PlaybackEndTime?.TotalMilliseconds- MediaElementHelper.MediaElement.Position.TotalMilliseconds > 500)
                    {
                        CurrentVideoPlayListModel.Duration = MediaElementHelper.MediaElement.Position;
                    }
                    else
                    {
                        CurrentVideoPlayListModel.Duration = TimeSpan.Zero;
                        MediaElementHelper.MediaElement.Position = TimeSpan.Zero;
                    }
                    // Writes the outgoing item's resume point to the history store, stamped with
                    // the current time as both AddTime and LastPlayTime.
                    CustomXmlHelper.UpdatePlayHistoryModel(new PlayHistoryModel()
                    {
                        FileSource = CurrentVideoPlayListModel.FileSource,
                        VideoTitle = CurrentVideoPlayListModel.Title,
                        AddTime = DateTime.Now,
                        LastPlayTime = DateTime.Now,
                        Duration= CurrentVideoPlayListModel.Duration
                    });
                }
                // Builds a new page only when the frame is showing something else; otherwise it
                // swaps the source on the existing page.
                if (NavigateHelper.Frame.Content != playPage)
                {
                    playPage = new VideoPlayPage(obj);
                }
                else
                {
                    playPage.ChangePlay(obj);
                }
                NavigateHelper.Frame.Content = playPage;
                // Adds the item to the in-memory history, or refreshes the LastPlayTime and
                // Duration of a matching entry with the same source and title.
                UpdatePlayHistory(obj);

                // Called without a file model, this only sets IsOpen, refreshes HasPlayVideo and
                // resets the rate label to "1x".
                PlayVideoSetting();
                // Assigned last, because the progress save above reads CurrentVideoPlayListModel
                // as the outgoing item; setting it earlier would record the new item's position
                // against the wrong file.
                CurrentVideoPlayListModel = obj;
                IsPlay = true;
            }
            catch (Exception ex)
            {
                // Any failure while switching is only written to the console; the previous state
                // stays as it was when the exception was thrown.
                Console.WriteLine(ex.Message.ToString());
            }
        }

        /// <summary>
        /// 播放视频单个设置
        /// </summary>
        /// <param name="obj"></param>
        public void  PlayVideoSetting(VideoFileModel obj=null)
        {
            // With a file model, appends a new list entry and makes it current. These entries go
            // only to the in-memory list, not to the XML store, unlike items added by PlayVideo.
            if (obj != null)
            {
                if (JudgeFile(obj.FileFullName))
                {
                    // Audio files get a fixed music icon in place of a frame thumbnail.
                    BitmapImage bimg = new BitmapImage(new Uri("../Resource/Image/ic_music@2x.png", UriKind.Relative));//音频图片
                    VideoPlayListModel videoPlayListModel = new VideoPlayListModel()
                    {
                        Title = obj.FileName,
                        FileSource = obj.FileFullName,
                        CreateTime = DateTime.Now,
                        ImageSource = bimg,
                        LastPlayTime = DateTime.Now,
                    };
                    VideoPlayListModels.Add(videoPlayListModel);
                    CurrentVideoPlayListModel = videoPlayListModel;
                }
                else
                {
                    // The thumbnail is pic_size wide and nine sixteenths of that high: 256 × 9 /
                    // 16 = 144 pixels, using integer division.
                    BitmapSource bimg = WindowsThumbnailProvider.BitmapToBitmapImage(obj.FileFullName, pic_size, pic_size * 9 / 16, ThumbnailOptions.None);//视频图片截取
                    VideoPlayListModel videoPlayListModel = new VideoPlayListModel()
                    {
                        Title = obj.FileName,
                        FileSource = obj.FileFullName,
                        CreateTime = DateTime.Now,
                        ImageSource = bimg,
                        LastPlayTime = DateTime.Now,
                    };
                    VideoPlayListModels.Add(videoPlayListModel);
                    CurrentVideoPlayListModel = videoPlayListModel;
                }
            }
            IsOpen = true;
            HasPlayVideo = VideoPlayListModels.Count > 0;
            CurrentPlayRate = "1x";
        }
        #endregion

        /// <summary>
        /// 快进按钮执行
        /// </summary>
        public async void ForwardCommandExcuted()
        {
            if (MediaElementHelper.MediaElement != null)
            {
                // Seeks to the current position plus 10 s times SpeedRatio, clamped at
                // PlaybackEndTime when it is known. At 1x from 55 s with a 60 s end, this lands on
                // 60 s.
                double toSeconds = 10*SpeedRatio + MediaElementHelper.MediaElement.Position.TotalSeconds;
                await MediaElementHelper.MediaElement.Seek(TimeSpan.FromSeconds(toSeconds <= (MediaElementHelper.MediaElement.PlaybackEndTime?.TotalSeconds ?? toSeconds) ? toSeconds : MediaElementHelper.MediaElement.PlaybackEndTime.Value.TotalSeconds));
                // After the jump, Play is called again only when IsPlay says the user is playing,
                // so a paused video stays paused.
                await MediaElementHelper.MediaElement.StepForward();
                if (IsPlay)
                {
                    await MediaElementHelper.MediaElement.Play();
                }
            }
        }
        /// <summary>
        /// 文件夹内播放视频
        /// </summary>
        /// <param name="title"></param>
        public void FileFolderPlayVideo(string title, string source)

        {
            // Only the title and source are set here; PlayVideo fills in the thumbnail, creation
            // time and CodeTitle.
            VideoPlayListModel videoPlayListModel = new VideoPlayListModel() { Title = title, FileSource = source};
            // Adds the item to the list and the store before it plays, so Next and Previous can
            // find it by reference. The play step builds a page, so this method must be called on
            // the UI thread.
            PlayVideo(videoPlayListModel);
            PlayVideoCommandExcuted(videoPlayListModel);
        }
        /// <summary>
        /// 快退按钮执行
        /// </summary>
        public async void BackwardCommandExcuted()
        {
            if (MediaElementHelper.MediaElement != null)
            {
                // Subtracts 10 s times SpeedRatio and clamps at zero. At 2x from 15 s, 15 − 20 =
                // −5, so the seek goes to 0.
                double toSeconds = MediaElementHelper.MediaElement.Position.TotalSeconds - 10*SpeedRatio;
                await MediaElementHelper.MediaElement.Seek(TimeSpan.FromSeconds(toSeconds >= 0 ? toSeconds : 0));
                await MediaElementHelper.MediaElement.StepBackward();
                if (IsPlay)
                {
                    await MediaElementHelper.MediaElement.Play();
                }
            }
        }

        /// <summary>
        /// 暂停按钮执行
        /// </summary>
        public async void PauseCommandExcuted()
        {
            // IsPlay is cleared even when no enabled element exists, so the controls return to the
            // paused state in every case.
            if (MediaElementHelper.MediaElement != null && MediaElementHelper.MediaElement.IsEnabled)
            {
                await MediaElementHelper.MediaElement.Pause();
            }
            IsPlay = false;
        }

        /// <summary>
        /// 播放按钮执行
        /// </summary>
        public async void PlayCommandExcuted()
        {
            if (MediaElementHelper.MediaElement != null && MediaElementHelper.MediaElement.IsEnabled)
            {
                // With under 1 s left, Stop is called instead of Play. A live stream has no known
                // remaining duration and plays on. IsPlay is still set to true below.
                if(MediaElementHelper.MediaElement.RemainingDuration!=null && MediaElementHelper.MediaElement.RemainingDuration.Value.TotalSeconds < 1)
                {
                    await MediaElementHelper.MediaElement.Stop();
                }
                else
                {
                    await MediaElementHelper.MediaElement.Play();
                }
            }
            IsPlay = true;
        }

        /// <summary>
        /// 打开本地媒体文件
        /// </summary>
        private void OpenVideoCommandExcuted()
        {
            // A multi-select file dialog. The filter is a sequence of description and pattern
            // pairs, and its first pair groups every supported extension.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "媒体文件(所有类型*.)|*.asf; *.avi; *.wm; *.wmp; *.wmv; *.ram; *.rm; *.rmvb; *.rp; *.rpm; *.rt; *.smi; *.smil;*.m4b;*.m4p;*.m4v;*.mp4;*.mpeg4;*.3g2;*.3gp;*.3gp2;*.3gpp;*.mov;*.qt;*.f4v;*.flv;*.hlv;*.swf;*.ifo;*.vob;*.iso;*.mp3;*.aac;*ac3;*.amr;*.ape;*.cda;*.dts;*.flac;*.mla;*.m2a;*.m4a;*.mid;*.mka;*.mp2;*.mpa;*.ogg;*.ra;*.tak;*.ttk;*.wav;*.wma;*.wv;*.dff;*.amv;*.bik;*.csf;*.divx;*.evo;*.ivm;*.mkv;*.mod;*.mts;*.ogm;*.pmp;*.scm;*.tod;*.vp6;*.webm;*.xlmv|windos媒体|*.asf;*.avi;*.wm;*.wmp;*.wmv|real媒体|*.ram;*.rm;*.rmvb;*.rp;*.rpm;*.rt;*.smi;*.smil|MPEG4媒体|*.m4b;*.m4p;*.m4v;*.mp4;*.mpeg4|3GPP媒体|*.3g2;*.3gp;*.3gp2;*.3gpp|APPLE媒体|*.mov;*.qt|Flash媒体|*.f4v;*.flv;*.hlv;*.swf|DVD媒体|*.ifo;*.vob;*.iso|其他音频文件|*.mp3;*.aac;*.ac3;*.amr;*.ape;*.cda;*.dts;*.flac;*.mla;*.m2a;*.m4a;*.mid;*.mka;*.mp2;*.mpa;*.ogg;*.ra;*.tak;*.ttk;*.wav;*.wma;*.wv;*.dff|其他视频文件|*.amv;*.bik;*.csf;*.divx;*.evo;*.ivm;*.mkv;*.mod;*.mts;*.ogm;*.pmp;*.scm;*.tod;*.vp6;*.webm;*.xlmv";
            dialog.Multiselect = true;
            // ShowDialog returns a nullable bool, so only an explicit OK counts; Cancel and
            // closing both fall through to the code below.
            if (dialog.ShowDialog() == true)
            {
                ProgessControl view = new ProgessControl();
                // Shows a progress control in the DialogHost named "RootDialog" while thumbnails
                // are built; the dispatcher block below closes it.
                MaterialDesignThemes.Wpf.DialogHost.Show(view, "RootDialog", RootDialog.ClosingEventHandler);
                Task.Run(() =>
                {
                    // FileNames holds full paths and SafeFileNames holds bare names, both in the
                    // same order, so index i pairs a title with its path.
                    string[] fileNames = dialog.FileNames;
                    string[] safeFileNames = dialog.SafeFileNames;
                    List<VideoPlayListModel> fileModels = new List<VideoPlayListModel>();
                    for (int i = 0; i < fileNames.Length; i++)
                    {
                        fileModels.Add(new VideoPlayListModel() { Id = i, Title = safeFileNames[i], FileSource = fileNames[i] });
                    }
                    // The queue is shared by the workers. Each item is dequeued by exactly one of
                    // them because TryDequeue is atomic.
                    ConcurrentQueue<VideoPlayListModel> queue = new ConcurrentQueue<VideoPlayListModel>(fileModels);
                    var workerCount = 3;
                    // The count starts at the number of files and drops once per processed item,
                    // so it reaches zero only after every file has gone through PlayVideo.
                    CountdownEvent countdownEvent = new CountdownEvent(fileNames.Length);
                    // Each run handles at most one item. A run that finds the queue empty returns
                    // without signalling, which keeps the count exact.
                    Action addNext = () =>
                    {
                        VideoPlayListModel next;
                        if (!queue.IsEmpty && queue.TryDequeue(out next))
                        {
                            PlayVideo(next);
                            // Signal lowers the count by one atomically, so workers that finish
                            // together lose no step: 3 files give 3, 2, 1, 0. At zero the event is
                            // set and the wait loop below ends.
                            countdownEvent.Signal();
                        }
                    };
                    Task[] workers = new Task[workerCount];
                    // Three workers run at once; each calls PlayVideo, and PlayVideo marshals its
                    // list additions to the UI thread.
                    for (int i = 0; i < workerCount; i++)
                    {
                        workers[i] = Task.Factory.StartNew(addNext);
                    }
                    // Each time any worker ends, a new one starts in its slot, until the count is
                    // zero. With 5 files, three start, and every finish starts one more; after the
                    // fifth Signal, Wait(0) returns true without blocking. Because workers finish
                    // in any order, the list order need not match the selection order.
                    do
                    {
                        int finished = Task.WaitAny(workers);
                        workers[finished] = Task.Factory.StartNew(addNext);
                    }
                    while (!countdownEvent.Wait(0));
                    // Back on the UI thread: closes the progress dialog and opens the first
                    // selected file.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        MaterialDesignThemes.Wpf.DialogHost.CloseDialogCommand.Execute(null, view);
                        if (NavigateHelper.Frame.Content != playPage)
                        {
                            // fileModels[0] is the same object PlayVideo added to the list, so
                            // CurrentVideoPlayListModel matches a list entry by reference, as Next
                            // and Previous require.
                            playPage = new VideoPlayPage(fileModels[0]);
                            NavigateHelper.Frame.Content = playPage;
                        }
                        else
                        {
                            playPage.ChangePlay(fileModels[0]);
                        }
                        UpdatePlayHistory(fileModels[0]);
                        CurrentVideoPlayListModel = fileModels[0];
                        IsOpen = true;
                        IsPlay = true;
                        CurrentPlayRate = "1x";
                    });
                    HasPlayVideo = VideoPlayListModels.Count > 0;
                });
                return;
            }
            // Reached when the dialog was cancelled. With nothing open yet, the left menu's
            // rbtPlayList is checked and its command run. MainWindow must already be set by
            // MainWindowLoadCommandExcuted.
            if (!IsOpen)
            {
                MainWindow.LeftMenu.rbtPlayList.IsChecked = true;
                MainWindow.LeftMenu.rbtPlayList.Command.Execute(null);
            }
        }


        /// <summary>
        /// True while playback is meant to be running: Play, a rate change, auto-advance and the
        /// open paths set it, while Pause and Restart clear it.
        /// </summary>
        private bool isPlay;//暂停播放状态
        private bool isOpen;//是否打开视频状态
        private bool hasPlayVideo;//播放列表是否有记录
        private bool hasPlayHistory;//是否有历史播放记录
        private bool hasScreenShot;//是否有截图文件
        /// <summary>
        /// Hidden until OpenUrlCommandExcuted rejects an address that has no accepted scheme
        /// prefix.
        /// </summary>
        private System.Windows.Visibility visisurl = Visibility.Hidden;//url访问区域的显示状态
        /// <summary>
        /// Filled by the property getter on first read; most methods go through that property, not
        /// this field.
        /// </summary>
        private ObservableCollection<VideoPlayListModel> videoPlayListModels; //播放列表Data
        private ObservableCollection<VideoPlayListModel> videoPlayHistoryModels; //播放历史记录Data
        private ObservableCollection<ScreenShotListModel> screenShotModels; //截图文件记录Data


        /// <summary>
        /// 暂停的状态
        /// </summary>
        public bool IsPlay
        {
            get { return isPlay; }
            set { Set(ref isPlay, value); }
        }

        /// <summary>
        /// 是否打开视频的状态
        /// </summary>
        public bool IsOpen
        {
            get { return isOpen; }
            set { Set(ref isOpen, value); }
        }

        /// <summary>
        /// 播放列表是否有记录
        /// </summary>
        public bool HasPlayVideo
        {
            get { return hasPlayVideo; }
            set { Set(ref hasPlayVideo, value); }
        }

        /// <summary>
        /// 是否有历史播放记录
        /// </summary>
        public bool HasPlayHistory
        {
            get { return hasPlayHistory; }
            set { Set(ref hasPlayHistory, value); }
        }

        /// <summary>
        /// 是否有截图文件
        /// </summary>
        public bool HasScreenShot
        {
            get { return hasScreenShot; }
            set { Set(ref hasScreenShot, value); }
        }


        /// <summary>
        /// Bound to the invalid-URL hint in the URL window.
        /// </summary>
        public Visibility VisIsUrl
        {
            get { return visisurl; }
            set { Set(ref visisurl, value); }
        }
        /// <summary>
        /// 播放列表数据集合
        /// </summary>
        public ObservableCollection<VideoPlayListModel> VideoPlayListModels
        {
            get
            {
                // The first read loads the list from the XML store. Entries whose file no longer
                // exists are deleted from the store instead of being shown, so a saved network
                // address, which is not a local file, is dropped on load.
                if (videoPlayListModels == null)
                {
                    videoPlayListModels = new ObservableCollection<VideoPlayListModel>();
                    foreach (var item in CustomXmlHelper.GetPlayListModels())
                    {
                        if(System.IO.File.Exists(item.FileSource))
                        {
                            if (JudgeFile(item.FileSource))//音频文件
                            {
                                BitmapImage bimg = new BitmapImage(new Uri("../Resource/Image/ic_music@2x.png", UriKind.Relative));//音频图片
                                this.videoPlayListModels.Add(new VideoPlayListModel()
                                {
                                    FileSource = item.FileSource,
                                    Title = item.VideoTitle,
                                    CreateTime = item.AddTime,
                                    ImageSource = bimg,
                                    Duration = item.Duration
                                });
                            }
                            else
                            {
                                BitmapSource bimg = WindowsThumbnailProvider.BitmapToBitmapImage(item.FileSource, pic_size, pic_size * 9 / 16, ThumbnailOptions.None);//视频图片截取
                                this.videoPlayListModels.Add(new VideoPlayListModel()
                                {
                                    FileSource = item.FileSource,
                                    Title = item.VideoTitle,
                                    CreateTime = item.AddTime,
                                    ImageSource = bimg,
                                    Duration= item.Duration
                                });
                            }
                        }
                        else
                        {
                            CustomXmlHelper.DeletePlayListModel(item);
                        }
                    }
                }
                // Runs on every read, not only the first, so each read of the list also refreshes
                // HasPlayVideo.
                HasPlayVideo = (videoPlayListModels.Count) > 0;
                return videoPlayListModels;

            }
            private set
            {
                Set(ref videoPlayListModels, value);
            }
        }


        /// <summary>
        /// 视频，历史记录数据集合
        /// </summary>
        public ObservableCollection<VideoPlayListModel> VideoPlayHistoryModels
        {
            get
            {
                if (videoPlayHistoryModels == null)
                {
                    // The field is set before RefreshPlayHistory runs, because that method reads
                    // this property again; with the field still null, the getter would recurse.
                    videoPlayHistoryModels = new ObservableCollection<VideoPlayListModel>();///列表数据
                    RefreshPlayHistory();
                }
                return videoPlayHistoryModels;

            }
            private set
            {
                Set(ref videoPlayHistoryModels, value);
            }
        }
        /// <summary>
        /// 截图记录数据集合
        /// </summary>
        public ObservableCollection<ScreenShotListModel> ScreenShotModels
        {
            get
            {
                if (screenShotModels == null)
                {
                    // Created before the refresh, which fills this field directly and then
                    // replaces the whole collection with a sorted copy.
                    screenShotModels = new ObservableCollection<ScreenShotListModel>();
                    RefreshScreenShot();
                }
                return screenShotModels;
            }
            set
            {
                Set(ref screenShotModels, value);
            }
        }
        private VideoPlayListModel currentVideoPlayListModel;
        /// <summary>
        /// 正在播放的视频
        /// </summary>
        public VideoPlayListModel CurrentVideoPlayListModel
        {
            get { return currentVideoPlayListModel; }
            set { Set(ref currentVideoPlayListModel, value); }
        }

        private bool isOpenRate;
        /// <summary>
        /// 是否打开播放速度的视图
        /// </summary>
        public bool IsOpenRate
        {
            get { return isOpenRate; }
            set { Set(ref isOpenRate, value); }
        }
        /// <summary>
        /// Starts at 1; only PlayRateCommandExcuted changes it, and both seek commands multiply
        /// their 10 s step by it.
        /// </summary>
        private double speedRatio=1;
        /// <summary>
        /// 当前播放速度记录
        /// </summary>
        public double SpeedRatio
        {
            get { return speedRatio; }
            set { Set(ref speedRatio, value); }
        }
        /// <summary>
        /// The label shown for the rate, such as "1x"; the open paths reset it to "1x".
        /// </summary>
        private string currentPlayRate = "1x";

        /// <summary>
        /// 当前播放速度显示
        /// </summary>
        public string CurrentPlayRate
        {
            get { return currentPlayRate; }
            set { Set(ref currentPlayRate, value); }
        }
        /// <summary>
        /// 缩略图尺寸
        /// </summary>
        private int pic_size = 256;
        #region 判断播放文件
        /// <summary>
        /// 判断文件
        /// </summary>
        public bool JudgeFile(string path)
        {
            // Path.GetExtension keeps the dot, and List.Contains compares case-sensitively. So
            // "song.mp3" counts as audio, "song.MP3" does not, and a path with no extension
            // returns false and is treated as video.
            List<string> audioType = new List<string>() { ".mp3", ".aac", ".ac3", ".amr", ".ape", ".cda", ".dts", ".flac", ".mla", ".m2a", ".m4a", ".mid", ".mka", ".mp2", ".mp2", ".mpa", ".ogg", ".ra", ".tak", ".ttk", ".wav", ".wma", ".wv", ".dff" };
            if (audioType.Contains(System.IO.Path.GetExtension(path)))
            {
                return true;
            }
            return false;
        }


        #endregion

        /// <summary>
        /// 播放列表对象显示和隐藏判断
        /// </summary>
        private Visibility visplaylist = Visibility.Collapsed;

        /// <summary>
        /// 播放列表对象显示和隐藏判断
        /// </summary>
        public Visibility VisPlayList
        {
            get { return visplaylist; }
            set { Set(ref visplaylist, value); }
        }
        #region 播放列表
        /// <summary>
        /// 播放列表加入
        /// <param name="model"></param>
        /// </summary>

        private void PlayVideo(VideoPlayListModel model)
        {
            BitmapSource bimg = null;//视频图片截取
            // Audio items get the music icon, and video items a thumbnail. Both branches add to
            // the list inside Dispatcher.Invoke, so this method can run on worker threads.
            if (JudgeFile(model.FileSource))//音频文件
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    BitmapImage audioImage = new BitmapImage(new Uri("../Resource/Image/ic_music@2x.png", UriKind.Relative));//音频图片
                    model.ImageSource = audioImage;
                    model.CreateTime = DateTime.Now;
                    // Each added entry gets a new GUID, so two entries for the same file still
                    // have distinct CodeTitle values.
                    model.CodeTitle =Guid.NewGuid().ToString();
                    VideoPlayListModels.Add(model);
                });
            }
            else
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // Items titled with this literal get no thumbnail, which leaves ImageSource
                    // null.
                    if (model.Title!= "网络视频")
                    {
                        bimg = WindowsThumbnailProvider.BitmapToBitmapImage(model.FileSource, pic_size, pic_size * 9 / 16, ThumbnailOptions.None);
                    }
                    model.ImageSource = bimg;
                    model.CreateTime = DateTime.Now;
                    model.CodeTitle = Guid.NewGuid().ToString();
                    VideoPlayListModels.Add(model);
                });
            }
            // Saved to the store on the calling thread after the UI addition has finished, since
            // Invoke waits for it.
            CustomXmlHelper.AddPlayListModel(new PlayListModel()
            {
                FileSource = model.FileSource,
                VideoTitle = model.Title,
                AddTime = DateTime.Now
            });
        }


        /// <summary>
        /// Set by MainWindowLoadCommandExcuted. OpenVideoCommandExcuted reads its left menu when
        /// the dialog is cancelled and nothing is open yet.
        /// </summary>
        private MainWindow mainwindow;
        /// <summary>
        /// 主窗口
        /// </summary>
        public MainWindow MainWindow
        {
            get { return mainwindow; }
            set { Set(ref mainwindow, value); }
        }
        #endregion

        #region 历史播放列表



        /// <summary>
        /// 历史播放列表修改播放历史记录
        /// <param name="model"></param>
        /// </summary>
        public void UpdatePlayDurationHistory(VideoPlayListModel model)
        {
            // Matches on both source and title and updates only the first match. Otherwise it
            // appends the given object itself, so the list and history can share one instance.
            // Nothing is written to the store here.
            foreach (var item in VideoPlayHistoryModels)
            {
                if (model.FileSource == item.FileSource && model.Title == item.Title)
                {
                    item.LastPlayTime = DateTime.Now;
                    item.Duration = model.Duration;
                    return;
                }
            }
            VideoPlayHistoryModels.Add(model);
        }

        /// <summary>
        /// 播放列表修改播放历史记录
        /// <param name="model"></param>
        /// </summary>
        public void UpdatePlayHistory(VideoPlayListModel model)
        {
            // Same matching as the method above. PlayVideoCommandExcuted and both open paths call
            // it when an item starts.
            foreach (var item in VideoPlayHistoryModels)
            {
                if (model.FileSource == item.FileSource && model.Title == item.Title)
                {
                    item.LastPlayTime = DateTime.Now;
                    item.Duration = model.Duration;
                    return;
                }
            }
            VideoPlayHistoryModels.Add(model);
        }
        /// <summary>
        /// 截图文件打开修改历史记录
        /// <param name="model"></param>
        /// </summary>
        public void UpdatePlayHistory(VideoFileModel model)
        {
            // For file models, a match only refreshes LastPlayTime. A new entry is audio with the
            // music icon, added on the calling thread, or video with a thumbnail, added through
            // the dispatcher.
            foreach (var item in VideoPlayHistoryModels)
            {
                if (model.FileFullName == item.FileSource && model.FileName == item.Title)
                {
                    item.LastPlayTime = DateTime.Now;
                    return;
                }
            }
            if (JudgeFile(model.FileFullName))//音频文件
            {
                BitmapImage bimg = new BitmapImage(new Uri("../Resource/Image/ic_music@2x.png", UriKind.Relative));//音频图片
                VideoPlayHistoryModels.Add(
                   new VideoPlayListModel()
                   {
                       FileSource = model.FileFullName,
                       Title = model.FileName,
                       CreateTime = DateTime.Now,
                       ImageSource = bimg
                   });
            }
            else
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    BitmapSource bimg = WindowsThumbnailProvider.BitmapToBitmapImage(model.FileFullName, pic_size, pic_size * 9 / 16, ThumbnailOptions.None);//视频图片截取
                    VideoPlayHistoryModels.Add(
                    new VideoPlayListModel()
                    {
                        FileSource = model.FileFullName,
                        Title = model.FileName,
                        CreateTime = DateTime.Now,
                        ImageSource = bimg
                    });
                });
            }
        }
        /// <summary>
        /// 刷新历史列表
        /// </summary>
        public void RefreshPlayHistory()
        {
            // Clears and rebuilds from the store, so in-memory entries that were not stored are
            // dropped.
            VideoPlayHistoryModels.Clear();
            foreach (var item in CustomXmlHelper.GetPlayHistoryModels())
            {
                // Records whose file is missing are deleted from the store rather than shown.
                if (System.IO.File.Exists(item.FileSource))
                {
                    if (JudgeFile(item.FileSource) && item.LastPlayTime.Date.Year != 1)//1为无效数据
                    {
                        // Additions are marshalled to the UI thread one record at a time with a
                        // synchronous Invoke.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            BitmapImage bimg = new BitmapImage(new Uri("../Resource/Image/ic_music@2x.png", UriKind.Relative));//音频图片
                            VideoPlayHistoryModels.Add(new VideoPlayListModel()
                            {
                                FileSource = item.FileSource,
                                Title = item.VideoTitle,
                                CreateTime = item.AddTime,
                                ImageSource = bimg,
                                LastPlayTime = item.LastPlayTime,
                                Duration = item.Duration,
                            });
                        });
                    }
                    else if (item.LastPlayTime.Date.Year != 1)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            BitmapSource bimg = WindowsThumbnailProvider.BitmapToBitmapImage(item.FileSource, pic_size, pic_size * 9 / 16, ThumbnailOptions.None);//视频图片截取
                            VideoPlayHistoryModels.Add(new VideoPlayListModel()
                            {
                                FileSource = item.FileSource,
                                Title = item.VideoTitle,
                                CreateTime = item.AddTime,
                                ImageSource = bimg,
                                LastPlayTime = item.LastPlayTime,
                                Duration = item.Duration,
                            });
                        });
                    }
                }
                else
                {
                    CustomXmlHelper.DeleteHistoryModel(item);
                }
            }
            // Counted after the rebuild so the empty-state flag matches what is shown.
            HasPlayHistory = VideoPlayHistoryModels.Count > 0;
        }
        #endregion

        #region 截图文件
        /// <summary>
        /// 刷新截图内容列表
        /// </summary>
        public void RefreshScreenShot()
        {
            // Works on the field directly. The screenshot folder must exist, or GetFiles throws.
            screenShotModels.Clear();
            DirectoryInfo screenShotFolder = new DirectoryInfo(ValueBase.ScreenShotFolder);
            foreach (FileInfo file in screenShotFolder.GetFiles())
            {
                if (CheckFileType.CheckTrueFileName(file.FullName) == "6677")
                {
                    // Loaded at once, so the file is not kept open and can be deleted.
                    BitmapImage bimg = new BitmapImage();
                    bimg.BeginInit();
                    bimg.CacheOption = BitmapCacheOption.OnLoad;
                    bimg.UriSource = new Uri(file.FullName);
                    bimg.EndInit();
                    screenShotModels.Add(new ScreenShotListModel()
                    {
                        Image = bimg,
                        ImageSource = file.FullName,
                        Key = file.Name
                    });
                }
            }
            // Sorting by full path puts the newest first, because the file names are timestamps.
            // Assigning the property replaces the bound collection and repoints the field, so the
            // count below reads the sorted copy.
            ScreenShotModels = new ObservableCollection<ScreenShotListModel>(screenShotModels.OrderByDescending(s => s.ImageSource).ToList());
            HasScreenShot = screenShotModels.Count > 0;
        }

        #endregion

        /// <summary>
        /// Default width of the list panel.
        /// </summary>
        private double listwidth = 350;
        /// <summary>
        /// 列表宽度
        /// </summary>
        public double ListWidth
        {
            get { return listwidth; }
            set { Set(ref listwidth, value); }
        }

        private double width = 474;
        /// <summary>
        /// 宽度
        /// </summary>
        public double Width
        {
            get { return width; }
            set { Set(ref width, value); }
        }

        private double height = 408;
        /// <summary>
        /// 高度
        /// </summary>
        public double Height
        {
            get { return height; }
            set { Set(ref height, value); }
        }

        /// <summary>
        /// 打开URL网页窗口
        /// </summary>
        public void OpenUrlWindowsExcuted()
        {
            // ShowDialog is modal and returns when the window closes; the window's own command
            // passes it back to OpenUrlCommandExcuted.
            var urlPage = new OpenUrlPage();
            urlPage.ShowDialog();
        }

        /// <summary>
        /// 打开URL并关闭URL窗口
        /// </summary>
        /// <param name="Page"></param>
        public void OpenUrlCommandExcuted(Window Page)
        {
            // The cast throws InvalidCastException if any other window type is passed.
            OpenUrlPage window = (OpenUrlPage)Page;
            string Url =  window.Urlcontent.Text;
            if (!Url.ToLower().StartsWith("http") && !Url.ToLower().StartsWith("rtmp") && !Url.ToLower().StartsWith("rtp") && !Url.ToLower().StartsWith("udp") && !Url.ToLower().StartsWith("hls") && !Url.ToLower().StartsWith("ftp"))
            {
                // The window stays open and shows the hint, so the address can be corrected.
                VisIsUrl = Visibility.Visible;
            }
            else
            {
                ProgessControl view = new ProgessControl();
                MaterialDesignThemes.Wpf.DialogHost.Show(view, "RootDialog", RootDialog.ClosingEventHandler);
                // The localized title is read on the UI thread before the background task starts.
                var title = LanguageHelper.GetValue("NetworkVideo");
                System.Threading.Tasks.Task.Run(() =>
                {
                    // A one-item batch that runs through the same queue-and-worker scheme as local
                    // files, with the countdown starting at 1.
                    List<VideoPlayListModel> networkModels = new List<VideoPlayListModel>()
                    {
                        new VideoPlayListModel() { Id = 1,Title =title, FileSource = Url},
                    };
                    ConcurrentQueue<VideoPlayListModel> queue = new ConcurrentQueue<VideoPlayListModel>(networkModels);
                    var threadCount = 3;
                    var taskCount = 1;
                    CountdownEvent countdownEvent = new CountdownEvent(taskCount);
                    System.Threading.Tasks.Task[] tasks = new Task[threadCount];
                    for (int i = 0; i < threadCount; i++)
                    {
                        tasks[i] = Task.Factory.StartNew(() =>
                        {
                            VideoPlayListModel next;
                            // A worker that finds nothing to take returns without signalling, so
                            // only the single real item lowers the count.
                            if (queue.IsEmpty || !queue.TryDequeue(out next))
                            {
                                return;
                            }
                            PlayVideo(next);
                            countdownEvent.Signal();
                        });
                    }
                    // Loops until the one item has been signalled; Wait(0) checks without
                    // blocking.
                    while (true)
                    {
                        int index = Task.WaitAny(tasks);
                        tasks[index] = Task.Factory.StartNew(() =>
                        {
                            VideoPlayListModel next;
                            if (queue.IsEmpty || !queue.TryDequeue(out next))
                            {
                                return;
                            }
                            PlayVideo(next);
                            countdownEvent.Signal();
                        });

                        if (countdownEvent.Wait(0))
                            break;
                    }
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        MaterialDesignThemes.Wpf.DialogHost.CloseDialogCommand.Execute(null, view);
                        if (NavigateHelper.Frame.Content != playPage)
                        {
                            playPage = new VideoPlayPage(networkModels[0]);
                            NavigateHelper.Frame.Content = playPage;
                        }
                        else
                        {
                            playPage.ChangePlay(networkModels[0]);
                        }
                        // Adds the network entry to the in-memory history.
                        UpdatePlayHistory(networkModels[0]);
                        CurrentVideoPlayListModel = networkModels[0];
                        IsOpen = true;
                        IsPlay = true;
                        CurrentPlayRate = "1x";
                    });
                    HasPlayVideo = VideoPlayListModels.Count > 0;
                });
                // Closes the URL window at once, while the background task goes on adding and
                // opening the address.
                window.Close();
            }
        }
        /// <summary>
        /// 主窗口加载完成时记下主窗口
        /// </summary>
        /// <param name="window"></param>
        public void MainWindowLoadCommandExcuted(Window window)
        {
            // The cast requires the loaded window to be this application's MainWindow.
            MainWindow = (MainWindow)window;
        }

        /// <summary>
        /// 播放列表显示命令执行
        /// </summary>
        public void PlayListShowCommandExcuted()
        {
            // Toggles the list panel only while the frame shows a VideoPlayPage; on any other page
            // the command does nothing.
            if (NavigateHelper.Frame.Content is VideoPlayPage&&VisPlayList==Visibility.Collapsed)
            {
                VisPlayList = Visibility.Visible;
            }
            else if (NavigateHelper.Frame.Content is VideoPlayPage && VisPlayList == Visibility.Visible)
            {
                VisPlayList = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 清空播放视频记录
        /// </summary>
        public void ClearingPlaylistsExcuted()
        {
            lock (lockObj)
            {
                // ToList takes a snapshot, so removing items from the live collection inside the
                // loop does not break the enumeration.
                foreach (var item in VideoPlayListModels.ToList())
                {
                    // The current item is kept so that it stays in the list and in the store, and
                    // Next and Previous can still locate it.
                    if (item != CurrentVideoPlayListModel)
                    {
                        VideoPlayListModels.Remove(item);
                        CustomXmlHelper.DeletePlayListModel(new PlayListModel() { FileSource = item.FileSource, VideoTitle = item.Title, AddTime = item.CreateTime});
                    }
                }
            }
        }
    }
}
