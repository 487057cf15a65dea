/*
 * Plays one media file in a page that hosts an FFME MediaElement. It either resumes a playlist or
 * history entry at its stored position, or starts a plain file from the beginning. Each entry
 * point records a play-history entry, shows a progress dialog and opens the file. It then shows
 * the audio cover for audio extensions, and on a failed open removes the entry from history and
 * from both view-model lists. The constructors choose the Loaded handler, while ChangePlay
 * switches files later on the same page. A timer plus pointer tracking fades the control panel and
 * cursor out after about three seconds without movement.
 */
using FactoryModel;
using FactoryModel.DbModel;
using FactoryModel.Model;
using FactoryService.Util;
using GalaSoft.MvvmLight.Messaging;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Unosquare.FFME;
using Unosquare.FFME.Common;
using VideoPlay.Control;
using VideoPlay.Util;

namespace VideoPlay.View
{
    /// <summary>
    /// VideoPlayPage.xaml 的交互逻辑
    /// </summary>
    public partial class VideoPlayPage : Page
    {
        /// <summary>
        /// Time of the last real pointer movement, in UTC; each timer tick compares it with the
        /// current time to decide whether to hide the controls.
        /// </summary>
        private DateTime LastMouseMoveTime;
        /// <summary>
        /// Last pointer position relative to the main window, so a MouseMove without an actual
        /// change of position does not count as movement.
        /// </summary>
        private Point LastMousePosition;
        /// <summary>
        /// Created once on the first load; a non-null value marks the hiding setup as done.
        /// </summary>
        private DispatcherTimer MouseMoveTimer;
        private readonly static Key[] TogglePlayPauseKeys = { Key.Play, Key.MediaPlayPause, Key.Space };
        /// <summary>
        /// Guards m_IsCaptureInProgress, which is read and written only through the locking
        /// IsCaptureInProgress property.
        /// </summary>
        private readonly object ScreenshotSyncLock = new object();
        private readonly object RecorderSyncLock = new object();
        private bool m_IsCaptureInProgress;
        /// <summary>
        /// Progress control shown in the RootDialog host while a file is being opened, and closed
        /// again by passing it as the CloseDialogCommand parameter.
        /// </summary>
        public ProgessControl view = new ProgessControl();
        private bool IsCaptureInProgress { get { lock (ScreenshotSyncLock) { return m_IsCaptureInProgress; } } set { lock (ScreenshotSyncLock) { m_IsCaptureInProgress = value; } } }

        /// <summary>
        /// Resolved through FindResource on every access rather than cached; the as-cast gives null
        /// if the resource is not a Storyboard.
        /// </summary>
        private Storyboard HideControllerAnimation => FindResource("HideControlOpacity") as Storyboard;

        private Storyboard ShowControllerAnimation => FindResource("ShowControlOpacity") as Storyboard;

        /// <summary>
        /// True only after the hide animation has completed; idle ticks check it so the hide
        /// animation is not restarted on every tick, and the show animation's completion clears it.
        /// </summary>
        private bool IsControllerHideCompleted;

        /// <summary>
        /// Opens a playlist or history entry and resumes it at its stored position.
        /// SetUpControllerHiding is subscribed first, so WPF runs it before the load handler on
        /// each Loaded event.
        /// </summary>
        public VideoPlayPage(VideoPlayListModel model)
        {
            InitializeComponent();
            _model = model;
            audioCover.Visibility = Visibility.Collapsed;
            Loaded += new RoutedEventHandler(SetUpControllerHiding);
            Loaded += new RoutedEventHandler(VideoPlayPage_Loaded);
            MouseLeftButtonDown += VideoPlayPage_MouseLeftButtonDown;
        }

        /// <summary>
        /// Opens a plain file from the start; it shares the controller setup and the click toggle
        /// with the other constructor, but uses the file-model load handler, which does not seek.
        /// </summary>
        public VideoPlayPage(VideoFileModel model)
        {
            InitializeComponent();
            fileModel = model;
            audioCover.Visibility = Visibility.Collapsed;
            Loaded += new RoutedEventHandler(SetUpControllerHiding);
            Loaded += new RoutedEventHandler(VideoPlayPageForFileModel_Loaded);
            MouseLeftButtonDown += VideoPlayPage_MouseLeftButtonDown;
        }

        /// <summary>
        /// Each constructor sets only one of these two, though the file-model paths may later
        /// overwrite _model with a looked-up list entry.
        /// </summary>
        VideoPlayListModel _model;
        VideoFileModel fileModel;
        /// <summary>
        /// Clicking anywhere on the page toggles playback, reading the state from the element
        /// published in MediaElementHelper. Only Pause switches to Play; any other state, Stop
        /// included, leads to a Pause call.
        /// </summary>
        private void VideoPlayPage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (MediaPlaybackState.Pause == VideoPlay.Util.MediaElementHelper.MediaElement.MediaState)
            {
                MediaElement.Play();
            }
            else
            {
                MediaElement.Pause();
            }
        }

        /// <summary>
        /// 窗体加载完成后触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private  void VideoPlayPageForFileModel_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The history entry is written before the open is tried, so a failed open has to
                // delete it again below.
                PlayHistoryModel historyModel =
                    new PlayHistoryModel()
                    {
                        FileSource = fileModel.FileFullName,
                        VideoTitle =fileModel.FileName,
                        AddTime = DateTime.Now,
                        LastPlayTime = DateTime.Now
                    };
                CustomXmlHelper.UpdatePlayHistoryModel(historyModel);
                // The progress dialog stays up until Open finishes, and is closed whether the open
                // succeeded or not.
                DialogHost.Show(view, "RootDialog", VideoPlay.Util.RootDialog.ClosingEventHandler);
                // The async lambda runs on the UI thread at Loaded priority. Invoke returns when
                // the lambda reaches its first await, and the rest continues later on the UI
                // thread, so only the steps before that await are covered by the surrounding
                // catch.
                Dispatcher.Invoke(new Action(async () =>
                {
                    // Published before opening so that the click handler and the catch blocks act
                    // on this page's element.
                    MediaElementHelper.MediaElement = MediaElement;
                    bool isopened = await MediaElement.Open(new Uri(historyModel.FileSource));
                    // JudgeFile decides by extension alone; for an audio file the cover panel is
                    // made visible.
                    if (JudgeFile(historyModel.FileSource))
                    {
                        audioCover.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        audioCover.Visibility = Visibility.Collapsed;
                    }
                    DialogHost.CloseDialogCommand.Execute(null, view);
                    if (!isopened)
                    {
                        new MessagePopUpBox().Show();
                        CustomXmlHelper.DeleteHistoryModel(historyModel);
                        // A plain file has no list entry of its own, so a matching one is looked
                        // up by title and full path; if none matches, _model becomes null and
                        // nothing is removed.
                        _model = App.Locator.VideoPlay.VideoPlayHistoryModels.FirstOrDefault(p => p.Title == fileModel.FileName && p.FileSource == fileModel.FileFullName);
                        if (_model != null)
                        {
                            App.Locator.VideoPlay.VideoPlayHistoryModels.Remove(_model);
                            App.Locator.VideoPlay.VideoPlayListModels.Remove(_model);
                        }
                        return;
                    }
           
                    // If the element is still stopped after a successful open, playback is started
                    // here.
                    if (VideoPlay.Util.MediaElementHelper.MediaElement.MediaState == MediaPlaybackState.Stop)
                    {
                        await VideoPlay.Util.MediaElementHelper.MediaElement.Play();
                    }
                    // This already runs on the UI thread, so this Invoke runs the assignment
                    // directly.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        App.Locator.VideoPlay.IsRun = true;
                    });
                    // The payload is empty; listeners react to the UpdateSelected token.
                    Messenger.Default.Send("", "UpdateSelected");
                }), DispatcherPriority.Loaded);
            }
            catch (Exception e1)
            {
                // Closes the element only if one was published and it reports IsOpen; a null
                // helper value is skipped.
                if (VideoPlay.Util.MediaElementHelper.MediaElement != null && VideoPlay.Util.MediaElementHelper.MediaElement.IsOpen)
                {
                    VideoPlay.Util.MediaElementHelper.MediaElement.Close();
                }
            }
        }
        /// <summary>
        /// 窗体加载完成后触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VideoPlayPage_Loaded(object sender, RoutedEventArgs e)
        {
            PlayHistoryModel historyModel;
            try
            {
                // Duration carries the position to resume at; it is copied into the history entry
                // and later passed to Seek.
                historyModel =
                                  new PlayHistoryModel()
                                  {
                                      FileSource = _model.FileSource,
                                      VideoTitle = _model.Title,
                                      AddTime = DateTime.Now,
                                      LastPlayTime = DateTime.Now,
                                      Duration = _model.Duration
                                  };
                CustomXmlHelper.UpdatePlayHistoryModel(historyModel);
                DialogHost.Show(view, "RootDialog", VideoPlay.Util.RootDialog.ClosingEventHandler);
                Dispatcher.Invoke(new Action(async () =>
                {
                    MediaElementHelper.MediaElement = MediaElement;
                    bool isopened = await MediaElement.Open(new Uri(historyModel.FileSource));
                    if (JudgeFile(historyModel.FileSource))
                    {
                        audioCover.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        audioCover.Visibility = Visibility.Collapsed;
                    }
                    DialogHost.CloseDialogCommand.Execute(null, view);
                    if (!isopened)
                    {
                        new MessagePopUpBox().Show();
                        CustomXmlHelper.DeleteHistoryModel(historyModel);
                        // The page's own entry is removed directly, since _model is the object
                        // held in the lists; removing an item that is not present changes nothing.
                        App.Locator.VideoPlay.VideoPlayHistoryModels.Remove(_model);
                        App.Locator.VideoPlay.VideoPlayListModels.Remove(_model);
                        return;
                    }

                    // The seek waits until the element reports Play. This runs on the UI thread,
                    // so the wait yields to it instead of blocking it.
                    while (MediaElement.MediaState != MediaPlaybackState.Play)
                    {
                        await Task.Delay(1);
                    }
                    // Example: an entry stored with Duration 00:12:30 opens at the start, plays,
                    // then jumps to 12:30 once the state reads Play.
                    await MediaElement.Seek(_model.Duration);
                    // If the element is stopped after the seek, playback is started again.
                    if (VideoPlay.Util.MediaElementHelper.MediaElement.MediaState == MediaPlaybackState.Stop)
                    {
                        await VideoPlay.Util.MediaElementHelper.MediaElement.Play();
                    }
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        App.Locator.VideoPlay.IsRun = true;
                    });
                    Messenger.Default.Send("", "UpdateSelected");

                }), DispatcherPriority.Loaded);
            }
            catch (Exception e1)
            {
                if (VideoPlay.Util.MediaElementHelper.MediaElement != null && VideoPlay.Util.MediaElementHelper.MediaElement.IsOpen)
                {
                    VideoPlay.Util.MediaElementHelper.MediaElement.Close();
                }
                Console.WriteLine("播放时出问题");
            }

        }

        /// <summary>
        /// 切换视频窗体调用
        /// </summary>
        /// <param name="model"></param>
        public async void ChangePlay(VideoPlayListModel model)
        {
            try
            {
                // Switches the already loaded page to another playlist entry. Unlike the load
                // handlers, it awaits Task.Run, so exceptions from the open, the wait or the seek
                // reach the catch below.
                PlayHistoryModel historyModel =
               new PlayHistoryModel()
               {
                   FileSource = model.FileSource,
                   VideoTitle = model.Title,
                   AddTime = DateTime.Now,
                   LastPlayTime = DateTime.Now,
                   Duration = model.Duration
               };
                CustomXmlHelper.UpdatePlayHistoryModel(historyModel);
                DialogHost.Show(view, "RootDialog", VideoPlay.Util.RootDialog.ClosingEventHandler);
                // The open runs on a worker thread, so panel, dialog, player state and IsRun are
                // passed to the UI dispatcher.
                await Task.Run(async () =>
                {
                    MediaElementHelper.MediaElement = MediaElement;
                    bool isopened = await MediaElement.Open(new Uri(historyModel.FileSource));
                    if (JudgeFile(historyModel.FileSource))
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            audioCover.Visibility = Visibility.Visible;
                        });
                    }
                    else
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            audioCover.Visibility = Visibility.Collapsed;
                        });
                    }
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        DialogHost.CloseDialogCommand.Execute(null, view);
                    });
                    if (!isopened)
                    {
                        // The history file is edited on the worker thread; only the popup and the
                        // view-model collection changes are marshalled.
                        CustomXmlHelper.DeleteHistoryModel(historyModel);
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            new MessagePopUpBox().Show();
                            App.Locator.VideoPlay.VideoPlayHistoryModels.Remove(model);
                            App.Locator.VideoPlay.VideoPlayListModels.Remove(model);
                        });
                        return;
                    }

                    // Reads the state through the page dispatcher on each pass and sleeps the
                    // worker 1 ms between reads, so this loop never holds the UI thread.
                    while (Dispatcher.Invoke(() => MediaElement.MediaState) != MediaPlaybackState.Play)
                    {
                        System.Threading.Thread.Sleep(1);
                    }
                    // Seeks to the stored position; this overload does not check for a stopped
                    // element afterwards.
                    await MediaElement.Seek(model.Duration);

                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        App.Locator.VideoPlay.IsRun = true;
                    });
                    Messenger.Default.Send("", "UpdateSelected");

                });
            }
            catch (Exception e)
            {
                if (VideoPlay.Util.MediaElementHelper.MediaElement != null&& VideoPlay.Util.MediaElementHelper.MediaElement.IsOpen)
                {
                    VideoPlay.Util.MediaElementHelper.MediaElement.Close();
                }
                Console.WriteLine("播放时出问题");
            }

        }


        /// <summary>
        /// 切换视频窗体调用
        /// </summary>
        /// <param name="model"></param>
        public async void ChangePlay(VideoFileModel model)
        {
            try
            {
                // Same flow for a plain file, but there is no stored position, so there is no wait
                // and no seek.
                PlayHistoryModel historyModel =
           new PlayHistoryModel()
           {
               FileSource = model.FileFullName,
               VideoTitle = model.FileName,
               AddTime = DateTime.Now,
               LastPlayTime = DateTime.Now
           };
                CustomXmlHelper.UpdatePlayHistoryModel(historyModel);
                DialogHost.Show(view, "RootDialog", VideoPlay.Util.RootDialog.ClosingEventHandler);
                await Task.Run(async () =>
                {
                    MediaElementHelper.MediaElement = MediaElement;
                    bool isopened = await MediaElement.Open(new Uri(historyModel.FileSource));
                    if (JudgeFile(historyModel.FileSource))
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            audioCover.Visibility = Visibility.Visible;
                        });
                    }
                    else
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            audioCover.Visibility = Visibility.Collapsed;
                        });
                    }

                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        DialogHost.CloseDialogCommand.Execute(null, view);
                    });
                    if (!isopened)
                    {
                        CustomXmlHelper.DeleteHistoryModel(historyModel);
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            new MessagePopUpBox().Show();
                            // _model is replaced by the lookup result, possibly null, so any later
                            // read of _model sees either the entry removed here or nothing.
                            _model = App.Locator.VideoPlay.VideoPlayHistoryModels.FirstOrDefault(p => p.Title == model.FileName && p.FileSource == model.FileFullName);
                            if (_model != null)
                            {
                                App.Locator.VideoPlay.VideoPlayHistoryModels.Remove(_model);
                                App.Locator.VideoPlay.VideoPlayListModels.Remove(_model);
                            }
                        });
                        return;
                    }

                    // The state is read through the dispatcher because this runs on a worker
                    // thread; Play itself is awaited from the worker.
                    if (Dispatcher.Invoke(() => VideoPlay.Util.MediaElementHelper.MediaElement.MediaState) == MediaPlaybackState.Stop)

                    {
                        await VideoPlay.Util.MediaElementHelper.MediaElement.Play();
                    }
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        App.Locator.VideoPlay.IsRun = true;
                    });
                    Messenger.Default.Send("", "UpdateSelected");
                });
            }
            catch (Exception e)
            {
                if (VideoPlay.Util.MediaElementHelper.MediaElement != null&& VideoPlay.Util.MediaElementHelper.MediaElement.IsOpen)
                {
                    VideoPlay.Util.MediaElementHelper.MediaElement.Close();
                }
            }

        }



        /// <summary>
        /// Sets up auto-hiding of the controller panel: the timer checks idle time, the pointer
        /// handlers keep that time current, and the two storyboards fade dockPanel. Any exception
        /// during setup is swallowed, leaving the page without auto-hide.
        /// </summary>
        private void SetUpControllerHiding(object sender, RoutedEventArgs arg)
        {
            try
            {
                // A page loaded again, as on back navigation, keeps the timer and handlers set up
                // on its first load.
                if (MouseMoveTimer != null) return;
                // Lets other code force the controls back into view by sending a message on
                // ShowCursorsToken.
                Messenger.Default.Register<object>(this, MessengerTokenHelper.ShowCursorsToken, ShowCursors);

                LastMouseMoveTime = DateTime.UtcNow;
                // Both storyboards are pointed at dockPanel here, and their Completed handlers
                // keep its Visibility and the hidden flag in step with the fade.
                Storyboard.SetTarget(HideControllerAnimation, dockPanel);
                Storyboard.SetTarget(ShowControllerAnimation, dockPanel);
                HideControllerAnimation.Completed += (s3, e3) =>
                {
                    dockPanel.Visibility = Visibility.Hidden;
                    IsControllerHideCompleted = true;
                };
                ShowControllerAnimation.Completed += (s4, e4) =>
                {
                    dockPanel.Visibility = Visibility.Visible;
                    IsControllerHideCompleted = false;
                };
                // Ticks every 2 s at Background priority, against a 3 s idle limit. Example: last
                // move at 0 s; the tick at 2 s sees 2000 ms and shows, the tick at 4 s sees 4000
                // ms and hides, so hiding starts 3 to 5 s after the last move.
                MouseMoveTimer = new DispatcherTimer(DispatcherPriority.Background) { Interval = TimeSpan.FromMilliseconds(2000), IsEnabled = true };
                MouseMoveTimer.Tick += (s1, e1) =>
                {
                    var ts = DateTime.UtcNow.Subtract(LastMouseMoveTime);
                    // The panel stays visible while the pointer is over it, however long the
                    // pointer has been still.
                    if (ts.TotalMilliseconds >= 3000 && !dockPanel.IsMouseOver)
                    {
                        // Once the panel is hidden, further idle ticks do nothing until the show
                        // animation completes and clears the flag.
                        if (IsControllerHideCompleted) return;
                        Cursor = Cursors.None;
                        HideControllerAnimation?.Begin();
                        IsControllerHideCompleted = false;
                    }
                    else
                    {
                        // Each tick with recent movement makes the panel visible at once and
                        // restarts the show animation, even when the panel is already shown.
                        Cursor = Cursors.Arrow;
                        dockPanel.Visibility = System.Windows.Visibility.Visible;
                        ShowControllerAnimation?.Begin();
                    }
                };
                MouseMoveTimer.Start();
                MouseMove += (s, e) =>
                {
                    // The time is refreshed only when X or Y actually changed, while the stored
                    // position is updated on every event.
                    var pos = e.GetPosition(Application.Current.MainWindow);
                    if (Math.Abs(pos.X - LastMousePosition.X) > double.Epsilon || Math.Abs(pos.Y - LastMousePosition.Y) > double.Epsilon)
                        LastMouseMoveTime = DateTime.UtcNow;
                    LastMousePosition = pos;
                };
                // Backdating by 10 s puts the idle time past the 3 s limit, so the next tick hides
                // the controls after the pointer has left the page.
                MouseLeave += (s, e) => { LastMouseMoveTime = DateTime.UtcNow.Subtract(TimeSpan.FromSeconds(10)); };
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Handler for ShowCursorsToken: pauses the idle timer, shows the cursor and controls, then
        /// restarts the timer 3 s later from a thread-pool task. LastMouseMoveTime is not reset, so
        /// if the pointer stays still, the first tick after the restart, about 5 s after the call,
        /// hides the controls again.
        /// </summary>
        public void ShowCursors(object obj) {
            if (MouseMoveTimer.IsEnabled) {
                MouseMoveTimer.Stop();
            }
            this.Cursor = Cursors.Arrow;
            ShowControllerAnimation?.Begin();
            Task.Run(()=> {
                System.Threading.Thread.Sleep(3000);
                MouseMoveTimer.Start();
            });
        }

        /// <summary>
        /// Returns true when the path's extension is in the audio list, compared
        /// case-insensitively. Path.GetExtension keeps the leading dot, so "song.FLAC" gives
        /// ".FLAC", which matches ".flac"; a path with no extension gives an empty string and
        /// returns false.
        /// </summary>
        public bool JudgeFile(string path)
        {
            List<string> audioType = new List<string>() { ".mp3", ".aac", ".ac3", ".amr", ".ape", ".cda", ".dts", ".flac", ".mla", ".m2a", ".m4a", ".mid", ".mka", ".mp2", ".mp2", ".mpa", ".ogg", ".ra", ".tak", ".ttk", ".wav", ".wma", ".wv",".dff" };
            if (audioType.Contains(Path.GetExtension(path), StringComparer.OrdinalIgnoreCase))
            {
                return true;
            }
            else {
                return false;
            }
        }
    }
}
