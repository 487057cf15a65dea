/*
 * Plays one video in the page's FFME MediaElement and fades out the control dock panel and the
 * cursor when the mouse goes idle. One constructor takes a play-list entry and the other takes a
 * file entry. Each constructor runs SetUpControllerHiding and then its own load handler. Each load
 * handler writes a play-history record, publishes the element through MediaElementHelper so
 * navigation commands can close it, and then opens the file. If opening fails, the record is
 * deleted and the entry is removed from the shared history and play lists. A 150 ms timer compares
 * the current time with the last real mouse move to decide whether to show or hide the controls.
 */
using FactoryModel.DbModel;
using FactoryModel.Model;
using FactoryService.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Unosquare.FFME;
using Unosquare.FFME.Events;
using VideoPlay.Util;

namespace VideoPlay.View
{
    /// <summary>
    /// VideoPlayPage.xaml 的交互逻辑
    /// </summary>
    public partial class VideoPlayPage : Page
    {
        /// <summary>
        /// Guards m_IsCaptureInProgress, which is read and written only through
        /// IsCaptureInProgress.
        /// </summary>
        private readonly object ScreenshotSyncLock = new object();

        private readonly object RecorderSyncLock = new object();

        private static readonly Key[] TogglePlayPauseKeys = { Key.Play, Key.MediaPlayPause, Key.Space };

        /// <summary>
        /// UTC time of the last mouse move that changed position; each timer tick measures idle
        /// time from it.
        /// </summary>
        private DateTime LastMouseMoveTime;

        /// <summary>
        /// Last pointer position relative to the main window; it starts at (0,0).
        /// </summary>
        private Point LastMousePosition;

        private System.Windows.Threading.DispatcherTimer MouseMoveTimer;

        private bool m_IsCaptureInProgress = false;

        /// <summary>
        /// Set as soon as a hide starts and again when the hide finishes; cleared only when the
        /// show animation completes. While it is set, ticks do not restart the hide.
        /// </summary>
        private bool IsControllerHideCompleted;

        /// <summary>
        /// Set by the list constructor; on the file path it is reassigned to the matching list
        /// entry only when opening fails.
        /// </summary>
        VideoPlayListModel _model;

        readonly VideoFileModel fileModel;

        private bool IsCaptureInProgress
        {
            get
            {
                lock (ScreenshotSyncLock)
                    return m_IsCaptureInProgress;
            }
            set
            {
                lock (ScreenshotSyncLock)
                    m_IsCaptureInProgress = value;
            }
        }

        /// <summary>
        /// Looked up on every access, so the Storyboard resource must exist on the page; the
        /// as-cast yields null for any other type.
        /// </summary>
        private Storyboard HideControllerAnimation
        {
            get { return this.FindResource("HideControlOpacity") as Storyboard; }
        }

        private Storyboard ShowControllerAnimation
        {
            get { return this.FindResource("ShowControlOpacity") as Storyboard; }
        }

        public VideoPlayPage(VideoPlayListModel model)
        {
            InitializeComponent();

            _model = model;
            // Both constructors hook SetUpControllerHiding before the page's own load handler, so
            // the idle-hide timer is set up before playback starts.
            this.Loaded += SetUpControllerHiding;
            this.Loaded += VideoPlayPage_Loaded;
        }

        public VideoPlayPage(VideoFileModel model)
        {
            InitializeComponent();

            fileModel = model;
            this.Loaded += SetUpControllerHiding;
            this.Loaded += VideoPlayPageForFileModel_Loaded;
        }

        /// <summary>
        /// Builds the history record from the file's full name and name, with both times set to
        /// now, and stores it before opening. The async lambda makes Dispatcher.Invoke return at
        /// its first await, not when playback starts.
        /// </summary>
        private void VideoPlayPageForFileModel_Loaded(object sender, RoutedEventArgs e)
        {
            var historyModel = new PlayHistoryModel()
            {
                FileSource = fileModel.FileFullName,
                VideoTitle = fileModel.FileName,
                AddTime = DateTime.Now,
                LastPlayTime = DateTime.Now
            };
            CustomXmlHelper.UpdatePlayHistoryModel(historyModel);
            this.Dispatcher.Invoke(new Action(async () =>
            {
                MediaElementHelper.MediaElement = MediaElement;
                // Open returning false shows a message, deletes the history record and then tries
                // to drop the matching list entry.
                if (!await MediaElement.Open(new Uri(historyModel.FileSource)))
                {
                    MessageBox.Show("文件已失效");
                    CustomXmlHelper.DeleteHistoryModel(historyModel);
                    // Matches on both title and full path; with no match _model stays null and
                    // neither collection changes.
                    _model = App.Locator.VideoPlay.VideoPlayHistoryModels.FirstOrDefault(p => p.Title == fileModel.FileName && p.FileSource == fileModel.FileFullName);
                    if (_model != null)
                    {
                        App.Locator.VideoPlay.VideoPlayHistoryModels.Remove(_model);
                        App.Locator.VideoPlay.VideoPlayListModels.Remove(_model);
                    }
                    return;
                }

                // Play is called only when the element reports Stop after opening; any other state
                // is left as it is.
                if (MediaElementHelper.MediaElement.MediaState == Unosquare.FFME.Common.MediaPlaybackState.Stop)
                    await MediaElementHelper.MediaElement.Play();
            }), System.Windows.Threading.DispatcherPriority.Loaded);
        }

        /// <summary>
        /// Same flow as the file-model handler, except that a failed open removes _model itself
        /// from both collections with no lookup.
        /// </summary>
        private void VideoPlayPage_Loaded(object sender, RoutedEventArgs e)
        {
            var historyModel = new PlayHistoryModel()
            {
                FileSource = _model.FileSource,
                VideoTitle = _model.Title,
                AddTime = DateTime.Now,
                LastPlayTime = DateTime.Now
            };
            CustomXmlHelper.UpdatePlayHistoryModel(historyModel);
            this.Dispatcher.Invoke(new Action(async () =>
            {
                MediaElementHelper.MediaElement = MediaElement;
                if (!await MediaElement.Open(new Uri(historyModel.FileSource)))
                {
                    MessageBox.Show("文件已失效");
                    CustomXmlHelper.DeleteHistoryModel(historyModel);
                    App.Locator.VideoPlay.VideoPlayHistoryModels.Remove(_model);
                    App.Locator.VideoPlay.VideoPlayListModels.Remove(_model);
                    return;
                }

                if (MediaElementHelper.MediaElement.MediaState == Unosquare.FFME.Common.MediaPlaybackState.Stop)
                    await MediaElementHelper.MediaElement.Play();
            }), System.Windows.Threading.DispatcherPriority.Loaded);
        }

        private void SetUpControllerHiding(object sender, RoutedEventArgs arg)
        {
            // A page loaded again, as on back navigation, keeps the timer and handlers set up on
            // its first load.
            if (MouseMoveTimer != null)
                return;

            // Starts the idle countdown at load, so the controls hide about 3 s after load if the
            // mouse never moves.
            LastMouseMoveTime = DateTime.UtcNow;

            Storyboard.SetTarget(HideControllerAnimation, dockPanel);
            Storyboard.SetTarget(ShowControllerAnimation, dockPanel);
            // A finished hide leaves the panel Hidden, not just transparent, and a finished show
            // restores it and clears the flag.
            HideControllerAnimation.Completed += (es, ee) => { dockPanel.Visibility = Visibility.Hidden; IsControllerHideCompleted = true; };
            ShowControllerAnimation.Completed += (es, ee) => { dockPanel.Visibility = Visibility.Visible; IsControllerHideCompleted = false; };

            // Create the mouse move timer
            MouseMoveTimer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Background)
            {
                Interval = TimeSpan.FromMilliseconds(150),
                IsEnabled = true
            };

            MouseMoveTimer.Tick += (s1, e1) =>
            {
                var span = DateTime.UtcNow.Subtract(LastMouseMoveTime);
                // Example: mouse last moved at 0 ms. A tick at 2950 ms shows the controls; a tick
                // at 3100 ms starts the hide. While the pointer is over dockPanel, the controls
                // stay shown whatever the idle time.
                if (span.TotalMilliseconds >= 3000 && !dockPanel.IsMouseOver)
                {
                    // Once the fade has begun, later ticks return early so it is not restarted
                    // every 150 ms and can complete.
                    if (IsControllerHideCompleted == true)
                        return;

                    Cursor = System.Windows.Input.Cursors.None;
                    HideControllerAnimation?.Begin();
                    IsControllerHideCompleted = true;
                }
                else
                {
                    // Every tick with recent movement takes this branch, so the panel is made
                    // Visible again at once, before the fade-in begins.
                    Cursor = System.Windows.Input.Cursors.Arrow;
                    dockPanel.Visibility = Visibility.Visible;
                    ShowControllerAnimation?.Begin();
                }
            };

            // Start the mouse position monitor
            MouseMoveTimer.Start();

            // Handle the mouse over event
            this.MouseMove += (s, e) =>
            {
                // Measured against the main window so successive positions share one coordinate
                // space.
                var p = e.GetPosition(Application.Current.MainWindow);

                // Make sure we account for double resolution displays here.
                if (Math.Abs(p.X - LastMousePosition.X) > double.Epsilon ||
                    Math.Abs(p.Y - LastMousePosition.Y) > double.Epsilon)
                {
                    LastMouseMoveTime = DateTime.UtcNow;
                }

                LastMousePosition = p;
            };

            // Setup stopping the hide timer at the exact time we leave the window
            this.MouseLeave += (s, e) => LastMouseMoveTime = DateTime.UtcNow.Subtract(TimeSpan.FromSeconds(10));
        }
    }
}
