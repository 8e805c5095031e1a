using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace SylaTra
{
    /// <summary>
    /// Screen snapshot and image helpers for the capture-rectangle window.
    /// </summary>
    public static class BitmapHelper
    {
        [DllImport("gdi32.dll")]
        static extern bool DeleteObject(IntPtr hObject);

        /// <summary>The primary screen as a bitmap, in device pixels.</summary>
        public static Bitmap GetScreenSnapshot()
        {
            Rectangle bounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.CopyFromScreen(bounds.Left, bounds.Top, 0, 0, bounds.Size);
            return bitmap;
        }

        public static BitmapSource ToBitmapSource(Bitmap bitmap)
        {
            IntPtr hBitmap = bitmap.GetHbitmap();
            try
            {
                return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap);
            }
        }

        /// <summary>
        /// Crops a screen snapshot to rect, given in WPF units of the primary screen; the rect is
        /// scaled to the snapshot's device pixels.
        /// </summary>
        public static BitmapSource SplitImage(BitmapSource source, Int32Rect rect)
        {
            double sx = source.PixelWidth / SystemParameters.PrimaryScreenWidth;
            double sy = source.PixelHeight / SystemParameters.PrimaryScreenHeight;
            Int32Rect pixels = new Int32Rect((int)(rect.X * sx), (int)(rect.Y * sy),
                (int)(rect.Width * sx), (int)(rect.Height * sy));
            return new CroppedBitmap(source, pixels);
        }
    }
}
