// Stand-in for Unosquare.FFME.MediaElement of the FFME media engine, which no registry here serves.
// It hands on to WPF's own MediaElement. Every member may be called from a worker thread and is
// marshalled to the element's dispatcher. It closes its media when it is unloaded.
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Unosquare.FFME.Common;
using WpfMediaElement = System.Windows.Controls.MediaElement;

namespace Unosquare.FFME
{
    public class MediaElement : ContentControl
    {
        public static readonly DependencyProperty PositionProperty = DependencyProperty.Register(nameof(Position), typeof(TimeSpan), typeof(MediaElement),
            new FrameworkPropertyMetadata(TimeSpan.Zero, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((MediaElement)d).OnPositionSet()));

        private static readonly DependencyPropertyKey PlaybackEndTimeKey = DependencyProperty.RegisterReadOnly(nameof(PlaybackEndTime), typeof(TimeSpan?), typeof(MediaElement), new PropertyMetadata(null));

        public static readonly DependencyProperty PlaybackEndTimeProperty = PlaybackEndTimeKey.DependencyProperty;

        public static readonly DependencyProperty VolumeProperty = DependencyProperty.Register(nameof(Volume), typeof(double), typeof(MediaElement),
            new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((MediaElement)d).player.Volume = (double)e.NewValue));

        public static readonly DependencyProperty IsMutedProperty = DependencyProperty.Register(nameof(IsMuted), typeof(bool), typeof(MediaElement),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((MediaElement)d).player.IsMuted = (bool)e.NewValue));

        /// <summary>
        /// One frame step here is a fixed 40 ms whatever the video's frame rate, whereas FFME steps
        /// by the media's own frame timing.
        /// </summary>
        private static readonly TimeSpan FrameStep = TimeSpan.FromMilliseconds(40);

        private readonly WpfMediaElement player = new WpfMediaElement() { LoadedBehavior = System.Windows.Controls.MediaState.Manual, UnloadedBehavior = System.Windows.Controls.MediaState.Manual };

        private readonly DispatcherTimer positionTimer;

        private MediaPlaybackState mediaState = MediaPlaybackState.Close;

        /// <summary>
        /// Set while the timer copies the player's position, so that copy does not seek.
        /// </summary>
        private bool isReadingPosition;

        public MediaElement()
        {
            Content = player;
            player.Volume = Volume;
            Unloaded += (s, e) => CloseMedia();
            positionTimer = new DispatcherTimer(TimeSpan.FromMilliseconds(200), DispatcherPriority.Background, (s, e) => ReadPosition(), Dispatcher);
            positionTimer.Stop();
            player.MediaEnded += (s, e) => Ui(() => { ReadPosition(); SetState(MediaPlaybackState.Stop); });
        }

        public event EventHandler<PositionChangedEventArgs> PositionChanged;

        public TimeSpan Position
        {
            get => Ui(() => (TimeSpan)GetValue(PositionProperty));
            set => Ui(() => SetValue(PositionProperty, value));
        }

        public TimeSpan? PlaybackEndTime => Ui(() => (TimeSpan?)GetValue(PlaybackEndTimeProperty));

        public TimeSpan? RemainingDuration => Ui(() => PlaybackEndTime - Position);

        public double Volume
        {
            get => (double)GetValue(VolumeProperty);
            set => SetValue(VolumeProperty, value);
        }

        public bool IsMuted
        {
            get => (bool)GetValue(IsMutedProperty);
            set => SetValue(IsMutedProperty, value);
        }

        public double SpeedRatio
        {
            get => Ui(() => player.SpeedRatio);
            set => Ui(() => player.SpeedRatio = value);
        }

        public MediaPlaybackState MediaState => Ui(() => mediaState);

        public bool IsOpen => Ui(() => mediaState != MediaPlaybackState.Close);

        public bool IsPlaying => Ui(() => mediaState == MediaPlaybackState.Play);

        /// <summary>
        /// Opens the media and starts playing it. False when it cannot be opened.
        /// </summary>
        public async Task<bool> Open(Uri uri)
        {
            var opened = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            RoutedEventHandler onOpened = (s, e) => opened.TrySetResult(true);
            EventHandler<ExceptionRoutedEventArgs> onFailed = (s, e) => opened.TrySetResult(false);
            await Dispatcher.InvokeAsync(() =>
            {
                player.MediaOpened += onOpened;
                player.MediaFailed += onFailed;
                player.Source = uri;
                player.Play();
            });
            bool isOpened = await opened.Task;
            return Ui(() =>
            {
                player.MediaOpened -= onOpened;
                player.MediaFailed -= onFailed;
                if (!isOpened)
                {
                    CloseMedia();
                    return false;
                }
                SetValue(PlaybackEndTimeKey, player.NaturalDuration.HasTimeSpan ? player.NaturalDuration.TimeSpan : (TimeSpan?)null);
                SetState(MediaPlaybackState.Play);
                return true;
            });
        }

        public Task<bool> Play() => Act(() => { player.Play(); SetState(MediaPlaybackState.Play); });

        public Task<bool> Pause() => Act(() => { player.Pause(); SetState(MediaPlaybackState.Pause); ReadPosition(); });

        public Task<bool> Stop() => Act(() => { player.Stop(); SetState(MediaPlaybackState.Stop); ReadPosition(); });

        public Task<bool> Close() => Act(CloseMedia);

        public Task<bool> Seek(TimeSpan position) => Act(() => Position = position);

        /// <summary>
        /// Pauses and moves one frame (40 ms) on.
        /// </summary>
        public Task<bool> StepForward() => Act(() => { player.Pause(); SetState(MediaPlaybackState.Pause); Position = player.Position + FrameStep; });

        public Task<bool> StepBackward() => Act(() =>
        {
            player.Pause();
            SetState(MediaPlaybackState.Pause);
            Position = player.Position > FrameStep ? player.Position - FrameStep : TimeSpan.Zero;
        });

        /// <summary>
        /// The frame on screen as a Bitmap built from BMP data, so Save writes a BMP file. Null when
        /// nothing is shown.
        /// </summary>
        public Task<System.Drawing.Bitmap> CaptureBitmapAsync() => Dispatcher.InvokeAsync(() =>
        {
            // This stub renders the player as laid out on screen, at its displayed size, rather
            // than the decoded frame at the video's own resolution as FFME does.
            int width = (int)player.ActualWidth;
            int height = (int)player.ActualHeight;
            if (mediaState == MediaPlaybackState.Close || width == 0 || height == 0)
            {
                return null;
            }
            // Drawn through a brush, so the player lands at the origin and not at its offset in the element.
            var visual = new DrawingVisual();
            using (DrawingContext context = visual.RenderOpen())
            {
                context.DrawRectangle(new VisualBrush(player), null, new Rect(0, 0, width, height));
            }
            var frame = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            frame.Render(visual);
            var encoder = new BmpBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(frame));
            var stream = new MemoryStream();
            encoder.Save(stream);
            stream.Position = 0;
            return new System.Drawing.Bitmap(stream);
        }).Task;

        private void CloseMedia()
        {
            player.Close();
            player.Source = null;
            SetState(MediaPlaybackState.Close);
            SetValue(PlaybackEndTimeKey, null);
        }

        private T Ui<T>(Func<T> read) => Dispatcher.Invoke(read);

        private void Ui(Action action) => Dispatcher.Invoke(action);

        private Task<bool> Act(Action action) => Dispatcher.InvokeAsync(() =>
        {
            if (mediaState == MediaPlaybackState.Close)
            {
                return false;
            }
            action();
            return true;
        }).Task;

        private void SetState(MediaPlaybackState state)
        {
            mediaState = state;
            if (state == MediaPlaybackState.Play)
            {
                positionTimer.Start();
            }
            else
            {
                positionTimer.Stop();
            }
        }

        /// <summary>
        /// Seeks to a position set from outside. A stream without a known end cannot seek.
        /// </summary>
        private void OnPositionSet()
        {
            if (!isReadingPosition && GetValue(PlaybackEndTimeProperty) != null)
            {
                player.Position = (TimeSpan)GetValue(PositionProperty);
            }
        }

        private void ReadPosition()
        {
            isReadingPosition = true;
            SetValue(PositionProperty, player.Position);
            isReadingPosition = false;
            PositionChanged?.Invoke(this, new PositionChangedEventArgs(player.Position));
        }
    }
}
