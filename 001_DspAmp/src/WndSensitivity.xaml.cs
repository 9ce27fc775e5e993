/*
 * Input sensitivity window: hosts the Sensitivity control over the configuration's inputs. Each
 * SensitivityEvent stores the new step in Sensitivity[Index-1] and, with a device attached,
 * sends the six steps (MSG_SENSITIVITY). While open, a thread-pool timer polls the device's input levels
 * every REFRESH_TIME ms and lights the clip lamp of each input at full scale.
 */
using System;
using System.Threading;
using System.Windows;
using Language;
using SensitivityCtrl;
using TelteZo;
using USBCommLib;

namespace DspAmp
{
    public partial class WndSensitivity : Window
    {
        public const int REFRESH_TIME = 500;
        private const float CLIP_RMS = 1.0f;    // full scale

        private USBDevice usbdev;
        private DeviceConfiguration device_config;
        private LanguagePack langpack;
        private bool link_enabled;
        private Timer timer;

        public WndSensitivity(USBDevice dev, DeviceConfiguration dc, LanguagePack lp, bool link)
        {
            InitializeComponent();
            usbdev = dev;
            device_config = dc;
            langpack = lp;
            link_enabled = link;
            Title = langpack.GetItem("01", "0305").Label;
            LanguageManager.SetElementStyle(btnClose, langpack.GetItem("99", "9901"));
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SensitivityItem.SetDeviceConfig(device_config, link_enabled);
            SensitivityItem.SensitivityEvent += SensitivityItem_SensitivityEvent;
            timer = new Timer(PollClips, null, REFRESH_TIME, REFRESH_TIME);
        }

        private void SensitivityItem_SensitivityEvent(object sender, SliderEventArgs e)
        {
            device_config.Sensitivity[e.Index - 1] = (byte)e.NewValue;
            if (usbdev.IsDeviceAttached)
                Message.MsgSensitivity(device_config.Sensitivity);
        }

        private void PollClips(object state)
        {
            if (!usbdev.IsDeviceAttached)
                return;
            float[] rms;
            Message.GetInputClip(out rms);
            byte[] clips = new byte[rms.Length];
            for (int i = 0; i < rms.Length; i++)
                clips[i] = (byte)(rms[i] >= CLIP_RMS ? 1 : 0);
            Dispatcher.BeginInvoke(new Action(() => SensitivityItem.SetClips(clips)));
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            timer.Dispose();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
