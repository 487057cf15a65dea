// Stand-in for Unosquare.FFME.Common of the FFME media engine, which no registry here serves.
using System;

namespace Unosquare.FFME.Common
{
    public enum MediaPlaybackState
    {
        Close,
        Play,
        Pause,
        Stop
    }

    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(TimeSpan position)
        {
            Position = position;
        }

        public TimeSpan Position { get; }
    }
}
