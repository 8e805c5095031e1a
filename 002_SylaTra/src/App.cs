using System;
using System.Windows;

namespace SylaTra
{
    /// <summary>
    /// Starts the program and shows its main window (Application.Current.MainWindow).
    /// </summary>
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            new App().Run(new NorteVex.MainWindow());
        }
    }
}
