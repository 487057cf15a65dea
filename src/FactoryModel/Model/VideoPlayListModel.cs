using GalaSoft.MvvmLight;
using System;
using System.Windows.Media;

namespace FactoryModel.Model
{
    /// <summary>
    /// An entry shown in the play list and the history. Every property raises PropertyChanged,
    /// so the lists follow IsSelect, Duration and LastPlayTime as they change.
    /// </summary>
    public class VideoPlayListModel : ObservableObject
    {
        private int id;
        private string title;
        private string fileSource;
        private DateTime createTime;
        private DateTime lastPlayTime;
        private TimeSpan duration;
        private ImageSource imageSource;
        private string codeTitle;
        private bool isSelect;

        public int Id { get => id; set => Set(ref id, value); }
        public string Title { get => title; set => Set(ref title, value); }
        public string FileSource { get => fileSource; set => Set(ref fileSource, value); }
        public DateTime CreateTime { get => createTime; set => Set(ref createTime, value); }
        public DateTime LastPlayTime { get => lastPlayTime; set => Set(ref lastPlayTime, value); }
        public TimeSpan Duration { get => duration; set => Set(ref duration, value); }
        public ImageSource ImageSource { get => imageSource; set => Set(ref imageSource, value); }
        public string CodeTitle { get => codeTitle; set => Set(ref codeTitle, value); }
        public bool IsSelect { get => isSelect; set => Set(ref isSelect, value); }
    }
}
