using System;

namespace FactoryModel.DbModel
{
    /// <summary>
    /// A stored history entry, matched by FileSource and VideoTitle. Duration is the position
    /// playback resumes from.
    /// </summary>
    public class PlayHistoryModel
    {
        public string FileSource { get; set; }
        public string VideoTitle { get; set; }
        public DateTime AddTime { get; set; }
        public DateTime LastPlayTime { get; set; }
        public TimeSpan Duration { get; set; }
    }
}
