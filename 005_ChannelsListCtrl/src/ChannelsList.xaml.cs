/*
 * The channel list: one row per output in use, shown in list order (OutChannels[slot].ChannelIndex)
 * with its name from language group 03 and mute (M), solo (S) and invert-phase (Ø) marks. Every
 * channel number this control takes or gives is an output slot, the index into
 * DeviceIO.OutChannels (the same number as device_config.Channel), never a list position.
 * ChannelSelection holds one entry per slot: 0 not selected, 1 the selected channel, 2 grouped
 * with it (at most three, the extra curves the graph can draw). A click raises SelectionChanged
 * with {slot, multi} (multi while Ctrl is held); the host then sets the selection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Language;
using TelteZo;

namespace ChannelsListCtrl
{
    public partial class ChannelsList : UserControl
    {
        public delegate void SelectionChangedEventHandler(object sender, ObjEventArgs e);
        public event SelectionChangedEventHandler SelectionChanged;

        public delegate void HelpModeEventHandler(object sender, HelpEventArgs e);
        public event HelpModeEventHandler HelpModeEvent;

        private const double ENTER_HELP_OPACITY = 0.3;
        private const double LEAVE_HELP_OPACITY = 0.1;
        private const int MAX_GROUPED = 3;

        public int[] ChannelSelection { get; private set; }

        private Border[] rows;
        private TextBlock[] muteMarks, soloMarks, invMarks;
        private LanguagePack langpack;

        public ChannelsList()
        {
            InitializeComponent();
            ChannelSelection = new int[IOSettings.NOMAX];
            rows = new Border[IOSettings.NOMAX];
            muteMarks = new TextBlock[IOSettings.NOMAX];
            soloMarks = new TextBlock[IOSettings.NOMAX];
            invMarks = new TextBlock[IOSettings.NOMAX];
        }

        public void SetLanguage(LanguagePack langpack)
        {
            this.langpack = langpack;
            LanguageManager.SetElementStyle(txtSelectChannel, langpack.GetItem("03", "0101"));
        }

        /// <summary>
        /// Rebuilds the rows from the device configuration: enabled outputs in list order, their
        /// mute, solo and invert state, and device_config.Channel as the selected channel (a group
        /// around it is kept).
        /// </summary>
        public void LoadSettings(DeviceConfiguration dc)
        {
            RowsPanel.Children.Clear();
            Array.Clear(rows, 0, rows.Length);
            for (int pos = 0; pos < IOSettings.NOMAX; pos++)
            {
                int slot = dc.DeviceIO.GetPhysicalIndex(pos);
                if (slot >= 0 && dc.DeviceIO.OutChannels[slot].Enabled)
                    RowsPanel.Children.Add(CreateRow(dc, slot, pos));
            }

            if (ChannelSelection[dc.Channel] != 1)
                SetChannelSelection(dc.Channel, false);
            else
                RefreshRows();
        }

        private Border CreateRow(DeviceConfiguration dc, int slot, int pos)
        {
            int type = dc.DeviceIO.OutChannels[slot].ChannelType;
            TextBlock name = new TextBlock();
            name.Text = (pos + 1).ToString() + ": " + ChannelName(type);
            name.Foreground = Brushes.White;

            muteMarks[slot] = Mark("M", Brushes.Red, dc.Mute[slot] != 0);
            soloMarks[slot] = Mark("S", Brushes.Yellow, dc.Solo[slot] != 0);
            invMarks[slot] = Mark("Ø", Brushes.Orange, dc.ChannelXo[dc.Preset, slot].InvertPhase);

            DockPanel panel = new DockPanel();
            foreach (TextBlock mark in new TextBlock[] { muteMarks[slot], soloMarks[slot], invMarks[slot] })
            {
                DockPanel.SetDock(mark, Dock.Right);
                panel.Children.Add(mark);
            }
            panel.Children.Add(name);

            Border row = new Border();
            row.Tag = slot;
            row.Child = panel;
            row.Padding = new Thickness(4, 1, 4, 1);
            row.Cursor = Cursors.Hand;
            row.MouseLeftButtonUp += Row_MouseLeftButtonUp;
            rows[slot] = row;
            return row;
        }

        private static TextBlock Mark(string text, Brush color, bool visible)
        {
            TextBlock mark = new TextBlock();
            mark.Text = text;
            mark.Foreground = color;
            mark.FontWeight = FontWeights.Bold;
            mark.Margin = new Thickness(4, 0, 0, 0);
            mark.Visibility = visible ? Visibility.Visible : Visibility.Hidden;
            return mark;
        }

        /// <summary>
        /// Group 03 names a channel by its type: "11" + the position bits in hex (1128 front left,
        /// 1180 subwoofer, ...) and "100" + the band bits (1001 midrange ... 1004 woofer); type 0
        /// is 1005, not connected.
        /// </summary>
        private string ChannelName(int type)
        {
            if (type == 0)
                return Label("1005", "-");
            string name = Label("11" + (type & 0xF8).ToString("X2"), "0x" + type.ToString("X2"));
            if ((type & 0x07) != 0)
                name += " " + Label("100" + (type & 0x07).ToString(), string.Empty);
            return name;
        }

        private string Label(string index, string fallback)
        {
            LabelItem item = (langpack == null) ? null : langpack.GetItem("03", index);
            return (item == null) ? fallback : item.Label;
        }

        private void Row_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (SelectionChanged != null)
            {
                ObjEventArgs args = new ObjEventArgs();
                args.value = new object[] { (int)((FrameworkElement)sender).Tag, (Keyboard.Modifiers & ModifierKeys.Control) != 0 };
                SelectionChanged(this, args);
            }
        }

        /// <summary>
        /// Shows channel as selected. SelectionChanged is raised only when raiseEvent is set, so
        /// the host's own calls never come back to it.
        /// </summary>
        public void SelectChannel(int channel, bool multi, bool raiseEvent)
        {
            SetChannelSelection(channel, multi);
            if (raiseEvent && SelectionChanged != null)
            {
                ObjEventArgs args = new ObjEventArgs();
                args.value = new object[] { channel, multi };
                SelectionChanged(this, args);
            }
        }

        /// <summary>
        /// Without multi, channel becomes the only selected one (1). With multi, an ungrouped
        /// channel joins the group (2) while fewer than three are grouped, and a grouped one
        /// leaves it; the selected channel stays.
        /// </summary>
        public void SetChannelSelection(int channel, bool multi)
        {
            if (!multi)
            {
                Array.Clear(ChannelSelection, 0, ChannelSelection.Length);
                ChannelSelection[channel] = 1;
            }
            else if (ChannelSelection[channel] == 2)
            {
                ChannelSelection[channel] = 0;
            }
            else if (ChannelSelection[channel] == 0 && Array.FindAll(ChannelSelection, s => s == 2).Length < MAX_GROUPED)
            {
                ChannelSelection[channel] = 2;
            }
            RefreshRows();
        }

        public int GetSelectedChannel()
        {
            return Array.IndexOf(ChannelSelection, 1);
        }

        private void RefreshRows()
        {
            for (int i = 0; i < rows.Length; i++)
            {
                if (rows[i] == null)
                    continue;
                if (ChannelSelection[i] == 1)
                    rows[i].Background = Brushes.DodgerBlue;
                else if (ChannelSelection[i] == 2)
                    rows[i].Background = Brushes.SteelBlue;
                else
                    rows[i].Background = Brushes.Transparent;
            }
        }

        public void SetMuteChannel(int channel, bool value)
        {
            ShowMark(muteMarks, channel, value);
        }

        public void SetSoloChannel(int channel, bool value)
        {
            ShowMark(soloMarks, channel, value);
        }

        public void SetInvChannel(int channel, bool value)
        {
            ShowMark(invMarks, channel, value);
        }

        private void ShowMark(TextBlock[] marks, int channel, bool value)
        {
            if (marks[channel] != null)
                marks[channel].Visibility = value ? Visibility.Visible : Visibility.Hidden;
        }

        public void HelpMode(bool status)
        {
            HelpHighlights_ChannelsList.Opacity = LEAVE_HELP_OPACITY;
            HelpHighlights_ChannelsList.Visibility = status ? Visibility.Visible : Visibility.Hidden;
        }

        private void HelpHighlights_MouseEnter(object sender, MouseEventArgs e)
        {
            ((Rectangle)sender).Opacity = ENTER_HELP_OPACITY;
        }

        private void HelpHighlights_MouseLeave(object sender, MouseEventArgs e)
        {
            ((Rectangle)sender).Opacity = LEAVE_HELP_OPACITY;
        }

        private void HelpHighlights_ChannelsList_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (HelpModeEvent != null)
            {
                HelpEventArgs args = new HelpEventArgs(@"0000000000000301");
                HelpModeEvent(this, args);
            }
        }
    }
}
