/*
 * A WPF user control that exposes crossover, delay and help events to its host and runs a help
 * mode. In help mode, translucent highlight rectangles sit over its areas. HelpMode shows or hides
 * three highlights and resets their opacity. Hovering a highlight raises its opacity from 0.1 to
 * 0.3, and leaving restores it. The two click handlers raise HelpModeEvent, each with its own
 * fixed code, so the host can tell which area was chosen.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace FilterSettingsCtrl
{
    public partial class FilterSettings : UserControl
    {
        public delegate void CrossoverEventHandler(object sender, CrossoverEventArgs e);
        public event CrossoverEventHandler CrossoverEvent;

        public delegate void DelayEventHandler(object sender, DelayEventArgs e);
        public event DelayEventHandler DelayEvent;

        public delegate void HelpModeEventHandler(object sender, HelpEventArgs e);
        public event HelpModeEventHandler HelpModeEvent;

        private bool enabled;

        private int channel;
        private int ch_type;
        private int ls_type;
        private int woofer_mode;
        public ReferenceFilterSettings reference_filter_settings;

        private const double ENTER_HELP_OPACITY = 0.3;
        private const double LEAVE_HELP_OPACITY = 0.1;

        public FilterSettings()
        {
            InitializeComponent();
            enabled = true;
        }

        public void HelpMode(bool status)
        {
            Visibility v = status ? Visibility.Visible : Visibility.Hidden;

            // Opacity is reset so that a highlight hidden while hovered does not come back at the
            // hover opacity.
            HelpHighlights_Filter.Opacity = LEAVE_HELP_OPACITY;
            HelpHighlights_Filter.Visibility = v;
            HelpHighlights_Delay.Opacity = LEAVE_HELP_OPACITY;
            HelpHighlights_Delay.Visibility = v;
            HelpHighlights_Filter_1.Opacity = LEAVE_HELP_OPACITY;
            HelpHighlights_Filter_1.Visibility = v;
        }

        private void HelpHighlights_MouseEnter(object sender, MouseEventArgs e)
        {
            // The cast needs the handler to be attached only to Rectangle elements; any other
            // sender throws InvalidCastException.
            Rectangle r = (Rectangle)sender;
            r.Opacity = ENTER_HELP_OPACITY;
        }

        private void HelpHighlights_MouseLeave(object sender, MouseEventArgs e)
        {
            Rectangle r = (Rectangle)sender;
            r.Opacity = LEAVE_HELP_OPACITY;
        }

        private void HelpHighlights_Filter_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Without this check, raising the event with no subscribers would throw
            // NullReferenceException.
            if (HelpModeEvent != null)
            {
                // The code string is passed through unchanged for the host to interpret.
                HelpEventArgs args = new HelpEventArgs(@"0000000000000401");
                HelpModeEvent(this, args);
            }
        }

        private void HelpHighlights_Delay_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (HelpModeEvent != null)
            {
                HelpEventArgs args = new HelpEventArgs(@"0000000000000402");
                HelpModeEvent(this, args);
            }
        }
    }
}
