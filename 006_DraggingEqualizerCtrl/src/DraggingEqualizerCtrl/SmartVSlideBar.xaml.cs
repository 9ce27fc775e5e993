/*
 * A vertical two-handle range slider that works like the horizontal one but along y, with Max at
 * the top and Min at the bottom. Changing a value property redraws through DrawControl, which sets
 * top and bottom margins, and changing Lo or Hi also raises VSlideValueChange. A left press stores
 * the starting value and the part that was hit. The owner then calls OwnMouseMove on each move,
 * which converts y pixels to values through Pos2Val, keeps Lo + Thr <= Hi inside Min..Max, and
 * snaps values to the ends.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DraggingEqualizerCtrl
{
    /// <summary>
    /// Carries the current Hi and Lo together, whichever of them changed.
    /// </summary>
    public class VSlideValueChangedEventArgs : EventArgs
    {
        public double Hi;
        public double Lo;

        public VSlideValueChangedEventArgs(double hi, double lo )
        {
            Hi = hi; Lo = lo;
        }
    }

    public partial class SmartVSlideBar : System.Windows.Controls.UserControl
    {

        //view interface management
        public int movement_type = 0;
        //mouse movement reference
        double movement_prev_val = 0.0;


        #region IMP_INTERFACE
        /// <summary>
        /// These properties take the YBAR defaults and apply no coercion, so direct setters must
        /// keep Min &lt;= Lo &lt;= Hi &lt;= Max; only dragging enforces the limits and the gap.
        /// </summary>
        public static DependencyProperty LoProperty = DependencyProperty.Register("Lo", typeof(double), typeof(SmartVSlideBar), new FrameworkPropertyMetadata(DefaultValues.DEFAULT_YBAR_LO_VALUE, new PropertyChangedCallback(SmartVSlideBar.LoChanged)));
        public static DependencyProperty HiProperty = DependencyProperty.Register("Hi", typeof(double), typeof(SmartVSlideBar), new FrameworkPropertyMetadata(DefaultValues.DEFAULT_YBAR_HI_VALUE, new PropertyChangedCallback(SmartVSlideBar.HiChanged)));
        public static DependencyProperty MinProperty = DependencyProperty.Register("Min", typeof(double), typeof(SmartVSlideBar), new FrameworkPropertyMetadata(DefaultValues.DEFAULT_YBAR_MIN_VALUE, new PropertyChangedCallback(SmartVSlideBar.MinChanged)));
        public static DependencyProperty MaxProperty = DependencyProperty.Register("Max", typeof(double), typeof(SmartVSlideBar), new FrameworkPropertyMetadata(DefaultValues.DEFAULT_YBAR_MAX_VALUE, new PropertyChangedCallback(SmartVSlideBar.MaxChanged)));
        public static DependencyProperty ThrProperty = DependencyProperty.Register("Thr", typeof(double), typeof(SmartVSlideBar), new FrameworkPropertyMetadata(DefaultValues.DEFAULT_YBAR_THR_VALUE, new PropertyChangedCallback(SmartVSlideBar.ThrChanged)));
        /// <summary>
        /// Snap is read only while dragging, so it registers no redraw callback.
        /// </summary>
        public static DependencyProperty SnapProperty = DependencyProperty.Register("Snap", typeof(double), typeof(SmartVSlideBar), new FrameworkPropertyMetadata(DefaultValues.DEFAULT_YBAR_SNAP_VALUE));

        public delegate void VSlideValueChangedHandler(object sender, VSlideValueChangedEventArgs e);
        /// <summary>
        /// Raised after each Lo or Hi redraw; a bar drag raises it twice, first with the new Lo and
        /// the old Hi.
        /// </summary>
        public event VSlideValueChangedHandler VSlideValueChange;

        public double Lo
        {
            get { return (double)GetValue(LoProperty); }
            set { SetValue(LoProperty, value); }
        }
        /// <summary>
        /// WPF calls this only on a real change of value, and the event reads the properties, not
        /// e.NewValue.
        /// </summary>
        private static void LoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SmartVSlideBar v = d as SmartVSlideBar;
            v.DrawControl();
            if (v.VSlideValueChange != null)
                v.VSlideValueChange(v, new VSlideValueChangedEventArgs(v.Hi, v.Lo)); 
        }

        public double Hi
        {
            get { return (double)GetValue(HiProperty); }
            set { SetValue(HiProperty, value); }
        }
        private static void HiChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SmartVSlideBar v = d as SmartVSlideBar;
            v.DrawControl();
            if (v.VSlideValueChange != null)
                v.VSlideValueChange(v, new VSlideValueChangedEventArgs(v.Hi, v.Lo));
        }
        public double Min
        {
            get { return (double)GetValue(MinProperty); }
            set { SetValue(MinProperty, value); }
        }
        /// <summary>
        /// Changing Min or Max only redraws and sends no event, even when Lo or Hi ends up out of
        /// range.
        /// </summary>
        private static void MinChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SmartVSlideBar v = d as SmartVSlideBar;
            v.DrawControl();
        }
        public double Max
        {
            get { return (double)GetValue(MaxProperty); }
            set { SetValue(MaxProperty, value); }
        }
        private static void MaxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SmartVSlideBar v = d as SmartVSlideBar;
            v.DrawControl();
        }
        public double Thr
        {
            get { return (double)GetValue(ThrProperty); }
            set { SetValue(ThrProperty, value); }
        }
        private static void ThrChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SmartVSlideBar v = d as SmartVSlideBar;
            v.DrawControl();
        }
        public double Snap
        {
            get { return (double)GetValue(SnapProperty); }
            set { SetValue(SnapProperty, value); }
        }

        #endregion

        //IMP_METHODS
        public SmartVSlideBar()
        {
            InitializeComponent();
        }
        /// <summary>
        /// HI is placed by a top margin measured down from Max, and LO by a bottom margin measured
        /// up from Min. Example: ActualHeight 220 and pinpoints 20 high give size 200; with a range
        /// of -12..12, Hi 12 gives yhi 0 and Lo 0 gives ylo 100. Max must differ from Min,
        /// otherwise the scale divides by zero. The method always returns 0.
        /// </summary>
        public int DrawControl()
        {
            double p2p = (PinPoint_HI.Height + PinPoint_LO.Height) / 2;// pinpoint to pinpoint
            double size = LayoutControl.ActualHeight - p2p;//current layout height
            double mi_mx = Max - Min;//value range on display
            double yhi = (Max - Hi) * (size / mi_mx);
            double ylo = (Lo - Min) * (size / mi_mx);
            //draw pinpoints where they belong
            PinPoint_HI.Margin = new Thickness(2, yhi, 2, 0);
            PinPoint_LO.Margin = new Thickness(2, 0, 2, ylo);

            SizeBar.Margin = new Thickness(5, yhi + PinPoint_HI.Height/2, 5, ylo + PinPoint_LO.Height/2);
            // In the example the bar height is 220 - (0 + 100) = 120, with margins padded by half
            // a pinpoint at each end.
            SizeBar.Height = LayoutControl.ActualHeight - (PinPoint_HI.Margin.Top + PinPoint_LO.Margin.Bottom);

            return 0;
        }

        //IMP_HANDLERS

        private void LayoutControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Positions depend on ActualHeight, so each resize has to place everything again.
            DrawControl();
        }

        /// <summary>
        /// The y axis grows downward, so the value is taken away from Max. Example: with size 200
        /// and a range of 24 (0.12 per pixel), y 110 gives pos_lp 100 and 12 - 12 = 0. Dragging
        /// down therefore gives a negative change.
        /// </summary>
        double Pos2Val(double pos)
        {
            double pinpointHeight = (PinPoint_HI.Height + PinPoint_LO.Height) / 2;
            double size = LayoutControl.ActualHeight - pinpointHeight;
            double mx_mi = Max - Min;
            double pos_lp = pos - pinpointHeight / 2;
            return Max - pos_lp * (mx_mi / size);
        }

        /// <summary>
        /// This tunnels ahead of the children. HI is tested first, so it wins where the pinpoints
        /// overlap, and a press elsewhere leaves the mode unchanged.
        /// </summary>
        private void LayoutControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            movement_prev_val = Pos2Val(e.GetPosition(LayoutControl).Y);
            if(PinPoint_HI.IsMouseOver)
            {
                movement_type = 1;
            }
            else if(PinPoint_LO.IsMouseOver)
            {
                movement_type = 2;
            }
            else if(SizeBar.IsMouseOver)
            {
                movement_type = 3;
            }
        }

        /// <summary>
        /// This resets only when the release happens over the layout; OwnMouseMove catches any
        /// other release.
        /// </summary>
        private void LayoutControl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            movement_type = 0;
        }
        //Mouse Movement Handler - in parent class
        public void OwnMouseMove(MouseEventArgs e)
        {
            // The owner has to forward mouse moves here; a released button ends the drag with no
            // change.
            if ((e.LeftButton == MouseButtonState.Released) && (movement_type != 0))
            {
                movement_type = 0;
                return;
            }
            // The modes are 1 for HI, 2 for LO, 3 for the whole bar and 0 for idle.
            switch (movement_type)
            {
                case 1:// Hi point pinpoint movement
                    {
                        double input = Pos2Val(e.GetPosition(LayoutControl).Y);
                        double change = input - movement_prev_val;
                        // Hi must stay within [Lo + Thr, Max]. Example: with Lo -2, Thr 4 and Hi
                        // 2.5, a drag down of 0.7 gives 1.8 < 2, so the move is ignored.
                        if ((Lo + Thr <= Hi + change) && (Hi + change <= Max))
                        {
                            // Snapping fires only when the handle enters the zone; a handle that
                            // is already inside moves freely so it can leave.
                            bool isAlreadySnapped = (Max - Hi) < Snap; 
                            if (((Max - (Hi + change)) < Snap) && (!isAlreadySnapped))
                            {
                                Hi = Max;
                            }
                            else
                            {
                                Hi += change;
                            }
                        }
                        // The reference is updated on every move, so any rejected distance is lost
                        // rather than carried into the next move.
                        movement_prev_val = input;
                        break;
                    }
                case 2:// Lo point pinpoint movement
                    {
                        double input = Pos2Val(e.GetPosition(LayoutControl).Y);
                        double change = input - movement_prev_val;
                        // Lo must stay within [Min, Hi - Thr].
                        if ((Min <= Lo + change) && (Lo + change <= Hi - Thr))
                        {
                            bool isAlreadySnapped = (Lo - Min) < Snap; 
                            // Example: with Snap 0.5, Min -12 and Lo -11.2, a change of -0.4 gives
                            // -11.6, which is 0.4 from Min while the start was 0.8 away, so Lo
                            // becomes -12.
                            if (((Lo + change - Min) < Snap) && (!isAlreadySnapped))
                            {
                                Lo = Min;
                            }
                            else
                            {
                                Lo += change;
                            }
                        }
                        movement_prev_val = input;
                        break;
                    }

                case 3://  bar movement
                    {
                        double input = Pos2Val(e.GetPosition(LayoutControl).Y);
                        double change = input - movement_prev_val;
                        // The gap stays fixed, so only the outer limits are checked. Snapping is
                        // skipped if either end already sits near its limit, and the Min end is
                        // tried first.
                        if ((Hi + change <= Max) && (Min <= Lo + change))
                        {
                            bool isAlreadySnapped = ((Lo - Min) < Snap) || ((Max - Hi) < Snap);
                            if (((Lo + change - Min) < Snap) && (!isAlreadySnapped))
                            {
                                change = Min - Lo;
                            }
                            else if (((Max - (Hi + change)) < Snap) && (!isAlreadySnapped))
                            {
                                change = Max - Hi;
                            }
                            // Lo changes before Hi, so two redraws and two events follow.
                            Lo += change;
                            Hi += change;
                        }
                        movement_prev_val = input;
                        break;
                    }
                default:
                    break;
            }


        }

        public Color BackColor
        {
            get { return (Color)GetValue(BackColorProperty); }
            set { SetValue(BackColorProperty, value); }
        }
        public static DependencyProperty BackColorProperty =
             DependencyProperty.Register("BackColor", typeof(Color), typeof(SmartVSlideBar),
                                       new FrameworkPropertyMetadata(System.Windows.Media.Colors.Black, BackColorChanged));
        /// <summary>
        /// The callback does not run for the default, so TrackBar keeps its fill until BackColor is
        /// assigned.
        /// </summary>
        private static void BackColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SmartVSlideBar v = d as SmartVSlideBar;
            v.TrackBar.Fill = new SolidColorBrush(v.BackColor);
        }

        public Color SlideColor
        {
            get { return (Color)GetValue(SlideColorProperty); }
            set { SetValue(SlideColorProperty, value); }
        }
        public static DependencyProperty SlideColorProperty =
             DependencyProperty.Register("SlideColor", typeof(Color), typeof(SmartVSlideBar),
                                       new FrameworkPropertyMetadata(System.Windows.Media.Colors.White, SlideColorChanged));
        /// <summary>
        /// Paints the bar and both pinpoints, each with its own new brush; the default white is
        /// never applied here.
        /// </summary>
        private static void SlideColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SmartVSlideBar v = d as SmartVSlideBar;
            v.SizeBar.Fill = new SolidColorBrush(v.SlideColor);
            v.PinPoint_HI.Fill = new SolidColorBrush(v.SlideColor);
            v.PinPoint_LO.Fill = new SolidColorBrush(v.SlideColor);
        }

    }
}
