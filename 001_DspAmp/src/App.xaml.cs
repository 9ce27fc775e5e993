/*
 * At startup, looks for other running processes with this process's name and, if it finds any,
 * shows a message and shuts the application down; otherwise it opens the main window.
 */
using System.Windows;
using System.Diagnostics;

namespace DspAmp
{
    /// <summary>
    /// Interaktionslogik für "App.xaml"
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Process current_process = Process.GetCurrentProcess();
            // The count includes this process itself, so more than one means another copy is
            // running.
            if (Process.GetProcessesByName(current_process.ProcessName).Length > 1)
            {
                MessageBox.Show("Application running");
                App.Current.Shutdown();
            }
            // Opened here rather than by a StartupUri, which would still open it after Shutdown.
            else
                new MainWindow().Show();
        }
    }
}
