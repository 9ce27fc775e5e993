/*
 * Settings menu jobs of the main window: controlled bass-boost (limiter status and the bass-boost
 * curve window) and the de-equalizer (status, or back to the flat filters of a new configuration).
 */
using System;
using System.Windows;
using Defines;
using TelteZo;

namespace DspAmp
{
    public partial class MainWindow : Window
    {
        private void BassBoostMenu_DisabledItem_Click(object sender, RoutedEventArgs e)
        {
            SetBassBoostStatus((byte)GENERICSTATUS.STATUS_DISABLED);
        }

        /// <summary>
        /// Enables the limiter-controlled bass-boost, then opens its curve for editing.
        /// </summary>
        private void BassBoostMenu_EnabledItem_Click(object sender, RoutedEventArgs e)
        {
            SetBassBoostStatus((byte)GENERICSTATUS.STATUS_ENABLED);
            WndBassBoost win = new WndBassBoost(device_config, langpack);
            win.Owner = this;
            win.ShowDialog();
        }

        private void SetBassBoostStatus(byte status)
        {
            device_config.LimiterBassboostStatus = status;
            Message.MsgLimiterBassboost(status);
            ShowDeviceMenus();
        }

        private void DeEqualizerMenu_DisabledItem_Click(object sender, RoutedEventArgs e)
        {
            SetFlattenerStatus((byte)GENERICSTATUS.STATUS_DISABLED);
        }

        private void DeEqualizerMenu_EnabledItem_Click(object sender, RoutedEventArgs e)
        {
            SetFlattenerStatus((byte)GENERICSTATUS.STATUS_ENABLED);
        }

        /// <summary>
        /// Drops the analysis: every front gets the flat filters and empty curves, and the status
        /// goes back to a new configuration's (0xff, never analysed); both are sent.
        /// </summary>
        private void DeEqualizerMenu_ResetItem_Click(object sender, RoutedEventArgs e)
        {
            for (byte f = 0; f < device_config.FrontDeeq.Length; f++)
            {
                DESettings de = device_config.FrontDeeq[f];
                de.ResetFilters();
                Array.Clear(de.Analysis, 0, de.Analysis.Length);
                Array.Clear(de.Synthesis, 0, de.Synthesis.Length);
                Message.MsgDeeq(f, de.Filters);
            }
            SetFlattenerStatus(0xff);
        }

        /// <summary>
        /// The flattener status travels with the other general settings (MSG_MISC_SETTINGS).
        /// </summary>
        private void SetFlattenerStatus(byte status)
        {
            device_config.FlattenerStatus = status;
            Message.MsgMiscSettings(device_config);
            ShowDeviceMenus();
        }
    }
}
