/*
 * Loads one channel's delay settings from a device configuration and shows them as distance and
 * milliseconds. Absolute and relative delays count steps of DELAY_INC_SMP samples, fine delay
 * counts single samples, and all values assume 48000 Hz.
 */
using TelteZo;

namespace FilterSettingsCtrl
{
    public partial class FilterSettings
    {
        public int DelayValue;
        public int FDSValue;

        public const float SOUND_SPEED = 340.0f; // m/s
        public const int DELAY_MIN_SMP = 0; // 0   samples
        public const int DELAY_MAX_SMP = 720; // 720 samples
        public const int DELAY_INC_SMP = 4; // 4   samples
        /// <summary>
        /// 180 steps of 4 samples reach DELAY_MAX_SMP, which is 720.
        /// </summary>
        public const int DELAY_MAX_STEPS = 180;

        public const int FDS_INC_SMP = 1; // 1 sample

        public const float IN2CM = 2.54f; // 2.54 cm

        public void LoadDLSettings(DeviceConfiguration dc)
        {
            DelayValue = dc.ChannelDl[dc.Preset, dc.Channel].AbsoluteDelay;
            FDSValue = dc.ChannelDl[dc.Preset, dc.Channel].FineDelaySettings;

            // DELAY
            float distance = (((float)(DelayValue * DELAY_INC_SMP) / 48000) * SOUND_SPEED * 100);
            float inch = distance / IN2CM;

            // Invariant culture keeps a dot decimal separator whatever the system locale.
            Dist_cm.Text = distance.ToString("f1", System.Globalization.CultureInfo.InvariantCulture);
            Dist_in.Text = inch.ToString("f1", System.Globalization.CultureInfo.InvariantCulture);
            // For example, 12 relative steps give 48 samples, shown as 1.00 ms.
            float rd = (float)(dc.ChannelDl[dc.Preset, dc.Channel].RelativeDelay * DELAY_INC_SMP) / 48000 * 1000;
            Delay_ms.Text = rd.ToString("f2", System.Globalization.CultureInfo.InvariantCulture);
            // Fine delay is not scaled by DELAY_INC_SMP, so 24 samples show as 0.50 ms.
            float fd = (float)dc.ChannelDl[dc.Preset, dc.Channel].FineDelaySettings / 48000 * 1000;
            FDS_ms.Text = fd.ToString("f2", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
