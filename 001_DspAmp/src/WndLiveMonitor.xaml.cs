/*
 * Shows live readings from the device in two tabs while the window is open. A thread-pool timer
 * started on load fires every REFRESH_TIME milliseconds. Each tick marshals onto the UI thread and
 * refreshes only the selected tab: input levels for tab 0, converter readings for tab 1. The timer
 * is stopped and disposed when the window closes: by the Close button, when the device reports
 * status 0 (DialogResult false), or from outside.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using USBCommLib;
using TelteZo;

namespace DspAmp
{
    /// <summary>
    /// Interaction logic for WndLiveMonitor.xaml
    /// </summary>
    public partial class WndLiveMonitor : Window
    {
        /// <summary>
        /// Used for both the first delay and the period, so the first reading appears half a second
        /// after load and then every half second.
        /// </summary>
        public const int REFRESH_TIME = 500;

        private USBDevice usbdev;
        private DeviceConfiguration devcon;

        private Timer timer;
        private TimerCallback tcb;

        public WndLiveMonitor(USBDevice dev, DeviceConfiguration dc)
        {
            usbdev = dev;
            devcon = dc;
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            usbdev.OnDeviceStatusChanged += new DeviceStatusEventHandler(usbdev_OnDeviceStatusChanged);
            
            tcb = new TimerCallback(TickTack);
            // System.Threading.Timer calls TickTack on a thread-pool thread with this window as
            // its state. That is why TickTack must go through the Dispatcher before touching any
            // control.
            timer = new Timer(tcb, this, REFRESH_TIME, REFRESH_TIME);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // A new delegate for the same method on the same instance compares equal, so this
            // removes the handler added in Window_Loaded.
            usbdev.OnDeviceStatusChanged -= new DeviceStatusEventHandler(usbdev_OnDeviceStatusChanged);
            // Closed any way (title bar, CloseAllWindows): no more polling.
            timer.Dispose();
            if(TabLiveMonitor.SelectedIndex == 2)
                Message.MsgSource(0);
        }

        public void TickTack (object stateInfo)
        {
            WndLiveMonitor wnd = (WndLiveMonitor)stateInfo; 
            try
            {
                // The nested Invoke calls in InputRms and ADConverters then run inline, because
                // Dispatcher.Invoke called on the dispatcher's own thread executes the delegate
                // directly.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    switch (wnd.TabLiveMonitor.SelectedIndex)
	                {
                        case 0:
                            InputRms();
                            break;
                        case 1:
                            ADConverters();
                            break;
                    }
                }), null);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        public void ADConverters()
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    UInt16 ntc; UInt16 cur; UInt16 vbf; UInt16 mut;
                    float cur1; float attenuation;
                    // One call fills all six outputs. The four 16-bit values are shown as integers
                    // and the two floats with default formatting.
                    Message.MsgAdConverters(out ntc, out cur, out vbf, out mut, out cur1, out attenuation);
                    ADntc.Text = ntc.ToString();
                    ADcur.Text = cur.ToString();
                    ADvbf.Text = vbf.ToString();
                    ADmut.Text = mut.ToString();
                    ADcur1.Text = cur1.ToString();
                    Attenuation.Text = attenuation.ToString();
                }), null);
            }
            catch (Exception e)
            {
                // No polling while the box is open, so the ticks that fall meanwhile open no box
                // each; it goes on once the box is closed, if the window still is open.
                timer.Change(Timeout.Infinite, Timeout.Infinite);
                MessageBox.Show(e.Message);
                if (IsVisible)
                    timer.Change(REFRESH_TIME, REFRESH_TIME);
            }
        }

        public void InputRms()
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    float[] rms;
                    // Each of the six values is shown with two decimals in the current culture;
                    // for example, 0.5 becomes 0.50.
                    Message.GetInputClip(out rms);
                    RMS1.Text = rms[0].ToString("F2");
                    RMS2.Text = rms[1].ToString("F2");
                    RMS3.Text = rms[2].ToString("F2");
                    RMS4.Text = rms[3].ToString("F2");
                    RMS5.Text = rms[4].ToString("F2");
                    RMS6.Text = rms[5].ToString("F2");
                }), null);
            }
            catch (Exception e)
            {
                // No polling while the box is open, so the ticks that fall meanwhile open no box
                // each; it goes on once the box is closed, if the window still is open.
                timer.Change(Timeout.Infinite, Timeout.Infinite);
                MessageBox.Show(e.Message);
                if (IsVisible)
                    timer.Change(REFRESH_TIME, REFRESH_TIME);
            }
        }

        void usbdev_OnDeviceStatusChanged(object sender, DeviceStatusEventArgs value)
        {
            if (value.StatusCode == (int)Defines.DEVICE_CONNECTION_STATUS.NOT_CONNECTED)
            {
                // Stopping the timer before disposing it keeps further ticks from being scheduled
                // while the window closes.
                timer.Change(Timeout.Infinite, Timeout.Infinite);
                timer.Dispose();
                this.DialogResult = false;
                this.Close();
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // The same shutdown as the status handler, but with DialogResult true to mark a close
            // requested by the user.
            timer.Change(Timeout.Infinite, Timeout.Infinite);
            timer.Dispose();
            this.DialogResult = true;
            this.Close();
        }
    }
}
