using System.Windows;
using System.Windows.Controls;

namespace SylaTra.NorteVex
{
    /// <summary>
    /// The recorder's main window. It measures the screen scale, device pixels per WPF unit,
    /// which the other windows use to turn their sizes into pixels. Its two buttons open the record
    /// settings, and the capture rectangle followed by the record area and the wait window.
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

            Button setBtn = new Button { Content = "设置", Width = 75, Margin = new Thickness(5) };
            setBtn.Click += delegate { new RecordSetterWindow().ShowDialog(); };
            Button recordBtn = new Button { Content = "录制", Width = 75, Margin = new Thickness(5) };
            recordBtn.Click += RecordBtn_Click;
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(10) };
            panel.Children.Add(setBtn);
            panel.Children.Add(recordBtn);
            Content = panel;
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        private void RecordBtn_Click(object sender, RoutedEventArgs e)
        {
            CaptureRectWindow capture = new CaptureRectWindow();
            if (capture.ShowDialog() != true)
                return;
            // The area is in WPF units of the maximized capture window, the units of Left and Top,
            // so it goes in as it is; its screen pixels are these times fScreenScaleX/Y, which the
            // record area's cursor sums apply to Left and Top.
            RecordAreaWindow area = new RecordAreaWindow();
            area.Left = capture.AreaX;
            area.Top = capture.AreaY;
            area.Width = capture.AreaWindth;
            area.Height = capture.AreaHeight;
            area.Closed += delegate { new WaitWindow().Show(); };
            area.Show();
        }
    }
}
