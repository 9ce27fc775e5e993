/*
 * Hosts six channel sliders (Index 1 to 6), their clip lamps and labels, and a link checkbox, and
 * forwards every slider change through SensitivityEvent. SetDeviceConfig must run first, because
 * both the slider and link handlers read devconf. It disables all six channels, then enables the
 * ones whose InChannels type is not OFF and loads their steps from dc.Sensitivity. With the link
 * on, a move on one slider shifts every other active slider by the same step delta. Each follower
 * is reported before the original event. Turning the link on narrows each active slider's window
 * so that no channel in the group can be pushed past 0 or 20.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using TelteZo;
using SensitivityCtrl;

namespace SensitivityCtrl
{
    /// <summary>
    /// Interaction logic for Sensitivity.xaml
    /// </summary>
    public partial class Sensitivity : UserControl
    {
        /// <summary>
        /// Null until SetDeviceConfig runs; the slider and link handlers dereference it without a
        /// check.
        /// </summary>
        DeviceConfiguration devconf;

        public delegate void SensitivityEventHandler(object sender, SliderEventArgs e);
        public event SensitivityEventHandler SensitivityEvent;

        public Sensitivity()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Changes only enablement and opacity; slider values and clip states stay as they were.
        /// </summary>
        public void LayoutReset()
        {
            SensitivitySlider[] slider = new SensitivitySlider[] { L1, L2, L3, L4, L5, L6 };
            RoundCheckBoxCtrl.RoundCheckBox[] chk_clip = new RoundCheckBoxCtrl.RoundCheckBox[] { clip1, clip2, clip3, clip4, clip5, clip6 };
            TextBlock[] chan_list = new TextBlock[] { Ch1, Ch2, Ch3, Ch4, Ch5, Ch6 };
            for (int i = 0; i < IOSettings.NIMAX; i++)
            {
                slider[i].IsEnabled = false;
                chk_clip[i].Opacity = 0.25;
                chan_list[i].Opacity = 0.25;
            }
        }

        /// <summary>
        /// Both InChannels and dc.Sensitivity are read at positions 0 to 5. Values are loaded with
        /// raise_event true, so each changed channel goes through SensitivitySliderHandler and
        /// SensitivityEvent. The link box is cleared before loading, so no value moves the other
        /// sliders and each slider has its full range, and set after it, so a link that is on
        /// computes its windows from the loaded steps. WPF raises its Checked or Unchecked handler
        /// only when that value actually changes.
        /// </summary>
        public void SetDeviceConfig(DeviceConfiguration dc, bool link_enabled)
        {
            LayoutReset();

            devconf = dc;
            SensitivitiesLink.IsChecked = false;
            for (int i = 0; i < IOSettings.NIMAX; i++)
                if (devconf.DeviceIO.InChannels[i].ChannelType != TelteZo.ChannelType.OFF)
                {
                    SetChannelLayout(devconf.DeviceIO.InChannels[i]);
                    SetChannelData(devconf.DeviceIO.InChannels[i], dc.Sensitivity[i]);
                }
            SensitivitiesLink.IsChecked = link_enabled;
        }

        /// <summary>
        /// ChannelIndex is used directly as the 0-based position among the six controls, so it must
        /// be 0 to 5.
        /// </summary>
        public void SetChannelLayout(InChannelConfig cc)
        {
            SensitivitySlider[] slider = new SensitivitySlider[] { L1, L2, L3, L4, L5, L6 };
            RoundCheckBoxCtrl.RoundCheckBox[] chk_clip = new RoundCheckBoxCtrl.RoundCheckBox[] { clip1, clip2, clip3, clip4, clip5, clip6 };
            TextBlock[] chan_list = new TextBlock[] { Ch1, Ch2, Ch3, Ch4, Ch5, Ch6 };

            if (cc.ChannelType == TelteZo.ChannelType.OFF)
            {
                slider[cc.ChannelIndex].IsEnabled = false;
                chk_clip[cc.ChannelIndex].Opacity = 0.25;
                chan_list[cc.ChannelIndex].Opacity = 0.25;
            }
            else
            {
                slider[cc.ChannelIndex].IsEnabled = true;
                chk_clip[cc.ChannelIndex].Opacity = 1.0;
                chan_list[cc.ChannelIndex].Opacity = 1.0;
            }
        }

        /// <summary>
        /// Raises SensitivityEvent when the value changes. A value outside the slider's current
        /// window is dropped, and the false return is ignored here.
        /// </summary>
        public void SetChannelData(InChannelConfig cc, int value)
        {
            SensitivitySlider[] slider = new SensitivitySlider[] { L1, L2, L3, L4, L5, L6 };
            if (cc.ChannelType != TelteZo.ChannelType.OFF)
                slider[cc.ChannelIndex].SetSensitivityValue(value, true);
        }

        /// <summary>
        /// Only an array of exactly six bytes is applied; any other length is ignored. Any nonzero
        /// byte lights its lamp.
        /// </summary>
        public void SetClips(byte[] clips)
        {
            RoundCheckBoxCtrl.RoundCheckBox[] chk_clip = new RoundCheckBoxCtrl.RoundCheckBox[] { clip1, clip2, clip3, clip4, clip5, clip6 };
            if (clips.Length == IOSettings.NIMAX)
            {
                for (int i = 0; i < clips.Length; i++)
                    chk_clip[i].IsChecked = Convert.ToBoolean(clips[i]);
            }
        }

        /// <summary>
        /// Linked moves happen only when SensitivityEvent has a subscriber. Slider Index is
        /// 1-based, so i + 1 skips the sender. Example: channel 2 moves from 10 to 13, giving a
        /// delta of 3; channel 1 at 8 goes to 11 and is reported as 8 to 11. If a follower's target
        /// is outside its window, it stays put and is reported with OldValue equal to NewValue.
        /// </summary>
        void SensitivitySliderHandler(object sender, SliderEventArgs e)
        {
            SensitivitySlider[] slider = new SensitivitySlider[] { L1, L2, L3, L4, L5, L6 };

            if (SensitivityEvent != null)
            {
                if (SensitivitiesLink.IsChecked.HasValue)
                    if (SensitivitiesLink.IsChecked.Value)
                        for (int i = 0; i < IOSettings.NIMAX; i++)
                            if (((sender as SensitivitySlider).Index != i + 1)
                            && (devconf.DeviceIO.InChannels[i].ChannelType != ChannelType.OFF)
                            && (slider[i] != null))
                            {
                                SliderEventArgs new_e = new SliderEventArgs();
                                new_e.Index = slider[i].Index;
                                new_e.OldValue = (int)slider[i].LevelOwnSlider.Value;
                                slider[i].SetSensitivityDelta(e.NewValue - e.OldValue);
                                new_e.NewValue = (int)slider[i].LevelOwnSlider.Value;
                                SensitivityEvent(slider[i], new_e);
                            }

                // The original change is reported last, after all followers.
                SensitivityEvent(sender, e);
            }
        }

        /// <summary>
        /// Collects the lowest and highest step among the active channels, starting from 20 and 0.
        /// Each active slider's window becomes [value − min, value + (20 − max)]. With steps 5, 8
        /// and 12, the slider at 8 gets [3, 16], so the group can move down 5 or up 8. Setting
        /// IsSelectionRangeEnabled also makes the window visible on the track.
        /// </summary>
        private void SensitivitiesLink_Checked(object sender, RoutedEventArgs e)
        {
            SensitivitySlider[] slider = new SensitivitySlider[] { L1, L2, L3, L4, L5, L6 };
            double max_sens_value = SensitivitySlider.SLIDER_MIN;
            double min_sens_value = SensitivitySlider.SLIDER_MAX;
            double min_slider, max_slider;

            for (int i = 0; i < IOSettings.NIMAX; i++)
                if ((devconf.DeviceIO.InChannels[i].ChannelType != ChannelType.OFF) && (slider[i] != null))
                {
                    if (slider[i].LevelOwnSlider.Value < min_sens_value)
                        min_sens_value = slider[i].LevelOwnSlider.Value;

                    if (slider[i].LevelOwnSlider.Value > max_sens_value)
                        max_sens_value = slider[i].LevelOwnSlider.Value;
                }

            for (int i = 0; i < IOSettings.NIMAX; i++)
                if ((devconf.DeviceIO.InChannels[i].ChannelType != ChannelType.OFF) && (slider[i] != null))
                {
                    max_slider = SensitivitySlider.SLIDER_MAX - max_sens_value;
                    min_slider = min_sens_value - SensitivitySlider.SLIDER_MIN;
                    slider[i].LevelOwnSlider.SelectionEnd = slider[i].LevelOwnSlider.Value + max_slider;
                    slider[i].LevelOwnSlider.SelectionStart = slider[i].LevelOwnSlider.Value - min_slider;
                    slider[i].LevelOwnSlider.IsSelectionRangeEnabled = true;
                }
        }

        /// <summary>
        /// Reopens the full range on all six sliders, including OFF channels, and hides the
        /// selection band.
        /// </summary>
        private void SensitivitiesLink_Unchecked(object sender, RoutedEventArgs e)
        {
            SensitivitySlider[] slider = new SensitivitySlider[] { L1, L2, L3, L4, L5, L6 };

            for (int i = 0; i < IOSettings.NIMAX; i++)
                if (slider[i] != null)
                {
                    slider[i].ResetLinkedSensitivity();
                    slider[i].LevelOwnSlider.IsSelectionRangeEnabled = false;
                }
        }
    }
}
