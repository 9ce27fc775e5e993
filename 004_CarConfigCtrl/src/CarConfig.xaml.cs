/*
 * The car view: a top view of the car with one clickable part per output slot (Speaker for slots
 * 0-7, Subwoofer for slot 8). A click highlights the part and raises SelectionChanged with the
 * slot number; SelectChannel lets the host highlight a slot without an event coming back. In
 * help mode a highlight covers the view and a click on it raises HelpModeEvent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace CarConfigCtrl
{
    public partial class CarConfig : UserControl
    {
        public delegate void SelectionChangedEventHandler(object sender, ObjEventArgs e);
        public event SelectionChangedEventHandler SelectionChanged;

        public delegate void HelpModeEventHandler(object sender, HelpEventArgs e);
        public event HelpModeEventHandler HelpModeEvent;

        private const double ENTER_HELP_OPACITY = 0.3;
        private const double LEAVE_HELP_OPACITY = 0.1;

        private FrameworkElement[] parts;

        public CarConfig()
        {
            InitializeComponent();
            parts = new FrameworkElement[] { Part0, Part1, Part2, Part3, Part4, Part5, Part6, Part7, Part8 };
        }

        /// <summary>
        /// Highlights the part of output slot channel. With multi the parts already highlighted
        /// stay so; otherwise they are cleared. SelectionChanged is raised only when raiseEvent is
        /// set, so the host's own calls never come back to it.
        /// </summary>
        public void SelectChannel(int channel, bool multi, bool raiseEvent)
        {
            for (int i = 0; i < parts.Length; i++)
            {
                if (i == channel || !multi)
                    SetSelected(parts[i], i == channel);
            }

            if (raiseEvent && SelectionChanged != null)
            {
                ObjEventArgs args = new ObjEventArgs();
                args.value = channel;
                SelectionChanged(this, args);
            }
        }

        private static void SetSelected(FrameworkElement part, bool selected)
        {
            if (part is Speaker)
                ((Speaker)part).IsSelected = selected;
            else if (part is Subwoofer)
                ((Subwoofer)part).IsSelected = selected;
        }

        private void Part_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SelectChannel(Convert.ToInt32(((FrameworkElement)sender).Tag), false, true);
        }

        public void HelpMode(bool status)
        {
            HelpHighlights_CarConfig.Opacity = LEAVE_HELP_OPACITY;
            HelpHighlights_CarConfig.Visibility = status ? Visibility.Visible : Visibility.Hidden;
        }

        private void HelpHighlights_MouseEnter(object sender, MouseEventArgs e)
        {
            ((Rectangle)sender).Opacity = ENTER_HELP_OPACITY;
        }

        private void HelpHighlights_MouseLeave(object sender, MouseEventArgs e)
        {
            ((Rectangle)sender).Opacity = LEAVE_HELP_OPACITY;
        }

        private void HelpHighlights_CarConfig_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (HelpModeEvent != null)
            {
                HelpEventArgs args = new HelpEventArgs(@"0000000000000302");
                HelpModeEvent(this, args);
            }
        }
    }
}
