using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using DraggingEqualizerCtrl;
using TelteZo;

namespace BassBoostCtrl
{
    public partial class BassBoost : UserControl
    {

        /* Public Events */
        
        /// Data structure definition of the arguments passed to event handlers
        /// of events triggered by "equalizer-related" messages.
        public delegate void EqualizerEventHandler(object sender, EqSettingsEventArgs e);

        /// Raised when the equalizer settings change.
        public event EqualizerEventHandler EqualizerEvent;
        
        
        /* Dependency Properties */
        
        /// The MaxFilters dependency property.
        public static DependencyProperty MaxFiltersProperty = DependencyProperty.Register("MaxFilters", typeof(int), typeof(BassBoost), new FrameworkPropertyMetadata(DefaultValues.BANK_FILTERS, new PropertyChangedCallback(MaxFiltersChanged)));

        /// Max number of filters.
        /// Refer to the documentation of the class DrawingBoard for a
        /// complete description of this property.
        public int MaxFilters
        {
            get { return (int)base.GetValue(MaxFiltersProperty); }
            set { base.SetValue(MaxFiltersProperty, value); }
        }

        /// <summary>
        /// The event method called when a MaxFiltersChanged event occurs.
        /// </summary>
        /// <param name="d">The dependecy object which has originated the event.</param>
        /// <param name="e">The changed event arguments.</param>
        private static void MaxFiltersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as BassBoost).GraphicBoard.Nfilters = (int)e.NewValue;
        }


        /// The MaxPinpoints dependency property.
        public static DependencyProperty MaxPinpointsProperty = DependencyProperty.Register("MaxPinpoints", typeof(int), typeof(BassBoost), new FrameworkPropertyMetadata(DefaultValues.PINPOINTS, new PropertyChangedCallback(MaxPinpointsChanged)));

        /// Max number of pinpoints.
        /// Refer to the documentation of the class DrawingBoard for a
        /// complete description of this property.
        public int MaxPinpoints
        {
            get { return (int)base.GetValue(MaxPinpointsProperty); }
            set  { base.SetValue(MaxPinpointsProperty, value); }
        }

        /// <summary>
        /// The event method called when a MaxPinpointsChanged event occurs.
        /// </summary>
        /// <param name="d">The dependecy object which has originated the event.</param>
        /// <param name="e">The changed event arguments.</param>
        private static void MaxPinpointsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as BassBoost).GraphicBoard.Npinpoints = (int)e.NewValue;
        }


        /// The XUom dependency property.
        public static DependencyProperty XUomProperty =
            DependencyProperty.Register("XUom", typeof(String), typeof(BassBoost),
                new FrameworkPropertyMetadata("",
                    new PropertyChangedCallback(XUomChanged)));
        
        /// The unit of measurement of the x axis.
        /// This property specifies the unit of measurement of the x
        /// values. According to this values the graphical displayer will use
        /// relative prefixes (k, M, G, etc..).
        /// The default XUom is the empty string.
        public String XUom
        {
            get { return (String)GetValue(XUomProperty); }
            set { SetValue(XUomProperty, value); }
        }

        /// <summary>
        /// The event method called when a XUomChanged event occurs.
        /// </summary>
        /// <param name="d">The dependecy object which has originated the event.</param>
        /// <param name="e">The changed event arguments.</param>
        private static void XUomChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as BassBoost).DrawControl();
        }

        
        /// The XLogScale dependency property.
        public static DependencyProperty XLogScaleProperty =
            DependencyProperty.Register("XLogScale", typeof(Boolean), typeof(BassBoost),
                new FrameworkPropertyMetadata(DefaultValues.DEFAULT_XLOGSCALE_VALUE,
                    new PropertyChangedCallback(XLogScaleChanged)));
        
        /// This property specifies the scale of the horizontal axis:
        /// if true the scale is logarithmic, if false the scale is
        /// linear.
        public Boolean XLogScale
        {
            // Log scale is accepted only while both XMin and XMax are positive, because Log10 of
            // zero or a negative number gives no usable value; otherwise the axis is forced back
            // to linear.
            get { return (Boolean)GetValue(XLogScaleProperty); }
            set
            {
                // The check reads XMin and XMax as they are now, so setting XLogScale before these
                // two bounds may leave it false.
                if ( XMin>0 && XMax>0 ) {
                    SetValue(XLogScaleProperty, value);
                }
                else {
                    SetValue(XLogScaleProperty, false);
                }
            }

        }

        /// <summary>
        /// The event method called when a XLogScaleChanged event occurs.
        /// </summary>
        /// <param name="d">The dependecy object which has originated the event.</param>
        /// <param name="e">The changed event arguments.</param>
        private static void XLogScaleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as BassBoost).DrawControl();
        }

        /// The XMin dependency property.
        public static DependencyProperty XMinProperty =
            DependencyProperty.Register("XMin", typeof(Double), typeof(BassBoost),
                new FrameworkPropertyMetadata(DefaultValues.DEFAULT_XMIN_VALUE,
                    new PropertyChangedCallback(XMinChanged)));
        
        /// This property specifies the minimum value allowd for the horizontal
        /// axis.
        public Double XMin
        {
            get { return (Double)GetValue(XMinProperty); }
            set { SetValue(XMinProperty, value); }

        }

        /// <summary>
        /// The event method called when a XMinChanged event occurs.
        /// </summary>
        /// <param name="d">The dependecy object which has originated the event.</param>
        /// <param name="e">The changed event arguments.</param>
        private static void XMinChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BassBoost iamwho = d as BassBoost;
            // The slider and board work in log units when the axis is logarithmic, so the bound is
            // handed on as its base-10 logarithm. Example: 20 becomes about 1.301.
            if (iamwho.XLogScale)
            {
                // Changing XLogScale later does not recompute this value, so XMin should be set
                // again after XLogScale changes.
                iamwho.HoriSlideBar.Min = Math.Log10((Double)e.NewValue);
                iamwho.GraphicBoard.XMin = Math.Log10((Double)e.NewValue);
            }
            else {
                iamwho.HoriSlideBar.Min = (Double)e.NewValue;
                iamwho.GraphicBoard.XMin = (Double)e.NewValue;
            }
            iamwho.DrawControl();
        }

        
        /// The XMax dependency property.
        public static DependencyProperty XMaxProperty =
            DependencyProperty.Register("XMax", typeof(Double), typeof(BassBoost),
                new FrameworkPropertyMetadata(DefaultValues.DEFAULT_XMAX_VALUE,
                    new PropertyChangedCallback(XMaxChanged)));
        
        /// This property specifies the maximum value allowd for the horizontal
        /// axis.
        public Double XMax
        {
            get { return (Double)GetValue(XMaxProperty); }
            set { SetValue(XMaxProperty, value); }

        }

        /// <summary>
        /// The event method called when a XMaxChanged event occurs.
        /// </summary>
        /// <param name="d">The dependecy object which has originated the event.</param>
        /// <param name="e">The changed event arguments.</param>
        private static void XMaxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BassBoost iamwho = d as BassBoost;
            if (iamwho.XLogScale)
            {
                iamwho.HoriSlideBar.Max = Math.Log10((Double)e.NewValue);
                iamwho.GraphicBoard.XMax = Math.Log10((Double)e.NewValue);
            }
            else
            {
                iamwho.HoriSlideBar.Max = (Double)e.NewValue;
                iamwho.GraphicBoard.XMax = (Double)e.NewValue;
            }
            iamwho.DrawControl();
        }

        
        /// The XMinView dependency property.
        public static DependencyProperty XMinViewProperty =
            DependencyProperty.Register("XMinView", typeof(Double), typeof(BassBoost),
                new FrameworkPropertyMetadata(DefaultValues.DEFAULT_XMINVIEW_VALUE,
                    new PropertyChangedCallback(XMinViewChanged)));
        
        /// This property specifies the minimum value shown by the horizontal
        /// axis.
        public Double XMinView
        {
            get { return (Double)GetValue(XMinViewProperty); }
            set { SetValue(XMinViewProperty, value); }

        }

        /// <summary>
        /// The event method called when a XMinViewChanged event occurs.
        /// </summary>
        /// <param name="d">The dependecy object which has originated the event.</param>
        /// <param name="e">The changed event arguments.</param>
        private static void XMinViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BassBoost iamwho = d as BassBoost;
            iamwho.DrawControl();
        }

        
        /// The XMaxView dependency property.
        public static DependencyProperty XMaxViewProperty =
            DependencyProperty.Register("XMaxView", typeof(Double), typeof(BassBoost),
                new FrameworkPropertyMetadata(DefaultValues.DEFAULT_XMAXVIEW_VALUE,
                    new PropertyChangedCallback(XMaxViewChanged)));
        
        /// This property specifies the maximum value shown by the horizontal
        /// axis.
        public Double XMaxView
        {
            get { return (Double)GetValue(XMaxViewProperty); }
            set { SetValue(XMaxViewProperty, value); }

        }

        /// <summary>
        /// The event method called when a XMaxViewChanged event occurs.
        /// </summary>
        /// <param name="d">The dependecy object which has originated the event.</param>
        /// <param name="e">The changed event arguments.</param>
        private static void XMaxViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BassBoost iamwho = d as BassBoost;
            iamwho.DrawControl();
        }

        
        /// The XThr dependency property.
        public static DependencyProperty XThrProperty =
            DependencyProperty.Register("XThr", typeof(Double), typeof(BassBoost),
                new FrameworkPropertyMetadata(DefaultValues.DEFAULT_XTHR_VALUE,
                    new PropertyChangedCallback(XThrChanged)));
        
        /// This property specifies the threshold value for the horizontal axis.
        public Double XThr
        {
            get { return (Double)GetValue(XThrProperty); }
            set { SetValue(XThrProperty, value); }
        }

        /// <summary>
        /// The event method called when a XThrChanged event occurs.
        /// </summary>
        /// <param name="d">The dependecy object which has originated the event.</param>
        /// <param name="e">The changed event arguments.</param>
        private static void XThrChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BassBoost iamwho = d as BassBoost;
            if (iamwho.XLogScale)
            {
                // The threshold is converted the same way as the bounds so the slider compares
                // like units.
                iamwho.HoriSlideBar.Thr = Math.Log10((Double)e.NewValue);
                
            }
            else
            {
                iamwho.HoriSlideBar.Thr = (Double)e.NewValue;
                
            }
            iamwho.DrawControl();
        }

        
        /// The YUom dependency property.
        public static DependencyProperty YUomProperty =
            DependencyProperty.Register("YUom", typeof(String), typeof(BassBoost),
                new FrameworkPropertyMetadata("",
                    new PropertyChangedCallback(YUomChanged)));
        
        /// The unit of measurement of the y axis.
        /// This property specifies the unit of measurement of the y
        /// values. According to this values the graphical displayer will use
        /// relative prefixes (k, M, G, etc..).
        /// The default YUom is the empty string.
        public String YUom
        {
            get { return (String)GetValue(YUomProperty); }
            set { SetValue(YUomProperty, value); }
        }

        /// <summary>
        /// The event method called when a YUomChanged event occurs.
        /// </summary>
        /// <param name="d">The dependecy object which has originated the event.</param>
        /// <param name="e">The changed event arguments.</param>
        private static void YUomChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as BassBoost).DrawControl();
        }


        /// The YLogScale dependency property.
        public static DependencyProperty YLogScaleProperty =
            DependencyProperty.Register("YLogScale", typeof(Boolean), typeof(BassBoost),
                new FrameworkPropertyMetadata(DefaultValues.DEFAULT_YLOGSCALE_VALUE,
                    new PropertyChangedCallback(YLogScaleChanged)));
        
        /// This property specifies the scale of the vertical axis:
        /// if true the scale is logarithmic, if false the scale is
        /// linear.
        public Boolean YLogScale
        {
            get { return (Boolean)GetValue(YLogScaleProperty); }
            set
            {
                // Same rule as XLogScale: both vertical bounds must be positive for a log axis.
                if (YMin > 0 && YMax > 0)
                {
                    SetValue(YLogScaleProperty, value);
                }
                else
                {
                    SetValue(YLogScaleProperty, false);
                }
            }

        }

        /// <summary>
        /// The event method called when a YLogScaleChanged event occurs.
        /// </summary>
        /// <param name="d">The dependecy object which has originated the event.</param>
        /// <param name="e">The changed event arguments.</param>
        private static void YLogScaleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as BassBoost).DrawControl();
        }

        /// The YMin dependency property.
        public static DependencyProperty YMinProperty =
            DependencyProperty.Register("YMin", typeof(Double), typeof(BassBoost),
                new FrameworkPropertyMetadata(DefaultValues.DEFAULT_YMIN_VALUE,
                    new PropertyChangedCallback(YMinChanged)));
        
        /// This property specifies the minimum value allowd for the vertical
        /// axis.
        public Double YMin
        {
            get { return (Double)GetValue(YMinProperty); }
            set { SetValue(YMinProperty, value); }

        }

        /// <summary>
        /// The event method called when a YMinChanged event occurs.
        /// </summary>
        /// <param name="d">The dependecy object which has originated the event.</param>
        /// <param name="e">The changed event arguments.</param>
        private static void YMinChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BassBoost iamwho = d as BassBoost;
            // Vertical bounds are converted to log units on a log axis, as for the horizontal
            // axis.
            if (iamwho.YLogScale)
            {
                iamwho.VertSlideBar.Min = Math.Log10((Double)e.NewValue);
                iamwho.GraphicBoard.YMin = Math.Log10((Double)e.NewValue);
            }
            else
            {
                iamwho.VertSlideBar.Min = (Double)e.NewValue;
                iamwho.GraphicBoard.YMin = (Double)e.NewValue;
            }
            iamwho.DrawControl();
        }

        
        /// The YMax dependency property.
        public static DependencyProperty YMaxProperty =
            DependencyProperty.Register("YMax", typeof(Double), typeof(BassBoost),
                new FrameworkPropertyMetadata(DefaultValues.DEFAULT_YMAX_VALUE,
                    new PropertyChangedCallback(YMaxChanged)));
        
        /// This property specifies the maximum value allowd for the vertical
        /// axis.
        public Double YMax
        {
            get { return (Double)GetValue(YMaxProperty); }
            set { SetValue(YMaxProperty, value); }

        }

        /// <summary>
        /// The event method called when a YMaxChanged event occurs.
        /// </summary>
        /// <param name="d">The dependecy object which has originated the event.</param>
        /// <param name="e">The changed event arguments.</param>
        private static void YMaxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BassBoost iamwho = d as BassBoost;
            if (iamwho.YLogScale)
            {
                iamwho.VertSlideBar.Max = Math.Log10((Double)e.NewValue);
                iamwho.GraphicBoard.YMax = Math.Log10((Double)e.NewValue);
            }
            else
            {
                iamwho.VertSlideBar.Max = (Double)e.NewValue;
                iamwho.GraphicBoard.YMax = (Double)e.NewValue;
            }
            iamwho.DrawControl();
        }

        
        /// The YMinView dependency property.
        public static DependencyProperty YMinViewProperty =
            DependencyProperty.Register("YMinView", typeof(Double), typeof(BassBoost),
                new FrameworkPropertyMetadata(DefaultValues.DEFAULT_YMINVIEW_VALUE,
                    new PropertyChangedCallback(YMinViewChanged)));
        
        /// This property specifies the minimum value shown by the vertical
        /// axis.
        public Double YMinView
        {
            get { return (Double)GetValue(YMinViewProperty); }
            set { SetValue(YMinViewProperty, value); }

        }

        /// <summary>
        /// The event method called when a YMinViewChanged event occurs.
        /// </summary>
        /// <param name="d">The dependecy object which has originated the event.</param>
        /// <param name="e">The changed event arguments.</param>
        private static void YMinViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BassBoost iamwho = d as BassBoost;
            iamwho.DrawControl();
        }

        
        /// The YMaxView dependency property.
        public static DependencyProperty YMaxViewProperty =
            DependencyProperty.Register("YMaxView", typeof(Double), typeof(BassBoost),
                new FrameworkPropertyMetadata(DefaultValues.DEFAULT_YMAXVIEW_VALUE,
                    new PropertyChangedCallback(YMaxViewChanged)));
        
        /// This property specifies the maximum value shown by the vertical
        /// axis.
        public Double YMaxView
        {
            get { return (Double)GetValue(YMaxViewProperty); }
            set { SetValue(YMaxViewProperty, value); }

        }

        /// <summary>
        /// The event method called when a YMaxViewChanged event occurs.
        /// </summary>
        /// <param name="d">The dependecy object which has originated the event.</param>
        /// <param name="e">The changed event arguments.</param>
        private static void YMaxViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BassBoost iamwho = d as BassBoost;
            iamwho.DrawControl();
        }

        
        /// The YThr dependency property.
        public static DependencyProperty YThrProperty =
            DependencyProperty.Register("YThr", typeof(Double), typeof(BassBoost),
                new FrameworkPropertyMetadata(DefaultValues.DEFAULT_YTHR_VALUE,
                    new PropertyChangedCallback(YThrChanged)));
        
        /// This property specifies the threshold value for the vertical axis.
        public Double YThr
        {
            get { return (Double)GetValue(YThrProperty); }
            set { SetValue(YThrProperty, value); }
        }

        /// <summary>
        /// The event method called when a YThrChanged event occurs.
        /// </summary>
        /// <param name="d">The dependecy object which has originated the event.</param>
        /// <param name="e">The changed event arguments.</param>
        private static void YThrChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BassBoost iamwho = d as BassBoost;
            if (iamwho.YLogScale)
            {
                // The threshold is converted the same way as the vertical bounds.
                iamwho.VertSlideBar.Thr = Math.Log10((Double)e.NewValue);
            }
            else
            {
                iamwho.VertSlideBar.Thr = (Double)e.NewValue;
            }
            iamwho.DrawControl();
        }


        /// The BackColor dependency property.
        public static DependencyProperty BackColorProperty =
            DependencyProperty.Register("BackColor", typeof(Color), typeof(BassBoost),
                new FrameworkPropertyMetadata(Color.FromArgb(255, 85, 85, 85),
                    new PropertyChangedCallback(BackColorChanged)));
        
        /// The BackColor to use in drawing the graphical displayer.
        public Color BackColor
        {
            get { return (Color)GetValue(BackColorProperty); }
            set { SetValue(BackColorProperty, value); }
        }

        /// <summary>
        /// The event method called when a BackColorChanged event occurs.
        /// </summary>
        /// <param name="d">The dependecy object which has originated the event.</param>
        /// <param name="e">The changed event arguments.</param>
        private static void BackColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BassBoost iamwho = d as BassBoost;
            iamwho.DisplayScreen.Fill = new SolidColorBrush(iamwho.BackColor);
        }

        /* Public Constants */
        public const sbyte DEF_TYPE = 0;
        public const float DEF_SB_X = 1.69897f;
        public const float DEF_SB_Y = 6f;
        public const byte DEF_SB_BW = 7;
        public const uint DEF_SB_P1 = 2140585088u;
        public const uint DEF_SB_P2 = 2147437824u;
        public const uint DEF_SB_P3 = 1012055744u;
        public const float DEF_WF_X = 1.90309f;
        public const float DEF_WF_Y = 4.5f;
        public const byte DEF_WF_BW = 15;
        public const uint DEF_WF_P1 = 2124529792u;
        public const uint DEF_WF_P2 = 2147365888u;
        public const uint DEF_WF_P3 = 882170688u;
        
        /* Private Constants */
        private const int MIN_SPACE_BETWEEN_TICKS_PX = 50;
        private const int LABEL_SIZE_PX = 50;
        private const int LABEL_MARGIN_PX = 8;
        
        /* Private Attributes */
        private bool enabled;
        /// <summary>
        /// Tick multipliers for log axes, ordered from densest to sparsest; LogScale relies on this
        /// order to pick the first set that fits.
        /// </summary>
        private List<double []> log_scale_factors;
        /// <summary>
        /// Linear tick steps are 1, 2 or 5 times a power of ten.
        /// </summary>
        private double[] lin_scale_factors;

        /// <summary>
        /// Initializes a new instance of the BassBoost class.
        /// </summary>
        public BassBoost()
        {
            log_scale_factors = new List<double[]>();
            log_scale_factors.Add( new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 } );
            log_scale_factors.Add( new double[] { 1, 2, 4, 6, 8 } );
            log_scale_factors.Add( new double[] { 1, 5 } );
            log_scale_factors.Add( new double[] { 1 } );
            lin_scale_factors = new double[] { 1, 2, 5 };

            // The factor tables are filled before InitializeComponent because property callbacks
            // raised while the markup loads can redraw the axes.
            InitializeComponent();
            
            // Clipping keeps labels and lines that fall outside the view range from painting
            // beyond the control.
            ClipToBounds = true;
            enabled = true;
        }

        /// <summary>
        /// Hides the interactive parts but keeps the background; a second call does nothing.
        /// </summary>
        public void DisableControl()
        {
            if (enabled) {
                enabled = false;
                
                GraphicBoard.Visibility = Visibility.Hidden;
                HoriSlideBar.Visibility = Visibility.Hidden;
                VertSlideBar.Visibility = Visibility.Hidden;
                Axes.Visibility = Visibility.Hidden;
                Reset.Visibility = Visibility.Hidden;
                BbDefault.Visibility = Visibility.Hidden;
            }
        }

        public void EnableControl()
        {
            if (!enabled)
            {
                enabled = true;
                
                GraphicBoard.Visibility = Visibility.Visible;
                HoriSlideBar.Visibility = Visibility.Visible;
                VertSlideBar.Visibility = Visibility.Visible;
                Axes.Visibility = Visibility.Visible;
                Reset.Visibility = Visibility.Visible;
                BbDefault.Visibility = Visibility.Visible;

            }
        }

        /// <summary>
        /// Draw the axes of the control
        /// </summary>
        /// <returns>0 on success, -1 otherwise.</returns>
        private int DrawControl ()
        {
            // Delete old axes
            Axes.Children.Clear();

            // check the x scale
            if (XLogScale)
            {
               
                // The tick spacing is computed from DisplayScreen's width, while the lines are
                // placed using the Axes grid's width.
                List<Double> tmp = LogScale(this.XMinView, this.XMaxView, DisplayScreen.ActualWidth);
                foreach ( Double ee in tmp )
                    DrawVertLogAxe(ee);                

            }
            else {
               
                List<Double> tmp = LinScale(this.XMinView, this.XMaxView, DisplayScreen.ActualWidth);
                foreach (Double ee in tmp)
                    DrawVertLinAxe(ee);                

            }
            
            // check the y scale
            if (YLogScale)
            {
                
                List<Double> tmp = LogScale(YMinView, YMaxView, DisplayScreen.ActualHeight);
                foreach (Double ee in tmp)
                    DrawHoriLogAxe(ee);

            }
            else
            {
                
                List<Double> tmp = LinScale(YMinView, YMaxView, DisplayScreen.ActualHeight);
                foreach (Double ee in tmp)
                    DrawHoriLinAxe(ee);

            }

            return 0;
        }

        /// <summary>
        /// Draws a linear horizontal graduation axe.
        /// </summary>
        /// <param name="val">The value of the axe.</param>
        /// <returns>0 on success, -1 on error.</returns>
        private int DrawHoriLinAxe(double val)
        {
            // Normalize the parameters
            double axe_height = Axes.ActualHeight;
            // Values are mapped with the view range, so YMaxView must differ from YMinView or the
            // scale divides by zero.
            double axe_range = (YMaxView - YMinView);

            // Compute the y position
            double y_pos = axe_height - (val - YMinView) * (axe_height / axe_range);

            // Create and draw the line
            Line l1 = new Line();

            l1.Y1 = y_pos;
            l1.Y2 = y_pos;
            l1.X1 = 0;
            l1.X2 = Axes.ActualWidth;

            SolidColorBrush brs = new SolidColorBrush();
            brs.Color = Colors.White;
            l1.StrokeThickness = 0.5;
            l1.Stroke = brs;

            // Lines go to the front of the child list so that labels, added at the end, draw over
            // them.
            Axes.Children.Insert(0, l1);

            // Draw the label
            this.DrawYLabel(val, y_pos);
            return 0;
        }

        /// <summary>
        /// Draws a linear vertical graduation axe.
        /// </summary>
        /// <param name="val">The value of the axe.</param>
        /// <returns>0 on success, -1 on error.</returns>
        private int DrawVertLinAxe(double val)
        {
            // Normalize the parameters
            double axe_width = Axes.ActualWidth;
            // XMaxView must differ from XMinView or the scale divides by zero.
            double axe_range = (XMaxView - XMinView);

            // Compute the x position
            double x_pos = (val - XMinView) * (axe_width / axe_range);

            // Create and draw the line
            Line l1 = new Line();

            l1.X1 = x_pos;
            l1.X2 = x_pos;
            l1.Y1 = 0;
            l1.Y2 = Axes.ActualHeight;

            SolidColorBrush brs = new SolidColorBrush();
            brs.Color = Colors.White;
            l1.StrokeThickness = 0.5;
            l1.Stroke = brs;

            Axes.Children.Insert(0, l1);

            // Draw the label
            this.DrawXLabel(val, x_pos);
            return 0;
        }

        /// <summary>
        /// Draws a semi-logarithmic horizontal graduation axe.
        /// </summary>
        /// <param name="val">The value of the axe.</param>
        /// <returns>0 on success, -1 on error.</returns>
        private int DrawHoriLogAxe(double val)
        {
            // Normalize the parameters
            double axe_height = Axes.ActualHeight;
            // Both view bounds must be positive on a log axis.
            double axe_range = (Math.Log10(YMaxView) - Math.Log10(YMinView));

            // Compute the y position
            double y_pos = axe_height - (Math.Log10(val) - Math.Log10(YMinView)) * (axe_height / axe_range);

            // Create and draw the line
            Line l1 = new Line();

            l1.Y1 = y_pos;
            l1.Y2 = y_pos;
            l1.X1 = 0;
            l1.X2 = Axes.ActualWidth;

            SolidColorBrush brs = new SolidColorBrush();
            brs.Color = Colors.White;
            l1.StrokeThickness = 0.5;
            l1.Stroke = brs;

            Axes.Children.Insert(0, l1);

            // Draw the label
            this.DrawYLabel(val, y_pos);
            return 0;
        }

        /// <summary>
        /// Draws a semi-logarithmic vertical graduation axe.
        /// </summary>
        /// <param name="val">The value of the axe.</param>
        /// <returns>0 on success, -1 on error.</returns>
        private int DrawVertLogAxe(double val)
        {
            // Normalize the parameters
            double axe_width = Axes.ActualWidth;
            // Both view bounds must be positive on a log axis.
            double axe_range = (Math.Log10(XMaxView) - Math.Log10(XMinView));

            // Compute the x position
            double x_pos = (Math.Log10(val) - Math.Log10(XMinView)) * (axe_width / axe_range);

            // Create and draw the line
            Line l1 = new Line();

            l1.X1 = x_pos;
            l1.X2 = x_pos;
            l1.Y1 = 0;
            l1.Y2 = Axes.ActualHeight;

            SolidColorBrush brs = new SolidColorBrush();
            brs.Color = Colors.White;
            l1.StrokeThickness = 0.5;
            l1.Stroke = brs;

            Axes.Children.Insert(0, l1);

            // Draw the label
            this.DrawXLabel(val, x_pos);
            return 0;
        }

        /// <summary>
        /// Returns the character string for the exponential representation
        /// of the given value.
        /// </summary>
        /// <param name="val">The value to parse.</param>
        /// <returns>The string parsed.</returns>
        private string ParseValue(double val)
        {
            string value;

            // compute the order of magnitude
            double mag = Math.Log10(Math.Abs(val));
            // parse the value
            if (mag > Double.NegativeInfinity && mag < -3)
            {
                value = val.ToString("E");
            }
            else if (mag >= 3 && mag < 6)
            {
                // Values from 1000 up to just under a million use a k suffix. Example: 2000 gives
                // "2k".
                value = (val / 1000).ToString() + "k";
            }
            else if (mag >= 6 && mag < 9)
            {
                value = (val / 1000000).ToString() + "M";
            }
            else if (mag >= 9)
            {
                value = val.ToString("E");
            }
            else
            {
                value = val.ToString();
            }
            return value;
        }

        /// <summary>
        /// Draws the label of the given vertical axe.
        /// </summary>
        /// <param name="val">The value of the axe.</param>
        /// <param name="pos">The position of the axe.</param>
        /// <returns>0 on success.</returns>
        private int DrawXLabel(double val, double pos)
        {
            // Parse the value
            string value = ParseValue(val);
            
            // Compute the margin and size of the text
            TextBlock t = new TextBlock();

            t.Text = value + XUom;
            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            t.TextAlignment = System.Windows.TextAlignment.Center;
            t.Measure(new Size(LABEL_SIZE_PX, LABEL_SIZE_PX));
            // The label is centred on the line by shifting it left by half its measured width.
            t.Margin = new Thickness(pos - t.DesiredSize.Width / 2, LABEL_MARGIN_PX, 0, 0);
            t.Background = new SolidColorBrush(this.BackColor);
            t.Foreground = new SolidColorBrush(Colors.White);

            Axes.Children.Add(t);
            return 0;
        }

        /// <summary>
        /// Draws the label of the given horizontal axe.
        /// </summary>
        /// <param name="val">The value of the axe.</param>
        /// <param name="pos">The position of the axe.</param>
        /// <returns>0 on success.</returns>
        private int DrawYLabel(double val, double pos)
        {
            // Parse the value
            string value = ParseValue(val);

            // Compute the margin and size of the text
            TextBlock t = new TextBlock();

            t.Text = value + YUom;
            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            t.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            t.TextAlignment = System.Windows.TextAlignment.Center;
            t.Measure(new Size(LABEL_SIZE_PX, LABEL_SIZE_PX));
            // The label is centred on the line by shifting it up by half its measured height.
            t.Margin = new Thickness(LABEL_MARGIN_PX, pos - t.DesiredSize.Height / 2, 0, 0);
            t.Background = new SolidColorBrush(this.BackColor);
            t.Foreground = new SolidColorBrush(Colors.White);

            Axes.Children.Add(t);
            return 0;
        }

        /// <summary>
        /// Returns the values in the given linear scale.
        /// </summary>
        /// <param name="Vinf">The lower bound.</param>
        /// <param name="Vsup">The greater bound.</param>
        /// <param name="size_in_px">Maximum width of the axe in pixel.</param>
        /// <returns>A vector containing the list of values.</returns>
        private List<Double> LinScale(double Vinf, double Vsup, double size_in_px)
        {
            int i, min_ind, max_ind, n_ticks, space_between_ticks;
            double value, v_start, v_stop;
            double range;

            // Number of ticks
            List<double> axe_values = new List<double>();
            // One tick per MIN_SPACE_BETWEEN_TICKS_PX of axis; an axis narrower than that gives
            // zero ticks, which makes the search below stop on its first pass.
            n_ticks = (int)Math.Truncate( size_in_px / MIN_SPACE_BETWEEN_TICKS_PX );

            // An empty view, such as equal high and low slider values, has no ticks; its range
            // would be log of zero and the decade search below would never end.
            if (Vsup <= Vinf)
            {
                return axe_values;
            }

            // Range of the values
            range = Math.Ceiling(Math.Log10(Math.Abs(Vsup - Vinf)));

            // Compute the lowest order
            do
            {
                // Lowers the decade until the view holds at least n_ticks whole steps of 10^range.
                // Example: a view of 0..1000 on 400 px gives n_ticks 8; 10^3 fits once, 10^2 fits
                // ten times, so range settles at 2.
                space_between_ticks = (int)((Vsup - Vinf) / Math.Pow(10, range));
                if (space_between_ticks < n_ticks)
                {
                    range = range - 1;
                }
            } while (space_between_ticks < n_ticks);
            // Compute the max and min values

            v_start = Math.Pow(10, range);
            // Widens the step by 1, 2 or 5 times the decade and keeps the first one that gives no
            // more than n_ticks steps. In the 0..1000 example, step 100 gives 10 steps and step
            // 200 gives 5, so the step is 200.
            for (i = 0; i < lin_scale_factors.Length; i++)
            {
                space_between_ticks = (int)((Vsup - Vinf) / (lin_scale_factors[i] * v_start));
                if (space_between_ticks <= n_ticks)
                {
                    break;
                }
            }
            // If even five times the decade is too dense, the step falls back to the next whole
            // decade.
            if (space_between_ticks > n_ticks)
            {
                v_stop = Math.Pow(10, range + 1);
            }
            else
            {
                v_stop = lin_scale_factors[i] * Math.Pow(10, range);
            }

            // Ticks are whole multiples of the step strictly inside the view, so an edge that sits
            // exactly on a multiple is skipped.
            min_ind = (int)Math.Ceiling(Vinf / v_stop);
            if (min_ind * v_stop == Vinf)
            {
                min_ind = min_ind + 1;
            }
            // With the example step of 200 over 0..1000 this gives ticks at 200, 400, 600 and 800.
            max_ind = (int)Math.Floor(Vsup / v_stop);
            if (max_ind * v_stop == Vsup)
            {
                max_ind = max_ind - 1;
            }

            // Set the axe values
            for (i = min_ind; i <= max_ind; i++)
            {
                // Set the output value
                value = v_stop * i;
                axe_values.Add(value);

            }  // end for

            return axe_values;
        }

        /// <summary>
        /// Returns the values in the given semi-logarithmic scale.
        /// </summary>
        /// <param name="Vinf">The lower bound.</param>
        /// <param name="Vsup">The greater bound.</param>
        /// <param name="size_in_px">Maximum width of the axe in pixel.</param>
        /// <returns>A vector containing the list of values.</returns>
        private List<Double> LogScale(double Vinf, double Vsup, double size_in_px)
        {
            int i, j;
            double v_start;
            double v_val;
            int n_ticks;
            double range;
            bool found;
            bool stop;
            List<double> axe_values = new List<double>();

            // Number of ticks
            n_ticks = (int)Math.Truncate( size_in_px / MIN_SPACE_BETWEEN_TICKS_PX );

            // Range of the values
            v_start = Math.Floor(Math.Log10(Vinf));
            range = Math.Ceiling(Math.Log10(Vsup));

            // Compute the lowest order
            i = 0;
            found = false;
            while (!found && i < log_scale_factors.Count)
            {
                // Picks the densest factor set whose ticks per decade times the decades spanned
                // stays below n_ticks. Example: 20..20000 spans 3 decades; with the full 1..9 set
                // that is 27 ticks, so on a 600 px axis (12 ticks) the 1,2,4,6,8 set with 15 ticks
                // is also too many and the 1,5 set with 6 ticks is chosen.
                if ((int)((Math.Log10(Vsup) - Math.Log10(Vinf)) / (1.0d / log_scale_factors[i].Length)) < n_ticks)
                {
                    found = true;
                }
                else
                {
                    i++;
                }
            }
            if (!found)
            {
                // When no set is sparse enough, the single-factor set gives one tick per decade.
                j = log_scale_factors.Count - 1;
            }
            else
            {
                j = i;
            }

            // Compute the axe values
            stop = false;
            i = 0;
            // Counting starts from the decade of the lower bound; candidates below Vinf are
            // stepped over, and the first candidate at or above Vsup ends the walk.
            v_start = Math.Floor(Math.Log10(Vinf));
            while (!stop)
            {
                v_val = log_scale_factors[j][i] * Math.Pow(10, v_start);

                // Only values strictly inside the view become ticks, so bounds that are exact
                // powers of ten get no line of their own.
                if (Vinf < v_val && v_val < Vsup )
                {
                    axe_values.Add(v_val);
                    i++;
                    if (i >= log_scale_factors[j].Length)
                    {
                        i = 0;
                        v_start = v_start + 1;
                    }
                }
                else if (v_val >= Vsup)
                {
                    stop = true;
                }
                else
                {
                    i = i + 1;
                    if (i >= log_scale_factors[j].Length)
                    {
                        i = 0;
                        v_start = v_start + 1;
                    }
                }
            } // end while

            return axe_values;
        }

        private void Reset_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A reset is ignored while either slider is being dragged, so a release that ends a
            // drag is not taken as a click.
            if (HoriSlideBar.movement_type == 0 && VertSlideBar.movement_type == 0)
            {
                HoriSlideBar.Hi = DefaultValues.DEFAULT_XBAR_HI_VALUE;
                HoriSlideBar.Lo = DefaultValues.DEFAULT_XBAR_LO_VALUE;
                VertSlideBar.Hi = DefaultValues.DEFAULT_YBAR_HI_VALUE;
                VertSlideBar.Lo = DefaultValues.DEFAULT_YBAR_LO_VALUE;
            }
        }

        private void LayoutRoot_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            DrawControl();
        }

        /// Event raised when mouse move on the user control
        private void BassBoostCtrl_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            HoriSlideBar.OwnMouseMove(e);
            VertSlideBar.OwnMouseMove(e);
            // Sliders get the mouse first; the graph sees the move only when no slider drag is
            // active.
            if (HoriSlideBar.movement_type == 0 && VertSlideBar.movement_type == 0)
            {
                GraphicBoard.OwnMouseMove(e);
            }
        }

        /// Event raised when mouse left up on the user control
        private void BassBoostCtrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (HoriSlideBar.movement_type == 0 && VertSlideBar.movement_type == 0)
            {
                GraphicBoard.OwnMouseLeftButtonUp(e);
            }
        }

        private void VertSlideBar_VSlideValueChange(object sender, VSlideValueChangedEventArgs e)
        {
            if (YLogScale)
            {
                // The board keeps the slider values in log units, while the control's view
                // properties hold real values, so only the latter go through Pow.
                YMaxView = Math.Pow(10, e.Hi);
                YMinView = Math.Pow(10, e.Lo);
            }
            else
            {
                YMaxView = e.Hi;
                YMinView = e.Lo;
            }                
            GraphicBoard.YMaxView = e.Hi;
            GraphicBoard.YMinView = e.Lo;
        }

        private void HoriSlideBar_HSlideValueChange(object sender, HSlideValueChangedEventArgs e)
        {
            if (XLogScale)
            {
                // As for the vertical slider: real values go to the view properties, slider units
                // go to the board.
                XMaxView = Math.Pow(10, e.Hi);
                XMinView = Math.Pow(10, e.Lo);
            }
            else
            {
                XMaxView = e.Hi;
                XMinView = e.Lo;
            }
                
            GraphicBoard.XMaxView = e.Hi;
            GraphicBoard.XMinView = e.Lo;
        }

        private void GraphicBoard_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!GraphicBoard.IsFocused)
            {
                GraphicBoard.Focus();
            }
        }

        private void BassBoostCtrl_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            GraphicBoard.RaiseMouseWheel(e);
        }

        private void GraphicBoard_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Left:
                    // Control gives a tenth of the normal horizontal step.
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        GraphicBoard.MoveSelectedPinpoint(-0.005, 0);
                    }
                    else
                    {
                        GraphicBoard.MoveSelectedPinpoint(-0.05, 0);
                    }
                    e.Handled = true;
                    break;
                case Key.Right:
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        GraphicBoard.MoveSelectedPinpoint(0.005, 0);
                    }
                    else
                    {
                        GraphicBoard.MoveSelectedPinpoint(0.05, 0);
                    }
                    e.Handled = true;
                    break;

                case Key.Up:
                    GraphicBoard.MoveSelectedPinpoint(0, 0.5);
                    e.Handled = true;
                    break;
                case Key.Down:
                    GraphicBoard.MoveSelectedPinpoint(0, -0.5);
                    e.Handled = true;
                    break;
                case Key.Space:
                    GraphicBoard.SelectNextPinpoint();
                    e.Handled = true;
                    break;
                case Key.Delete:
                    GraphicBoard.RemoveSelectedPinpoint();
                    GraphicBoard.WritePinpointInfo(null);
                    e.Handled = true;
                    break;
                case Key.Escape:
                    GraphicBoard.WritePinpointInfo(null);
                    // Escape clears the info text but leaves the key unhandled so it can still
                    // reach the host.
                    break;
                case Key.Add:
                case Key.OemPlus:
                    GraphicBoard.ResizeSelectedPinpoint(1);
                    e.Handled = true;
                    break;

                case Key.Subtract:
                case Key.OemMinus:
                    GraphicBoard.ResizeSelectedPinpoint(-1);
                    e.Handled = true;
                    break;


                default:
                    break;
            }
        }

        private void DisplayScreen_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!DisplayScreen.IsFocused)
            {
                DisplayScreen.Focus();
            }
        }

        /// <summary>
        /// Loads the given configuration in the graphical bass-boost equalizer.
        /// </summary>
        /// <param name="pp">A Pinpoint object containing the Pinpoint to be loaded.</param>
        /// <returns>0 on success, -1 on error.</returns>
        public int LoadSettings(Pinpoint pp)
        {
            
            // When the board rejects the settings, no event is raised.
            if ( GraphicBoard.LoadEqualizer(pp) != 0 )
                return -1;

            if (EqualizerEvent != null)
            {
                // Pinpoint slots beyond eq_pinpoints.Count are left as EqSettingsEventArgs creates
                // them.
                EqSettingsEventArgs e = new EqSettingsEventArgs(this.MaxFilters, this.MaxPinpoints);
                e.retval = 0;
                e.msgtype = 0;

                for (int i = 0; i < GraphicBoard.Nfilters; i++) 
                {
                    var earr = GraphicBoard.eq_filters[i].GetFilterParameters();
                    e.SetFilterParams(i, GraphicBoard.eq_filters[i].GetFilterType(), earr[0], earr[1], earr[2]);
                }
                for (int i = 0; i < GraphicBoard.eq_pinpoints.Count; i++)
                {
                    e.Pinpoints[i].Position.X = GraphicBoard.eq_pinpoints[i].Position.X;
                    e.Pinpoints[i].Position.Y = GraphicBoard.eq_pinpoints[i].Position.Y;
                    e.Pinpoints[i].Bandwidth = GraphicBoard.eq_pinpoints[i].Bandwidth;
                    e.Pinpoints[i].PinpointType = DEF_TYPE;
                }
                EqualizerEvent(this, e);
            }

            return 0;
        }

        private void GraphicBoard_SynthesisEvent(object sender, SynthesisEventArgs e)
        {
            if (EqualizerEvent != null)
            {
                EqSettingsEventArgs eEvent = new EqSettingsEventArgs(this.MaxFilters, this.MaxPinpoints);
                eEvent.retval = e.retval;
                eEvent.msgtype = e.msgtype;

                for (int i = 0; i < GraphicBoard.Nfilters; i++)
                {
                    var earr = GraphicBoard.eq_filters[i].GetFilterParameters();
                    // Unlike LoadSettings, the filter type sent here is always DEF_TYPE.
                    eEvent.SetFilterParams(i, DEF_TYPE, earr[0], earr[1], earr[2]);
                }
                for (int i = 0; i < GraphicBoard.eq_pinpoints.Count; i++)
                {
                    eEvent.Pinpoints[i].Position.X = GraphicBoard.eq_pinpoints[i].Position.X;
                    eEvent.Pinpoints[i].Position.Y = GraphicBoard.eq_pinpoints[i].Position.Y;
                    eEvent.Pinpoints[i].Bandwidth = GraphicBoard.eq_pinpoints[i].Bandwidth;
                    eEvent.Pinpoints[i].PinpointType = DEF_TYPE;
                }
                EqualizerEvent(this, eEvent);
            }
        }

        private void BbDefault_Click(object sender, RoutedEventArgs e)
        {
            // Tag must hold a boxed int or this cast throws; 0 selects the DEF_SB preset and any
            // other value the DEF_WF preset.
            if ((int)this.Tag == 0)
            {
                GraphicBoard.LoadEqualizer(new Pinpoint(BassBoost.DEF_SB_X, BassBoost.DEF_SB_Y, BassBoost.DEF_SB_BW,
                                            BassBoost.DEF_TYPE));
            }
            else
            {
                GraphicBoard.LoadEqualizer(new Pinpoint(BassBoost.DEF_WF_X, BassBoost.DEF_WF_Y, BassBoost.DEF_WF_BW,
                                            BassBoost.DEF_TYPE));
            }
            
            if (EqualizerEvent != null)
            {
                EqSettingsEventArgs eEvent = new EqSettingsEventArgs(this.MaxFilters, this.MaxPinpoints);
                eEvent.retval = 0;
                // msgtype 1 tells the host that the defaults were loaded, while LoadSettings sends
                // 0.
                eEvent.msgtype = 1;

                for (int i = 0; i < GraphicBoard.Nfilters; i++)
                {
                    var earr = GraphicBoard.eq_filters[i].GetFilterParameters();
                    eEvent.SetFilterParams(i, DEF_TYPE, earr[0], earr[1], earr[2]);
                }
                for (int i = 0; i < GraphicBoard.eq_pinpoints.Count; i++)
                {
                    eEvent.Pinpoints[i].Position.X = GraphicBoard.eq_pinpoints[i].Position.X;
                    eEvent.Pinpoints[i].Position.Y = GraphicBoard.eq_pinpoints[i].Position.Y;
                    eEvent.Pinpoints[i].Bandwidth = GraphicBoard.eq_pinpoints[i].Bandwidth;
                    eEvent.Pinpoints[i].PinpointType = DEF_TYPE;
                }
                EqualizerEvent(this, eEvent);
            }
        }

    }


}
