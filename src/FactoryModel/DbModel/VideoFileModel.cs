using System.Windows.Media;

namespace FactoryModel.DbModel
{
    /// <summary>
    /// A media file found in a folder, with its thumbnail.
    /// </summary>
    public class VideoFileModel
    {
        public string FileName { get; set; }
        public string FileFullName { get; set; }
        public ImageSource ImageSource { get; set; }
    }
}
