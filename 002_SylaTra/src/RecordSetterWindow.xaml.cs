/*
 * Lets the user edit the recording settings in a dialog. The constructor copies the save folder,
 * file extension, audio and cursor flags, and quality from the shared AppConfig into the controls.
 * Pressing OK validates the path, writes every choice back with SetOption, and then calls Save
 * once. Through DialogResult, the caller learns whether the settings were saved (OK) or left alone
 * (Cancel). Other buttons pick the folder with a WinForms browser or open it in the shell.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace SylaTra
{
    /// <summary>
    /// Interaction logic for RecordSetterWindow.xaml
    /// </summary>
    public partial class RecordSetterWindow : Window
    {
        public RecordSetterWindow()
        {
            InitializeComponent();

            AppConfig config = AppConfig.GetInstanse();
            VideoPathTb.Text = config.GetOption(OptionEnum.VideoPath);
            // A stored extension outside these four leaves every format button unchecked, and
            // pressing OK will then store "flv".
            switch(config.GetOption(OptionEnum.VideoExt))
            {
                case "mp4":rdbtn_mp4.IsChecked = true; break;
                case "avi":rdbtn_avi.IsChecked = true; break;
                case "wmv":rdbtn_wmv.IsChecked = true; break;
                case "flv":rdbtn_flv.IsChecked = true; break;
            }
            if(config.GetOption(OptionEnum.HasAudio).Equals("true"))
            {
                AudioEnableCb.IsChecked = true;
            }
            else
            {
                AudioDisenableCb.IsChecked = true;
            }
            if (config.GetOption(OptionEnum.HasCursor).Equals("true"))
            {
                CursorEnableCb.IsChecked = true;
            }
            else
            {
                CursorDisenableCb.IsChecked = true;
            }

            // Any quality other than "high" or "middle" is shown as low, so pressing OK turns an
            // unknown value into "low".
            if (config.GetOption(OptionEnum.Quality).Equals("high"))
            {
                rdbtn_high.IsChecked = true;
            }
            else if (config.GetOption(OptionEnum.Quality).Equals("middle"))
            {
                rdbtn_middle.IsChecked = true;
            }
            else
            {
                rdbtn_low.IsChecked = true;
            }
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            string path = VideoPathTb.Text.Trim();
            // Only an empty or blank path is rejected here; whether the folder exists is not
            // checked before it is stored.
            if (string.IsNullOrWhiteSpace(path))
            {
                // The name is fully qualified because System.Windows.Forms is also imported and
                // has its own MessageBox.
                System.Windows.MessageBox.Show("无效的保存路径。");
                return;
            }
           
            AppConfig config = AppConfig.GetInstanse();
            // SetOption only changes the in-memory values; they are written out by the single Save
            // call after all options are set.
            config.SetOption(OptionEnum.VideoPath, path);
            config.SetOption(OptionEnum.HasAudio, AudioEnableCb.IsChecked==true?"true":"false");
            config.SetOption(OptionEnum.HasCursor, CursorEnableCb.IsChecked == true ? "true" : "false");
            string ext;
            if (rdbtn_mp4.IsChecked == true) ext="mp4";
            else if (rdbtn_avi.IsChecked == true) ext = "avi";
            else if (rdbtn_wmv.IsChecked == true) ext = "wmv";
            else  ext = "flv";
            config.SetOption(OptionEnum.VideoExt, ext);

            if (rdbtn_high.IsChecked == true)
                config.SetOption(OptionEnum.Quality, "high");
            else if (rdbtn_middle.IsChecked == true)
                config.SetOption(OptionEnum.Quality, "middle");
            else
                config.SetOption(OptionEnum.Quality, "low");

            config.Save();

            // Setting DialogResult to true lets the code that showed this dialog know the new
            // settings were saved.
            this.DialogResult = true;
            this.Close();
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void BtnChoice_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog folder = new FolderBrowserDialog();
            // The browser starts at the current text, and cancelling it keeps that text unchanged.
            folder.SelectedPath = VideoPathTb.Text;
            if (folder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                VideoPathTb.Text= folder.SelectedPath;
            } 
        }

        private void BtnOpen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string path = VideoPathTb.Text.Trim();
                // A path that is not an existing folder does nothing, and any error from starting
                // the shell is ignored.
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
