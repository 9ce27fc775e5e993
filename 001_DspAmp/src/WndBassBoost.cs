/*
 * Settings > Controlled bass-boost: the bass-boost curve of the current memory, one BassBoost
 * editor per speaker type. An editor's Tag (0 subwoofer, 1 woofer) is the index of its filter and
 * pinpoint in ChannelBb[Preset]; each edit is stored there and sent with MsgBb.
 */
using System.Windows;
using System.Windows.Controls;
using BassBoostCtrl;
using DraggingEqualizerCtrl;
using Language;
using TelteZo;

namespace DspAmp
{
    public class WndBassBoost : Window
    {
        private readonly DeviceConfiguration dc;

        public WndBassBoost(DeviceConfiguration dc, LanguagePack langpack)
        {
            this.dc = dc;
            Width = 640;
            Height = 520;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Title = langpack.GetItem("01", "0302").Label;

            TextBlock caption = new TextBlock() { Margin = new Thickness(4) };
            LanguageManager.SetElementStyle(caption, langpack.GetItem("07", "0801"));
            DockPanel.SetDock(caption, Dock.Top);
            TabControl speakers = new TabControl();
            string[] headers = { "080101", "080102" };
            for (int tag = 0; tag < headers.Length; tag++)
            {
                BassBoost bb = new BassBoost() { Tag = tag, MaxFilters = 1, MaxPinpoints = 1 };
                bb.LoadSettings(dc.ChannelBb[dc.Preset].Pinpoints[tag]);
                bb.EqualizerEvent += BassBoost_EqualizerEvent;
                TabItem item = new TabItem() { Content = bb };
                LanguageManager.SetElementStyle(item, langpack.GetItem("07", headers[tag]));
                speakers.Items.Add(item);
            }
            DockPanel panel = new DockPanel();
            panel.Children.Add(caption);
            panel.Children.Add(speakers);
            Content = panel;
        }

        private void BassBoost_EqualizerEvent(object sender, EqSettingsEventArgs e)
        {
            int tag = (int)((BassBoost)sender).Tag;
            dc.ChannelBb[dc.Preset].Filters[tag] = e.Filters[0];
            dc.ChannelBb[dc.Preset].Pinpoints[tag] = e.Pinpoints[0];
            Message.MsgBb(dc.Preset, dc.ChannelBb[dc.Preset]);
        }
    }
}
