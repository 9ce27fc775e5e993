/*
 * The equalizer panel of the main window (DraggingEqualizerItem): the selected channel's
 * equalizer pinpoints on a DrawingBoard over its crossover curve, zoom bars, and the Flat, EQ
 * bypass, L/R link and view-mode (Filter / Filter+EQ / Equalizer) commands. Every change raises
 * EqualizerEvent with the filters as device words, the pinpoints, the bypass and link state:
 * msgtype 0 while dragging, 1 for a finished edit (also Flat), 2 for the link box, 3 for bypass.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using Language;
using TelteZo;

namespace DraggingEqualizerCtrl
{
    public partial class DraggingEqualizer : UserControl
    {
        public delegate void EqualizerEventHandler(object sender, EqSettingsEventArgs e);
        public event EqualizerEventHandler EqualizerEvent;

        /// <summary>
        /// Raised when a help highlight rectangle is clicked, and carries that rectangle's Tag
        /// string.
        /// </summary>
        public delegate void HelpModeEventHandler(object sender, HelpEventArgs e);
        public event HelpModeEventHandler HelpModeEvent;

        /// <summary>
        /// Opacity of a help highlight while the mouse is over it; LEAVE_HELP_OPACITY is its
        /// resting value.
        /// </summary>
        private const double ENTER_HELP_OPACITY = 0.3;
        private const double LEAVE_HELP_OPACITY = 0.1;

        /// <summary>
        /// L/R link state sent with every event: -1 when the channel has no link partner (the box
        /// is disabled), 0 unlinked, 1 linked. Only LoadSettings and EqLinkLR_Changed set it.
        /// </summary>
        private int eq_link_lr = -1;
        /// <summary>
        /// True while LoadSettings writes the controls, so the change handlers this triggers raise
        /// no EqualizerEvent.
        /// </summary>
        private bool loading;

        public DraggingEqualizer()
        {
            InitializeComponent();
            // Setting ShowGrid redraws, but before layout the board has no size and draws nothing,
            // so the grid first appears on the SizeChanged redraw.
            GraphicBoard.ShowGrid = true;
        }

        /// <summary>Shows the equalizer of dc.Channel in the current preset (no event).</summary>
        public int LoadSettings(DeviceConfiguration dc)
        {
            EQSettings eq = dc.ChannelEq[dc.Preset, dc.Channel];
            // Set before the check boxes are written, because their change handlers would
            // otherwise report the loaded state as a user edit.
            loading = true;
            GraphicBoard.LoadEqualizer(eq.Pinpoints);
            eq_link_lr = eq.EQLinkLR;
            EqBypass.IsChecked = dc.EqBypass[dc.Channel] != 0;
            EqLinkLR.IsEnabled = eq_link_lr != -1;
            EqLinkLR.IsChecked = eq_link_lr == 1;
            loading = false;
            return 0;
        }

        /// <summary>Crossover curve of the selected channel and of up to 3 grouped channels
        /// with their equalizer pinpoints; null extras are not drawn.</summary>
        public void SetFilterGraphics(FilterParams main, FilterParams x1, FilterParams x2, FilterParams x3,
            Pinpoint[] p1, Pinpoint[] p2, Pinpoint[] p3)
        {
            GraphicBoard.SetCrossover(main, x1, x2, x3, p1, p2, p3);
        }

        public void SetLanguage(LanguagePack langpack)
        {
            LanguageManager.SetElementStyle(Flat, langpack.GetItem("05", "0101"));
            LanguageManager.SetElementStyle(EqBypass, langpack.GetItem("05", "0102"));
            LanguageManager.SetElementStyle(EqLinkLR, langpack.GetItem("05", "0103"));
            LanguageManager.SetElementStyle(ViewFilter, langpack.GetItem("05", "0104"));
            LanguageManager.SetElementStyle(ViewFilterEq, langpack.GetItem("05", "0105"));
            LanguageManager.SetElementStyle(ViewEq, langpack.GetItem("05", "0106"));
        }

        public void HelpMode(bool status)
        {
            // Both highlights go back to the resting opacity, so a highlight that was hidden while
            // hovered comes back dim.
            Visibility v = status ? Visibility.Visible : Visibility.Hidden;
            HelpHighlights_Commands.Opacity = LEAVE_HELP_OPACITY;
            HelpHighlights_Commands.Visibility = v;
            HelpHighlights_Graph.Opacity = LEAVE_HELP_OPACITY;
            HelpHighlights_Graph.Visibility = v;
        }

        private void FireEqualizerEvent(int msgtype)
        {
            if (loading || EqualizerEvent == null) return;
            // Sized by the board's current filter count and the pinpoint capacity; filter slot i
            // is filled from eq_filters[i], and pinpoints beyond MAX_PINPOINTS are not sent.
            EqSettingsEventArgs e = new EqSettingsEventArgs(GraphicBoard.Nfilters, DefaultValues.PINPOINTS);
            e.msgtype = msgtype;
            e.EQBypass = EqBypass.IsChecked == true ? 1 : 0;
            e.EQLinkLR = eq_link_lr;
            for (int i = 0; i < GraphicBoard.Nfilters; i++)
            {
                // p holds the filter's three parameters, which are passed in order together with
                // its type; the values come from the filters the board last synthesized.
                float[] p = GraphicBoard.eq_filters[i].GetFilterParameters();
                e.SetFilterParams(i, GraphicBoard.eq_filters[i].GetFilterType(), p[0], p[1], p[2]);
            }
            for (int i = 0; i < GraphicBoard.eq_pinpoints.Count && i < e.MAX_PINPOINTS; i++)
                e.Pinpoints[i] = GraphicBoard.ToPinpoint(i);
            EqualizerEvent(this, e);
        }

        private void GraphicBoard_SynthesisEvent(object sender, SynthesisEventArgs e)
        {
            // The board rebuilds eq_filters before it raises this event (see Changed), so the
            // arguments built here match the moved pinpoints.
            FireEqualizerEvent(e.msgtype);
        }

        private void Flat_Click(object sender, RoutedEventArgs e)
        {
            // LoadEqualizer raises no SynthesisEvent, so the finished edit is reported here
            // explicitly.
            GraphicBoard.LoadEqualizer(new EQSettings().Pinpoints);
            FireEqualizerEvent(1);
        }

        private void EqBypass_Changed(object sender, RoutedEventArgs e)
        {
            FireEqualizerEvent(3);
        }

        private void EqLinkLR_Changed(object sender, RoutedEventArgs e)
        {
            // Without this guard, loading a channel whose link state is -1 after a linked one
            // would uncheck the box and overwrite the -1 with 0.
            if (loading) return;
            eq_link_lr = EqLinkLR.IsChecked == true ? 1 : 0;
            FireEqualizerEvent(2);
        }

        private void View_Checked(object sender, RoutedEventArgs e)
        {
            // GraphicBoard can still be null when Checked fires while InitializeComponent applies
            // a radio button's XAML state. The mapping is ViewFilter to 0, ViewFilterEq to 1, and
            // any other sender to 2.
            if (GraphicBoard != null)
                GraphicBoard.ViewMode = sender == ViewFilter ? 0 : sender == ViewFilterEq ? 1 : 2;
        }

        private void VertSlideBar_VSlideValueChange(object sender, VSlideValueChangedEventArgs e)
        {
            // Each setter redraws on its own. If the range is empty or inverted between the two
            // writes, Redraw draws nothing and the second write repaints.
            GraphicBoard.YMaxView = e.Hi;
            GraphicBoard.YMinView = e.Lo;
        }

        private void HoriSlideBar_HSlideValueChange(object sender, HSlideValueChangedEventArgs e)
        {
            GraphicBoard.XMaxView = e.Hi;
            GraphicBoard.XMinView = e.Lo;
        }

        private void Reset_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            HoriSlideBar.Hi = HoriSlideBar.Max;
            HoriSlideBar.Lo = HoriSlideBar.Min;
            VertSlideBar.Hi = VertSlideBar.Max;
            VertSlideBar.Lo = VertSlideBar.Min;
        }

        private void DraggingEqualizer_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            HoriSlideBar.OwnMouseMove(e);
            VertSlideBar.OwnMouseMove(e);
            // The bars get every move first; the board's pinpoint drag follows the mouse only
            // while both bars report movement_type 0.
            if (HoriSlideBar.movement_type == 0 && VertSlideBar.movement_type == 0)
                GraphicBoard.OwnMouseMove(e);
        }

        private void DraggingEqualizer_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Uses the same condition as the move handler, so the board's drag is not ended here
            // while a bar reports a nonzero movement_type.
            if (HoriSlideBar.movement_type == 0 && VertSlideBar.movement_type == 0)
                GraphicBoard.OwnMouseLeftButtonUp(e);
        }

        private void DraggingEqualizer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The board resizes its selected pinpoint by the sign of the wheel delta, and only
            // while the mouse is over the board.
            GraphicBoard.RaiseMouseWheel(e);
        }

        private void HelpHighlights_MouseEnter(object sender, MouseEventArgs e)
        {
            ((Rectangle)sender).Opacity = ENTER_HELP_OPACITY;
        }

        private void HelpHighlights_MouseLeave(object sender, MouseEventArgs e)
        {
            ((Rectangle)sender).Opacity = LEAVE_HELP_OPACITY;
        }

        private void HelpHighlights_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The rectangle's Tag must be a string or null; the cast throws for any other type.
            if (HelpModeEvent != null)
                HelpModeEvent(this, new HelpEventArgs((string)((Rectangle)sender).Tag));
        }
    }
}
