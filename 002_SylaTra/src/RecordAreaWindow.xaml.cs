/*
 * Draws an arrow image that follows the system cursor over the record-area window, but only when
 * the HasCursor setting is "true". The constructor reads that setting once from the shared
 * AppConfig instance, and it starts a DispatcherTimer only in that case. Each tick polls the
 * cursor with the Win32 GetCursorPos call. It then moves the image by setting its top-left margin
 * relative to the window's position. The scale factors used in that step come from static fields
 * on NorteVex.MainWindow.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Windows.Threading;

namespace SylaTra 
{
    public partial class RecordAreaWindow : Window
    {
        public string strMouseColor = "white";
        private DispatcherTimer timer;//定时器
        private POINT mousePoint = new POINT(0, 0);//鼠标光标位置
        private AppConfig config = AppConfig.GetInstanse();
        private bool hasMouse = false;
        public RecordAreaWindow()
        {
            InitializeComponent();
            timer = new System.Windows.Threading.DispatcherTimer();
            // The 1 ms interval asks for ticks as often as the dispatcher allows, so the image
            // keeps close to the cursor.
            timer.Interval = TimeSpan.FromSeconds(0.001);
            timer.Tick += new EventHandler(timer1_Tick);//激发定时器的事件
            // The match is exact and case-sensitive: any other value, such as "True", hides the
            // image and leaves the timer stopped.
            if (config.GetOption(OptionEnum.HasCursor) == "true")
            {
                hasMouse = true; 
                image.Visibility = Visibility.Visible;
                timer.Start();//启动计时器
            }
            else
            {
                hasMouse = false;
                image.Visibility =Visibility.Hidden;
                timer.Stop();
            }
            image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Res/cursor_arrow.png", UriKind.Relative));
            strMouseColor = "white";

        }
        //需导入命名空间：System.Runtime.InteropServices
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetCursorPos(out POINT pt);


        private void timer1_Tick(object sender, EventArgs e)
        {
            // If the call fails, the margin is left unchanged, so the image stays where it was
            // last drawn.
            if (GetCursorPos(out mousePoint))
            {
                // GetCursorPos gives physical pixels while Left and Top are in WPF units, so both
                // are scaled by the screen scale before subtraction and the result divided back;
                // at scale 1.25, cursor X 500 and Left 200 the margin is (500 - 250) / 1.25 = 200.
                image.Margin = new Thickness((mousePoint.X-this.Left*NorteVex.MainWindow.fScreenScaleX)/NorteVex.MainWindow.fScreenScaleX, (mousePoint.Y - this.Top * NorteVex.MainWindow.fScreenScaleY) / NorteVex.MainWindow.fScreenScaleY, 0, 0);
            }

        }
        //定义坐标结构
        public struct POINT
        {
            public int X;
            public int Y;
            public POINT(int x, int y)
            {
                X = x;
                Y = y;
            }
        }

       
    }
}
