/*
 * A horizontal two-handle range slider: the Lo and Hi values lie between Min and Max and are drawn
 * as two pinpoints joined by a bar. Any change to a value property redraws through DrawControl,
 * which turns values into margins, and changes to Lo or Hi also raise HSlideValueChange. A left
 * press records the value under the cursor and which part was hit in movement_type. Dragging is
 * driven by OwnMouseMove, which the owner has to call on each mouse move; it turns pixel motion
 * into value deltas through Pos2Val, keeps the handle gap and the limits, and snaps values to the
 * ends.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DraggingEqualizerCtrl
{
    /// <summary>
    /// Carries both Hi and Lo as they stand after either one has changed.
    /// </summary>
    public class HSlideValueChangedEventArgs : EventArgs
    {
        public double Hi;
        public double Lo;

        public HSlideValueChangedEventArgs(double hi, double lo)
        {
            Hi = hi;
            Lo = lo;
        }
    }
    public partial class SmartHSlideBar : System.Windows.Controls.UserControl
    {
        //view interface routine
        public int movement_type = 0;
        //mouse movement reference
        double movement_prev_val = 0.0;


        #region IMP_INTERFACE
        /// <summary>
        /// None of these properties coerce their values, so code that sets Lo, Hi, Min or Max
        /// directly must keep Min &lt;= Lo &lt;= Hi &lt;= Max itself; only the drag path checks the
        /// limits.
        /// </summary>
        public static DependencyProperty LoProperty = DependencyProperty.Register("Lo", typeof(double), typeof(SmartHSlideBar), new FrameworkPropertyMetadata(DefaultValues.DEFAULT_XBAR_LO_VALUE, new PropertyChangedCallback(SmartHSlideBar.LoChanged)));
        public static DependencyProperty HiProperty = DependencyProperty.Register("Hi", typeof(double), typeof(SmartHSlideBar), new FrameworkPropertyMetadata(DefaultValues.DEFAULT_XBAR_HI_VALUE, new PropertyChangedCallback(SmartHSlideBar.HiChanged)));
        public static DependencyProperty MinProperty = DependencyProperty.Register("Min", typeof(double), typeof(SmartHSlideBar), new FrameworkPropertyMetadata(DefaultValues.DEFAULT_XBAR_MIN_VALUE, new PropertyChangedCallback(SmartHSlideBar.MinChanged)));
        public static DependencyProperty MaxProperty = DependencyProperty.Register("Max", typeof(double), typeof(SmartHSlideBar), new FrameworkPropertyMetadata(DefaultValues.DEFAULT_XBAR_MAX_VALUE, new PropertyChangedCallback(SmartHSlideBar.MaxChanged)));
        public static DependencyProperty ThrProperty = DependencyProperty.Register("Thr", typeof(double), typeof(SmartHSlideBar), new FrameworkPropertyMetadata(DefaultValues.DEFAULT_XBAR_THR_VALUE, new PropertyChangedCallback(SmartHSlideBar.ThrChanged)));
        /// <summary>
        /// Snap has no change callback because only the drag logic reads it, so changing it needs
        /// no redraw.
        /// </summary>
        public static DependencyProperty SnapProperty = DependencyProperty.Register("Snap", typeof(double), typeof(SmartHSlideBar), new FrameworkPropertyMetadata(DefaultValues.DEFAULT_XBAR_SNAP_VALUE));

        public delegate void HSlideValueChangedHandler(object sender, HSlideValueChangedEventArgs e);
        /// <summary>
        /// Raised from LoChanged and HiChanged after the redraw. A bar drag sets Lo and then Hi, so
        /// it fires twice per move, and the first event shows the new Lo with the old Hi.
        /// </summary>
        public event HSlideValueChangedHandler HSlideValueChange;


        public double Lo
        {
            get { return (double)GetValue(LoProperty); }
            set { SetValue(LoProperty, value); }
        }
        /// <summary>
        /// The event arguments read the current Hi and Lo rather than e.NewValue. The callback runs
        /// only when the value actually changes, so setting the same Lo again neither redraws nor
        /// notifies.
        /// </summary>
        private static void LoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SmartHSlideBar v = d as SmartHSlideBar;
            v.DrawControl();
            if (v.HSlideValueChange != null)
                v.HSlideValueChange(v, new HSlideValueChangedEventArgs(v.Hi, v.Lo));
        }

        public double Hi
        {
            get { return (double)GetValue(HiProperty); }
            set { SetValue(HiProperty, value); }
        }
        private static void HiChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SmartHSlideBar v = d as SmartHSlideBar;
            v.DrawControl();
            if (v.HSlideValueChange != null)
                v.HSlideValueChange(v, new HSlideValueChangedEventArgs(v.Hi, v.Lo));
        }
        public double Min
        {
            get { return (double)GetValue(MinProperty); }
            set { SetValue(MinProperty, value); }
        }
        /// <summary>
        /// Changing Min only redraws and raises no event, even when Lo or Hi now falls outside the
        /// new range.
        /// </summary>
        private static void MinChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SmartHSlideBar v = d as SmartHSlideBar;
            v.DrawControl();
        }
        public double Max
        {
            get { return (double)GetValue(MaxProperty); }
            set { SetValue(MaxProperty, value); }
        }
        private static void MaxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SmartHSlideBar v = d as SmartHSlideBar;
            v.DrawControl();
        }
        public double Thr
        {
            get { return (double)GetValue(ThrProperty); }
            set { SetValue(ThrProperty, value); }
        }
        private static void ThrChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SmartHSlideBar v = d as SmartHSlideBar;
            v.DrawControl();
        }

        public double Snap
        {
            get { return (double)GetValue(SnapProperty); }
            set { SetValue(SnapProperty, value); }
        }

        #endregion


        //IMP_METHODS
        public SmartHSlideBar()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Maps an x pixel to a value. The usable track is the width minus the mean pinpoint width,
        /// offset by half a pinpoint. Example: ActualWidth 320 and pinpoints 20 wide give size 300;
        /// with Min 1.3 and Max 4.3 that is 0.01 per pixel, so pos 160 gives pos_lp 150 and a value
        /// of 2.8.
        /// </summary>
        double Pos2Val(double pos)
        {
            double pinpointWidth = (PinPoint_HI.Width + PinPoint_LO.Width) / 2;// pinpoint width
            double size = LayoutControl.ActualWidth - pinpointWidth;
            double mx_mi = Max - Min;
            double pos_lp = pos - pinpointWidth / 2;
            return Min + pos_lp * (mx_mi / size);
        }

        /// <summary>
        /// This is the inverse of Pos2Val. The HI pinpoint is placed by its right margin, measured
        /// from Max, and the LO pinpoint by its left margin, measured from Min. With the example
        /// above, Hi 4.3 gives xhi 0 and Lo 2.8 gives xlo 150. Max must differ from Min, otherwise
        /// the scale divides by zero. The method always returns 0.
        /// </summary>
        public int DrawControl()
        {

            double pinpointWidth = (PinPoint_HI.Width + PinPoint_LO.Width) / 2;// pinpoint width
            double size = LayoutControl.ActualWidth - pinpointWidth;//current layout width 
            double mi_mx = Max - Min;//value range on display
            double xhi = (Max - Hi) * (size / mi_mx);//cordinate of HI pinpoint
            double xlo = (Lo - Min) * (size / mi_mx);//cordinate of LO pinpoint
            //draw pinpoints where they belong
            PinPoint_HI.Margin = new Thickness(0, 2, xhi, 2);
            PinPoint_LO.Margin = new Thickness(xlo, 2, 0, 2);
            //draw bar to connect pinpoints
            SizeBar.Margin = new Thickness(xlo + PinPoint_LO.Width / 2, 5, xhi + PinPoint_HI.Width / 2, 5);
            // The bar fills the space between the two outer margins; in the example, 320 - (0 +
            // 150) = 170.
            SizeBar.Width = LayoutControl.ActualWidth - (PinPoint_HI.Margin.Right + PinPoint_LO.Margin.Left);

            return 0;
        }


        //IMP_HANDLARS

        private void LayoutControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Pixel positions depend on ActualWidth, so every resize has to place the pinpoints
            // again.
            DrawControl();
        }

        /// <summary>
        /// The Preview event tunnels, so this runs before the child elements handle the press. HI
        /// is tested first, so where the pinpoints overlap HI wins. A press on the bare track
        /// leaves movement_type as it was.
        /// </summary>
        private void LayoutControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            movement_prev_val = Pos2Val(e.GetPosition(LayoutControl).X);
            if (PinPoint_HI.IsMouseOver)
            {
                movement_type = 1;
            }
            else if (PinPoint_LO.IsMouseOver)
            {
                movement_type = 2;
            }
            else if (SizeBar.IsMouseOver)
            {
                movement_type = 3;
            }

        }

        /// <summary>
        /// This only fires when the button is released over the layout; the check at the start of
        /// OwnMouseMove covers a release elsewhere.
        /// </summary>
        private void LayoutControl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            movement_type = 0;
        }

        //Mouse Movement Handler - in parent class
        public void OwnMouseMove(MouseEventArgs e)
        {
            // A release missed elsewhere shows up here as a released button, which ends the drag
            // without moving anything.
            if ((e.LeftButton == MouseButtonState.Released) && (movement_type != 0))
            {
                movement_type = 0;
                return;
            }

            // The modes are 1 for the HI pinpoint, 2 for the LO pinpoint, 3 for the whole bar and
            // 0 for no drag.
            switch (movement_type)
            {
                case 1://HI point pinpoint movement routine
                    {
                        double input = Pos2Val(e.GetPosition(LayoutControl).X);
                        double change = input - movement_prev_val;
                        // A move is applied only if Hi stays within [Lo + Thr, Max]. Example: with
                        // Lo 2.0, Thr 1.0 and Hi 3.05, a change of -0.1 would give 2.95 < 3.0, so
                        // it is ignored.
                        if ((Lo + Thr <= Hi + change) && (Hi + change <= Max))
                        {
                            // Snapping happens only when the handle enters the Snap zone from
                            // outside. Example: with Snap 0.05, Max 4.3 and Hi 4.2, a change of
                            // 0.07 gives 4.27, which is 0.03 from Max, so Hi becomes 4.3. Once
                            // inside the zone, moves apply literally so the handle can leave it.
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
                        // The reference updates even when a move is rejected, so rejected motion
                        // is dropped rather than added up.
                        movement_prev_val = input;
                        break;
                    }
                case 2://LO point pinpoint movement routine
                    {
                        double input = Pos2Val(e.GetPosition(LayoutControl).X);
                        double change = input - movement_prev_val;
                        // This mirrors the HI case: Lo stays within [Min, Hi - Thr] and snaps down
                        // to Min.
                        if ((Min <= Lo + change) && (Lo + change <= Hi - Thr))
                        {
                            bool isAlreadySnapped = (Lo - Min) < Snap;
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
                case 3:// bar movement routine
                    {
                        double input = Pos2Val(e.GetPosition(LayoutControl).X);
                        double change = input - movement_prev_val;
                        // Both ends shift by the same amount, so the gap never changes and Thr
                        // needs no check. Snapping is skipped if either end already sits in its
                        // zone. The Min end is tested first, and change becomes the exact distance
                        // to that end.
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
                            // Lo is assigned before Hi, and each assignment redraws and notifies
                            // on its own.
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
             DependencyProperty.Register("BackColor", typeof(Color), typeof(SmartHSlideBar),
                                       new FrameworkPropertyMetadata(System.Windows.Media.Colors.Black, BackColorChanged));
        /// <summary>
        /// The callback does not run for the default value, so TrackBar's fill is left untouched
        /// until BackColor is set.
        /// </summary>
        private static void BackColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SmartHSlideBar v = d as SmartHSlideBar;
            v.TrackBar.Fill = new SolidColorBrush(v.BackColor);
        }

        public Color SlideColor
        {
            get { return (Color)GetValue(SlideColorProperty); }
            set { SetValue(SlideColorProperty, value); }
        }
        public static DependencyProperty SlideColorProperty =
             DependencyProperty.Register("SlideColor", typeof(Color), typeof(SmartHSlideBar),
                                       new FrameworkPropertyMetadata(System.Windows.Media.Colors.White, SlideColorChanged));
        /// <summary>
        /// Each part gets its own new brush of the same color; as with BackColor, the default white
        /// is never applied by this code.
        /// </summary>
        private static void SlideColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SmartHSlideBar v = d as SmartHSlideBar;
            v.SizeBar.Fill = new SolidColorBrush(v.SlideColor);
            v.PinPoint_HI.Fill = new SolidColorBrush(v.SlideColor);
            v.PinPoint_LO.Fill = new SolidColorBrush(v.SlideColor);
        }

    }
}
