/*
 * The levels panel: one strip per output in use (a bridged pair once, by its left half) with a
 * level slider in dB, link, solo and mute boxes, plus the master and subwoofer volume sliders.
 * Channel numbers are output slots (indexes into DeviceIO.OutChannels). Moving a linked strip
 * moves every other linked strip to the same level and raises a sync (LevelEventArgs.Index
 * negative, Flags 2 for the channels that follow); any other move raises the slot + 1. Levels and
 * volumes leave the control as linear gains. In help mode a highlight covers the panel and a
 * click on it raises HelpModeEvent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Language;
using TelteZo;

namespace LevelsCtrl
{
    public partial class Levels : UserControl
    {
        public delegate void CheckEventHandler(object sender, CheckEventArgs e);
        public event CheckEventHandler MuteEvent;
        public event CheckEventHandler SoloEvent;

        public delegate void LevelEventHandler(object sender, LevelEventArgs e);
        public event LevelEventHandler LevelEvent;

        public delegate void SliderEventHandler(object sender, SliderEventArgs e);
        public event SliderEventHandler VolumeEvent;
        public event SliderEventHandler SubwooferEvent;

        public delegate void HelpModeEventHandler(object sender, HelpEventArgs e);
        public event HelpModeEventHandler HelpModeEvent;

        /// <summary>
        /// Help mode shows the highlight at the lower opacity and raises it to the higher one while
        /// the pointer is over it.
        /// </summary>
        private const double ENTER_HELP_OPACITY = 0.3;
        private const double LEAVE_HELP_OPACITY = 0.1;
        /// <summary>
        /// Floor of each channel slider in dB. ToDb clamps to it, so a linear level of 0.001 (-60
        /// dB) or of zero shows as -40.
        /// </summary>
        private const double CHANNEL_MIN_DB = -40;

        /// <summary>
        /// Linear gains of the current preset for every output slot, including slots with no strip.
        /// LevelEvent gets a clone, so receivers never hold this array.
        /// </summary>
        private float[] levels = new float[IOSettings.NOMAX];
        /// <summary>
        /// Per-slot link state. LoadLevelsSettings does not clear it, so links survive a reload and
        /// CreateStrip checks the box again from it.
        /// </summary>
        private bool[] linked = new bool[IOSettings.NOMAX];
        /// <summary>
        /// Null for every slot without a strip, after Array.Clear on each load. The link loop
        /// relies on that null to skip such slots.
        /// </summary>
        private Slider[] sliders = new Slider[IOSettings.NOMAX];
        private TextBlock[] values = new TextBlock[IOSettings.NOMAX];
        private DeviceConfiguration device_config;
        private LanguagePack langpack;
        /// <summary>
        /// While true, slider changes made by the code itself raise no events. It also stops linked
        /// followers from re-entering the link loop.
        /// </summary>
        private bool loading;

        public Levels()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Box styles only the check boxes created after this call, so strips built earlier keep
        /// their plain text until the next load.
        /// </summary>
        public void SetLanguage(LanguagePack langpack)
        {
            this.langpack = langpack;
            LanguageManager.SetElementStyle(txtVolume, langpack.GetItem("02", "0104"));
            LanguageManager.SetElementStyle(txtSubwoofer, langpack.GetItem("02", "0105"));
        }

        /// <summary>
        /// Rebuilds the strips from the device configuration (levels of the current preset, mute,
        /// solo, the selected channel's strip marked) and sets the two volume sliders. Nothing is
        /// raised while loading.
        /// </summary>
        public void LoadLevelsSettings(DeviceConfiguration dc)
        {
            // Set before any slider value changes, because setting VolumeSlider.Value below would
            // otherwise raise VolumeEvent back to the window.
            loading = true;
            device_config = dc;
            StripsPanel.Children.Clear();
            Array.Clear(sliders, 0, sliders.Length);
            // All slots are copied, not only shown ones, so a later LevelEvent carries the
            // preset's level for hidden and bridged right-half slots too.
            for (int slot = 0; slot < IOSettings.NOMAX; slot++)
                levels[slot] = dc.Level[dc.Preset, slot];
            for (int pos = 0; pos < IOSettings.NOMAX; pos++)
            {
                // Maps a display position to its output slot; a negative result is skipped.
                int slot = dc.DeviceIO.GetPhysicalIndex(pos);
                if (slot < 0)
                    continue;
                OutChannelConfig oc = dc.DeviceIO.OutChannels[slot];
                // The right half of a bridged pair (Bridged with CanBridge -1) gets no strip. For
                // example, a pair at slots 2 and 3 shows one strip, for slot 2.
                if (oc.Enabled && oc.ChannelType != 0 && !(oc.Bridged && oc.CanBridge == -1))
                    StripsPanel.Children.Add(CreateStrip(dc, slot, pos));
            }
            // Each volume is converted with its own slider's minimum as floor. For example, a
            // MasterVolume of 0.5 shows as 20·log10(0.5) ≈ -6.0 dB.
            VolumeSlider.Value = ToDb(dc.MasterVolume, VolumeSlider.Minimum);
            ShowDb(txtVolumeValue, VolumeSlider.Value);
            SubwooferSlider.Value = ToDb(dc.SubwooferVolume, SubwooferSlider.Minimum);
            ShowDb(txtSubwooferValue, SubwooferSlider.Value);
            loading = false;
        }

        private StackPanel CreateStrip(DeviceConfiguration dc, int slot, int pos)
        {
            StackPanel strip = new StackPanel();
            strip.Margin = new Thickness(2);
            strip.Width = 44;
            if (slot == dc.Channel)
                strip.Background = new SolidColorBrush(Color.FromArgb(80, 30, 144, 255));

            TextBlock name = new TextBlock();
            // The label is the display position plus one, not the slot.
            name.Text = (pos + 1).ToString();
            name.Foreground = Brushes.White;
            name.HorizontalAlignment = HorizontalAlignment.Center;
            strip.Children.Add(name);

            Slider slider = new Slider();
            slider.Orientation = Orientation.Vertical;
            slider.Height = 120;
            slider.HorizontalAlignment = HorizontalAlignment.Center;
            slider.Minimum = CHANNEL_MIN_DB;
            slider.Maximum = 0;
            slider.SmallChange = 0.5;
            slider.LargeChange = 3;
            // The slot in Tag lets the shared handler find this strip's entries in levels, linked,
            // sliders and values.
            slider.Tag = slot;
            slider.Value = ToDb(levels[slot], CHANNEL_MIN_DB);
            // Attached after Value is set, so the initial value raises nothing.
            slider.ValueChanged += ChannelSlider_ValueChanged;
            sliders[slot] = slider;
            strip.Children.Add(slider);

            values[slot] = new TextBlock();
            values[slot].Foreground = Brushes.White;
            values[slot].HorizontalAlignment = HorizontalAlignment.Center;
            ShowDb(values[slot], slider.Value);
            strip.Children.Add(values[slot]);

            strip.Children.Add(Box("0103", "link", linked[slot], slot, Link_Click));
            strip.Children.Add(Box("0101", "solo", dc.Solo[slot] != 0, slot, Solo_Click));
            strip.Children.Add(Box("0102", "mute", dc.Mute[slot] != 0, slot, Mute_Click));
            return strip;
        }

        private CheckBox Box(string index, string text, bool isChecked, int slot, RoutedEventHandler click)
        {
            CheckBox box = new CheckBox();
            box.Content = text;
            box.Foreground = Brushes.White;
            box.IsChecked = isChecked;
            box.Tag = slot;
            if (langpack != null)
                LanguageManager.SetElementStyle(box, langpack.GetItem("02", index));
            box.Click += click;
            return box;
        }

        /// <summary>
        /// Nonpositive gains map straight to min, which avoids Log10 of zero or a negative number.
        /// There is no upper clamp: a gain of 2 gives about 6.02 dB.
        /// </summary>
        private static double ToDb(float lin, double min)
        {
            return (lin > 0) ? Math.Max(min, 20 * Math.Log10(lin)) : min;
        }

        private static void ShowDb(TextBlock text, double db)
        {
            if (text != null)
                text.Text = db.ToString("F1");
        }

        private void ChannelSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            int slot = (int)((Slider)sender).Tag;
            // The label updates before the loading check, so followers moved by the link loop also
            // show their new value.
            ShowDb(values[slot], e.NewValue);
            if (loading)
                return;

            // dB back to linear: -6 dB gives 10^(-0.3) ≈ 0.501.
            levels[slot] = (float)Math.Pow(10, e.NewValue / 20);
            int[] flags = new int[IOSettings.NOMAX];
            bool sync = false;
            if (linked[slot])
            {
                // The other linked strips follow; bridged right halves (no strip of their own)
                // follow their left half.
                loading = true;
                // The loop also visits the source slot itself, so that slot's bridged right half
                // follows as well.
                for (int k = 0; k < IOSettings.NOMAX; k++)
                {
                    if (sliders[k] == null || !linked[k])
                        continue;
                    if (k != slot)
                    {
                        levels[k] = levels[slot];
                        sliders[k].Value = e.NewValue;
                        flags[k] = 2;
                        sync = true;
                    }
                    // The right half has no slider, so only its levels entry and flag are set. If
                    // no other linked strip exists, sync stays false and Index stays positive even
                    // though this flag is set.
                    if (device_config.DeviceIO.OutChannels[k].Bridged && device_config.DeviceIO.OutChannels[k].CanBridge == 1 && k + 1 < IOSettings.NOMAX)
                    {
                        levels[k + 1] = levels[slot];
                        flags[k + 1] = 2;
                    }
                }
                // Cleared only after every follower has moved, so the whole move raises a single
                // LevelEvent.
                loading = false;
            }

            // For example, moving slot 2 alone raises Index 3. With linked followers it raises -3,
            // with Flags 2 on each follower.
            if (LevelEvent != null)
                LevelEvent(this, new LevelEventArgs(sync ? -(slot + 1) : slot + 1, (float[])levels.Clone(), flags));
        }

        private void Link_Click(object sender, RoutedEventArgs e)
        {
            CheckBox box = (CheckBox)sender;
            // Link state is kept only in this control; no event is raised.
            linked[(int)box.Tag] = box.IsChecked == true;
        }

        private void Solo_Click(object sender, RoutedEventArgs e)
        {
            CheckBox box = (CheckBox)sender;
            // The clicked slot and the box's new checked state go to the window, which sends them
            // to the device.
            if (SoloEvent != null)
                SoloEvent(this, new CheckEventArgs((int)box.Tag, box.IsChecked == true));
        }

        private void Mute_Click(object sender, RoutedEventArgs e)
        {
            CheckBox box = (CheckBox)sender;
            if (MuteEvent != null)
                MuteEvent(this, new CheckEventArgs((int)box.Tag, box.IsChecked == true));
        }

        private void VolumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            ShowDb(txtVolumeValue, e.NewValue);
            // The master volume leaves the control as a linear gain, for example -6 dB gives about
            // 0.501.
            if (!loading && VolumeEvent != null)
                VolumeEvent(this, new SliderEventArgs(Math.Pow(10, e.NewValue / 20)));
        }

        private void SubwooferSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            ShowDb(txtSubwooferValue, e.NewValue);
            if (!loading && SubwooferEvent != null)
                SubwooferEvent(this, new SliderEventArgs(Math.Pow(10, e.NewValue / 20)));
        }

        public void HelpMode(bool status)
        {
            // The opacity is reset on every toggle, so a highlight left hovered in an earlier help
            // session does not start at the entered opacity.
            HelpHighlights_Levels.Opacity = LEAVE_HELP_OPACITY;
            HelpHighlights_Levels.Visibility = status ? Visibility.Visible : Visibility.Hidden;
        }

        private void HelpHighlights_MouseEnter(object sender, MouseEventArgs e)
        {
            ((Rectangle)sender).Opacity = ENTER_HELP_OPACITY;
        }

        private void HelpHighlights_MouseLeave(object sender, MouseEventArgs e)
        {
            ((Rectangle)sender).Opacity = LEAVE_HELP_OPACITY;
        }

        /// <summary>
        /// PreviewMouseLeftButtonDown runs in the tunnelling phase, before controls under the
        /// highlight get the click.
        /// </summary>
        private void HelpHighlights_Levels_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (HelpModeEvent != null)
            {
                HelpEventArgs args = new HelpEventArgs(@"0000000000000201");
                HelpModeEvent(this, args);
            }
        }
    }
}
