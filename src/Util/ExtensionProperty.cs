/*
 * Exposes one shared WPF image built from the system error icon, created once when the class is
 * first used and returned on every access.
 */
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Windows;
using System.Drawing;

namespace VideoPlay.Util
{
    public static class ExtensionProperty
    {
        private static readonly ImageSource errorImage = Imaging.CreateBitmapSourceFromHIcon(
           SystemIcons.Error.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

        public static ImageSource ErrorImage => errorImage;
    }
}
