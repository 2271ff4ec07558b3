using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace PriviBex.WPF.BitmapCropper.Model
{
    public static class BitmapImageFromGdiHandle
    {
        /// <summary>
        /// A WPF bitmap copied from the host's GDI bitmap (HBITMAP). The handle stays the host's.
        /// </summary>
        public static BitmapSource CreateBitmapImageFromGdiHandle(long gdiHandle)
        {
            BitmapSource bitmap = Imaging.CreateBitmapSourceFromHBitmap(new IntPtr(gdiHandle), IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            bitmap.Freeze();
            return bitmap;
        }
    }
}
