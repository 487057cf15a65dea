/*
 * Exposes the system error icon as a WPF ImageSource. It is converted once, when the class is
 * first used, and the same instance is returned on every read.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace VideoPlay.Util
{
    public static class ExtensionProperty
    {
        private static readonly ImageSource errorImage = Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Error.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

        public static ImageSource ErrorImage => errorImage;

    }
}
