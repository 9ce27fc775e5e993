/*
 * Modal window of a synchronize job: JOB_WRITE_DEVICE writes the configuration it is given,
 * JOB_READ_DEVICE reads a new one (GetDeviceConfiguration). The job runs on its own thread
 * (DeviceSync) and counts its steps in progress; a ProgressStatusChecker on a thread-pool timer
 * shows them and closes the window when done_event is set (DialogResult = the job's result), or
 * with false after TIMEOUT_CHECKS checks.
 */
using System;
using System.Threading;
using System.Windows;
using Language;
using TelteZo;
using USBCommLib;

namespace DspAmp
{
    public enum JOBTYPE
    {
        JOB_WRITE_DEVICE,
        JOB_READ_DEVICE
    }

    public partial class WndProgress : Window
    {
        private const int CHECK_TIME = 100;
        private const int TIMEOUT_CHECKS = 1200;

        // Read by ProgressStatusChecker on a thread-pool thread: plain fields.
        public volatile int progress;
        public int minimum;
        public int maximum;
        public ManualResetEvent done_event = new ManualResetEvent(false);

        private JOBTYPE job;
        private USBDevice usbdev;
        private DeviceConfiguration device_config;
        private LanguagePack langpack;
        private bool job_ok;
        private bool closing;
        private Timer timer;

        public WndProgress(JOBTYPE jt, USBDevice dev, DeviceConfiguration dc, LanguagePack lp)
        {
            InitializeComponent();
            job = jt;
            usbdev = dev;
            device_config = dc;
            langpack = lp;
            minimum = 0;
            maximum = DeviceSync.STEPS;
            LanguageManager.SetElementStyle(TxtJob, langpack.GetItem("08", job == JOBTYPE.JOB_WRITE_DEVICE ? "1008" : "1009"));
        }

        public DeviceConfiguration GetDeviceConfiguration()
        {
            return device_config;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            new Thread(RunJob) { IsBackground = true }.Start();
            timer = new Timer(new ProgressStatusChecker(TIMEOUT_CHECKS, langpack).CheckStatus, this, CHECK_TIME, CHECK_TIME);
        }

        private void RunJob()
        {
            if (job == JOBTYPE.JOB_WRITE_DEVICE)
                job_ok = DeviceSync.Write(device_config, step => progress = step);
            else
            {
                device_config = DeviceSync.Read(usbdev, step => progress = step);
                job_ok = device_config != null;
            }
            done_event.Set();
        }

        /// <summary>
        /// Closed any way (also by its title bar): the checker stops and closes nothing more.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            closing = true;
            timer.Dispose();
        }

        public void SetProgress(int percent)
        {
            Dispatcher.BeginInvoke(new Action(() => ProgressJob.Value = percent));
        }

        /// <summary>
        /// Closes once: with the job's result, or false when the checker gave up.
        /// </summary>
        public void CloseWindow(bool ok)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (closing)
                    return;
                closing = true;
                timer.Dispose();
                DialogResult = ok && job_ok;
            }));
        }
    }
}
