/*
 * Fetches the Windows shell's image of a file as a frozen WPF BitmapSource. The path becomes a
 * shell item exposing IShellItemImageFactory, and GetImage hands back a GDI bitmap handle at the
 * asked size. That handle is copied into a BitmapSource and then deleted, and any failure along
 * the way yields null.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace FactoryService.Util
{
    /// <summary>
    /// Flags handed to IShellItemImageFactory.GetImage.
    /// </summary>
    public enum ThumbnailOptions
    {
        None = 0
    }

    /// <summary>
    /// The shell's thumbnail of a file, through IShellItemImageFactory.
    /// </summary>
    public static class WindowsThumbnailProvider
    {
        [ComImport, Guid("bcc18b79-ba16-442f-80c4-8a59c30c463b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IShellItemImageFactory
        {
            /// <summary>
            /// Keeps the HRESULT as the return value, so a failure is a nonzero int the caller
            /// checks instead of a thrown exception.
            /// </summary>
            [PreserveSig]
            int GetImage(NativeSize size, ThumbnailOptions flags, out IntPtr bitmap);
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct NativeSize
        {
            public int Width;
            public int Height;
        }

        /// <summary>
        /// With PreserveSig false a failing HRESULT throws, for example for a missing file, and the
        /// catch below turns that into null.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode, PreserveSig = false)]
        private static extern void SHCreateItemFromParsingName(string path, IntPtr bindContext, [MarshalAs(UnmanagedType.LPStruct)] Guid interfaceId, [MarshalAs(UnmanagedType.Interface)] out IShellItemImageFactory factory);

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr handle);

        /// <summary>
        /// Null when the shell has no image for the file.
        /// </summary>
        public static BitmapSource BitmapToBitmapImage(string path, int width, int height, ThumbnailOptions options = ThumbnailOptions.None)
        {
            IntPtr bitmap = IntPtr.Zero;
            try
            {
                SHCreateItemFromParsingName(path, IntPtr.Zero, typeof(IShellItemImageFactory).GUID, out IShellItemImageFactory factory);
                if (factory.GetImage(new NativeSize() { Width = width, Height = height }, options, out bitmap) != 0)
                {
                    return null;
                }
                BitmapSource source = Imaging.CreateBitmapSourceFromHBitmap(bitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                // Frozen so threads other than the creating one can read it.
                source.Freeze();
                return source;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                // The bitmap handle is freed on every path once GetImage produced one, including
                // when the copy threw.
                if (bitmap != IntPtr.Zero)
                {
                    DeleteObject(bitmap);
                }
            }
        }
    }
}
