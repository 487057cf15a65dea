using System;

namespace FactoryModel.DbModel
{
    /// <summary>
    /// A stored play list entry, matched by FileSource and VideoTitle.
    /// </summary>
    public class PlayListModel
    {
        public string FileSource { get; set; }
        public string VideoTitle { get; set; }
        public DateTime AddTime { get; set; }
        public TimeSpan Duration { get; set; }
    }
}
