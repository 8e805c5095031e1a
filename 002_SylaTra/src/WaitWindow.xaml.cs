/*
 * Shows a waiting window. Creating it restores and activates the application's main window.
 * However the window is closed, the closing handler opens the folder stored in the VideoPath
 * setting in the shell, but only if that folder exists.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SylaTra
{
    /// <summary>
    /// WaitWindow.xaml 的交互逻辑
    /// </summary>
    public partial class WaitWindow : Window
    {
        public WaitWindow()
        {
            InitializeComponent();
            Application.Current.MainWindow.WindowState = System.Windows.WindowState.Normal;
            Application.Current.MainWindow.Activate();
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            AppConfig config = AppConfig.GetInstanse();
            try
            {
                string path = config.GetOption(OptionEnum.VideoPath);
                // When the folder is missing, the handler returns early; errors from the shell are
                // ignored, and closing is never cancelled.
                if (!System.IO.Directory.Exists(path))
                    return;
                System.Diagnostics.ProcessStartInfo info = new
                System.Diagnostics.ProcessStartInfo(path);
                info.UseShellExecute = true;
                System.Diagnostics.Process proc = System.Diagnostics.Process.Start(info);
            }
            catch (Exception)
            {
             
            }
        }
    }
}
