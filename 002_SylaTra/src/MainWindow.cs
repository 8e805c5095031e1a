using System.Windows;

namespace SylaTra.NorteVex
{
    /// <summary>
    /// The recorder's main window. It measures the screen scale, device pixels per WPF unit,
    /// which the other windows use to turn their sizes into pixels.
    /// </summary>
    public class MainWindow : Window
    {
        public static float fScreenScaleX = 1f;
        public static float fScreenScaleY = 1f;

        public MainWindow()
        {
            System.Drawing.Rectangle screen = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            fScreenScaleX = (float)(screen.Width / SystemParameters.PrimaryScreenWidth);
            fScreenScaleY = (float)(screen.Height / SystemParameters.PrimaryScreenHeight);
        }
    }
}
