/*
 * Draws one equalizer point as a circle whose centre colour follows its state, and keeps that
 * state in WPF dependency properties so it can be bound and styled. Most properties register a
 * change callback that calls DrawControl, so changing a colour, the drag or selection flag, the
 * bandwidth or a boundary flag repaints the ellipse PART_fill at once. Position, OwnMouseOver and
 * InfoText only store values and never trigger a repaint. The bandwidth is held as a byte index
 * and turned into a value through the DefaultValues table, and an index outside the allowed range
 * falls back to the default entry.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DraggingEqualizerCtrl
{
    /// <summary>
    /// EqPinpoint.xaml の相互作用ロジック
    /// </summary>
    public partial class EqPinpoint : UserControl
    {
        static public double DEFCTRLWDT = 0.25;
        /// <summary>
        /// DesignHeight and DesignWidth hold the same 16 by 16 size as the XAML design size; they
        /// are public and writable, so other code can change them.
        /// </summary>
        static public double DesignHeight = 16.0;
        static public double DesignWidth = 16.0;
        public EqPinpoint()
        {
            // InitializeComponent must run first: it creates PART_fill, and the Bandwidth
            // assignment below fires BandwidthChanged, which paints that ellipse.
            InitializeComponent();
            // Both boundary flags are set to their registered default of false, so WPF sees no
            // change in value and their callbacks do not fire here.
            IsLeftBoundary = false;
            IsRightBoundary = false;
            Bandwidth = DefaultValues.DEFAULT_EQ_BANDWIDTH;

        }
        /// <summary>
        /// Builds a radial brush that runs from a state colour at the centre to black at the rim
        /// and assigns it to PART_fill. The drag colour wins over the selection colour, which wins
        /// over the plain fill colour.
        /// </summary>
        public void DrawControl(EqPinpoint instance)
        {
            RadialGradientBrush rgb = new RadialGradientBrush();
            if (IsDragged)
                rgb.GradientStops.Add(new GradientStop(DragColor, 0.000));
            else if (IsSelected)
                rgb.GradientStops.Add(new GradientStop(SelectColor, 0.000));
            else
                rgb.GradientStops.Add(new GradientStop(FillColor, 0.000));

            // The outer stop is always black, so with the default Transparent colours the point
            // shows as a clear centre fading to a black edge.
            rgb.GradientStops.Add(new GradientStop(Colors.Black, 1.000));
            rgb.Opacity = 1.0;
            PART_fill.Fill = rgb;
        }

        #region DependencyPropertyRegister
        /// <summary>
        /// FillColor, SelectColor and DragColor all default to Transparent and repaint on change,
        /// but only the one that matches the current drag or selection state is visible.
        /// </summary>
        public static DependencyProperty FillColorProperty =
            DependencyProperty.Register(
                "FillColor", typeof(Color), typeof(EqPinpoint),
                new FrameworkPropertyMetadata(Colors.Transparent,
                    new PropertyChangedCallback(FillColorChanged)));
        public Color FillColor
        {
            get { return (Color)GetValue(FillColorProperty); }
            set { SetValue(FillColorProperty, value); }
        }
        /// <summary>
        /// Every change callback in this class follows this pattern: cast the sender back to
        /// EqPinpoint and repaint it with the current property values.
        /// </summary>
        static void FillColorChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as EqPinpoint).DrawControl(d as EqPinpoint);
        }
        public static DependencyProperty SelectColorProperty =
            DependencyProperty.Register(
                "SelectColor", typeof(Color), typeof(EqPinpoint),
                new FrameworkPropertyMetadata(Colors.Transparent,
                    new PropertyChangedCallback(SelectColorChanged)));
        public Color SelectColor
        {
            get { return (Color)GetValue(SelectColorProperty); }
            set { SetValue(SelectColorProperty, value); }
        }
        static void SelectColorChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as EqPinpoint).DrawControl(d as EqPinpoint);
        }
        public static DependencyProperty DragColorProperty =
            DependencyProperty.Register(
                "DragColor", typeof(Color), typeof(EqPinpoint),
                new FrameworkPropertyMetadata(Colors.Transparent,
                    new PropertyChangedCallback(DragColorChanged)));
        public Color DragColor
        {
            get { return (Color)GetValue(DragColorProperty); }
            set { SetValue(DragColorProperty, value); }
        }
        static void DragColorChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as EqPinpoint).DrawControl(d as EqPinpoint);
        }
        /// <summary>
        /// Position has no change callback, so setting it never repaints the control.
        /// </summary>
        public static DependencyProperty PositionProperty =
            DependencyProperty.Register(
                "Position", typeof(Point), typeof(EqPinpoint),
                new FrameworkPropertyMetadata(default(Point)));
        public Point Position
        {
            get { return (Point)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }
        /// <summary>
        /// Setting IsDragged or IsSelected switches the centre colour through DrawControl; while
        /// both are true, the drag colour is shown.
        /// </summary>
        public static DependencyProperty IsDraggedProperty =
            DependencyProperty.Register(
                "IsDragged", typeof(bool), typeof(EqPinpoint),
                new FrameworkPropertyMetadata(
                    false,
                    new PropertyChangedCallback(IsDraggedChanged)));
        public bool IsDragged
        {
            get { return (bool)GetValue(IsDraggedProperty); }
            set { SetValue(IsDraggedProperty, value); }
        }
        static void IsDraggedChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as EqPinpoint).DrawControl(d as EqPinpoint);
        }
        public static DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(
                "IsSelected", typeof(bool), typeof(EqPinpoint),
                new FrameworkPropertyMetadata(
                    false,
                    new PropertyChangedCallback(IsSelectedChanged)));
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }
        static void IsSelectedChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as EqPinpoint).DrawControl(d as EqPinpoint);
        }
        /// <summary>
        /// Bandwidth is a byte index into DefaultValues.EQ_BANDWIDTH_VALUES, not the bandwidth
        /// itself. Its registered default is the byte default 0, and the constructor replaces it
        /// with DefaultValues.DEFAULT_EQ_BANDWIDTH.
        /// </summary>
        public static DependencyProperty BandwidthProperty =
            DependencyProperty.Register(
                "Bandwidth", typeof(byte), typeof(EqPinpoint),
                new FrameworkPropertyMetadata(
                    new PropertyChangedCallback(BandwidthChanged)));
        public byte Bandwidth
        {
            get { return (byte)GetValue(BandwidthProperty); }
            set { SetValue(BandwidthProperty, value); }
        }
        /// <summary>
        /// Returns the table value when the stored index lies inside the inclusive DefaultValues
        /// minimum and maximum. Otherwise it returns the entry at the default index, so an
        /// out-of-range byte never indexes the table directly.
        /// </summary>
        public double GetBandwidth()
        {
            if (DefaultValues.DEFAULT_MIN_EQ_BANDWIDTH <= Bandwidth &&
                Bandwidth <= DefaultValues.DEFAULT_MAX_EQ_BANDWIDTH)
                return DefaultValues.EQ_BANDWIDTH_VALUES[Bandwidth];
            return DefaultValues.EQ_BANDWIDTH_VALUES[DefaultValues.DEFAULT_EQ_BANDWIDTH];
        }
        /// <summary>
        /// Static form of the same lookup, for an index that belongs to no control, with the same
        /// inclusive range check and the same default fallback.
        /// </summary>
        static public double GetBandwidth(byte bw)
        {
            if (DefaultValues.DEFAULT_MIN_EQ_BANDWIDTH <= bw &&
                bw <= DefaultValues.DEFAULT_MAX_EQ_BANDWIDTH)
                return DefaultValues.EQ_BANDWIDTH_VALUES[bw];
            return DefaultValues.EQ_BANDWIDTH_VALUES[DefaultValues.DEFAULT_EQ_BANDWIDTH];
        }
        /// <summary>
        /// DrawControl does not use the bandwidth when it picks colours, but a change still
        /// repaints the point.
        /// </summary>
        static void BandwidthChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as EqPinpoint).DrawControl(d as EqPinpoint);
        }
        /// <summary>
        /// IsLeftBoundary and IsRightBoundary only trigger a repaint; DrawControl does not read
        /// them, so they do not change how the point looks.
        /// </summary>
        public static DependencyProperty IsLeftBoundaryProperty =
            DependencyProperty.Register(
                "IsLeftBoundary", typeof(bool), typeof(EqPinpoint),
                new FrameworkPropertyMetadata(
                    false,
                    new PropertyChangedCallback(IsLeftBoundaryChanged)));
        public bool IsLeftBoundary
        {
            get { return (bool)GetValue(IsLeftBoundaryProperty); }
            set { SetValue(IsLeftBoundaryProperty, value); }
        }
        static void IsLeftBoundaryChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as EqPinpoint).DrawControl(d as EqPinpoint);
        }
        public static DependencyProperty IsRightBoundaryProperty =
            DependencyProperty.Register(
                "IsRightBoundary", typeof(bool), typeof(EqPinpoint),
                new FrameworkPropertyMetadata(
                    false,
                    new PropertyChangedCallback(IsRightBoundaryChanged)));
        public bool IsRightBoundary
        {
            get { return (bool)GetValue(IsRightBoundaryProperty); }
            set { SetValue(IsRightBoundaryProperty, value); }
        }
        static void IsRightBoundaryChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as EqPinpoint).DrawControl(d as EqPinpoint);
        }
        #endregion
        #region BehaviorRelatedImplementation
        /// <summary>
        /// Sets OwnMouseOver on entry and clears it on leave. The flag has no change callback, so
        /// hovering does not repaint the point.
        /// </summary>
        protected override void OnMouseEnter(
            System.Windows.Input.MouseEventArgs e)
        {
            OwnMouseOver = true;
            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(
            System.Windows.Input.MouseEventArgs e)
        {
            OwnMouseOver = false;
            base.OnMouseLeave(e);
        }
        /// <summary>
        /// OwnMouseOver is separate from the built-in IsMouseOver; in this class it is written only
        /// by the two mouse handlers above.
        /// </summary>
        public static DependencyProperty OwnMouseOverProperty =
            DependencyProperty.Register(
                "OwnMouseOver", typeof(bool), typeof(EqPinpoint),
                new FrameworkPropertyMetadata(false));
        public bool OwnMouseOver
        {
            get { return (bool)GetValue(OwnMouseOverProperty); }
            set { SetValue(OwnMouseOverProperty, value); }
        }
        #endregion
        #region PopupMessage
        /// <summary>
        /// InfoText defaults to an empty string. Its change callback does nothing, so the text is
        /// only stored for whoever reads the property.
        /// </summary>
        public static DependencyProperty InfoTextProperty =
            DependencyProperty.Register(
                "InfoText",
                typeof(string),
                typeof(EqPinpoint),
                new FrameworkPropertyMetadata(
                    string.Empty, new PropertyChangedCallback(InfoTextChanged)));
        public string InfoText
        {
            get
            {
                return (string)GetValue(InfoTextProperty);
            }
            set
            {
                SetValue(InfoTextProperty, value);
            }
        }
        static void InfoTextChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion
    }
}
