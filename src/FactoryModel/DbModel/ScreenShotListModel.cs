using System.Windows.Media;

namespace FactoryModel.DbModel
{
    /// <summary>
    /// A screenshot file: the loaded image, the file's path and its name.
    /// </summary>
    public class ScreenShotListModel
    {
        public ImageSource Image { get; set; }
        public string ImageSource { get; set; }
        public string Key { get; set; }
    }
}
