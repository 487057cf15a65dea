using System;
using System.Globalization;
using System.Windows.Data;

namespace VideoPlay.Util
{
    /// <summary>
    /// Shows the player's position and end time on the seek bar in seconds, and turns the bar's
    /// value back into a position.
    /// </summary>
    public class TimeSpanToSecondsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is TimeSpan time ? time.TotalSeconds : 0d;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return TimeSpan.FromSeconds((double)value);
        }
    }
}
