/*
 * The graph both the equalizer (DraggingEqualizer) and the bass-boost control (BassBoost) draw
 * on. X is log10 Hz, Y is dB, in the units of the slide bars. It holds the editable pinpoints
 * (EqPinpoint, type kept in Tag: 0 peak, 1 low shelf, 2 high shelf), rebuilds the filters from
 * them (EqDesign) and raises SynthesisEvent: msgtype 0 while a pinpoint is dragged, 1 when an
 * edit is finished. It also draws the crossover curves set by SetCrossover, the extra channels'
 * curves and, when ShowGrid is set, its own grid. The parent forwards mouse moves and releases
 * (OwnMouseMove, OwnMouseLeftButtonUp) and the wheel (RaiseMouseWheel).
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using TelteZo;

namespace DraggingEqualizerCtrl
{
    public class DrawingBoard : Canvas
    {
        public delegate void SynthesisEventHandler(object sender, SynthesisEventArgs e);
        /// <summary>
        /// Raised only by Changed, after the filters are rebuilt; LoadEqualizer and the property
        /// setters never raise it.
        /// </summary>
        public event SynthesisEventHandler SynthesisEvent;

        /// <summary>
        /// Filters for slots 0..Nfilters-1, rebuilt from eq_pinpoints by every Synthesize and read
        /// directly by DraggingEqualizer.FireEqualizerEvent.
        /// </summary>
        public EqFilter[] eq_filters;
        /// <summary>
        /// List order is filter slot order: the i-th pinpoint becomes eq_filters[i]. Selection and
        /// drag state live on the EqPinpoint objects themselves.
        /// </summary>
        public List<EqPinpoint> eq_pinpoints = new List<EqPinpoint>();

        private int nfilters;
        /// <summary>
        /// Hard limits for pinpoint positions, and every placement is clamped to them; setting them
        /// through XMin and its siblings does not move existing pinpoints.
        /// </summary>
        private double xmin = DefaultValues.DEFAULT_XBAR_MIN_VALUE, xmax = DefaultValues.DEFAULT_XBAR_MAX_VALUE;
        private double ymin = DefaultValues.DEFAULT_YBAR_MIN_VALUE, ymax = DefaultValues.DEFAULT_YBAR_MAX_VALUE;
        /// <summary>
        /// The visible window: ToPx, ToPy and the mouse mapping use these values, not the hard
        /// limits.
        /// </summary>
        private double xminv = DefaultValues.DEFAULT_XBAR_LO_VALUE, xmaxv = DefaultValues.DEFAULT_XBAR_HI_VALUE;
        private double yminv = DefaultValues.DEFAULT_YBAR_LO_VALUE, ymaxv = DefaultValues.DEFAULT_YBAR_HI_VALUE;
        private int view_mode = 1;
        private bool show_grid;
        /// <summary>
        /// The pinpoint held by the left button, from mouse down until release; null otherwise.
        /// </summary>
        private EqPinpoint dragged;
        private TextBlock info = new TextBlock { Foreground = Brushes.White, IsHitTestVisible = false };
        /// <summary>
        /// Slot 0 is the main channel and slots 1..3 are the extra channels; extra_eq[k-1] pairs
        /// with xo[k], and curve_colors[k] colours both.
        /// </summary>
        private FilterParams[] xo = new FilterParams[4];
        private Pinpoint[][] extra_eq = new Pinpoint[3][];
        private static readonly Color[] curve_colors = { Colors.DodgerBlue, Colors.LimeGreen, Colors.Violet, Colors.Gold };

        public DrawingBoard()
        {
            Background = Brushes.Transparent;
            ClipToBounds = true;
            Focusable = true;
            // Npinpoints is set before Nfilters because the Nfilters setter synthesizes, which
            // gives eq_filters flat filters for the empty list so that Redraw has something to
            // draw.
            Npinpoints = DefaultValues.PINPOINTS;
            Nfilters = DefaultValues.BANK_FILTERS;
            // ActualWidth and ActualHeight are 0 until layout, and Redraw draws nothing then; this
            // handler repaints once a size exists and again on each resize.
            SizeChanged += (s, e) => Redraw();
        }

        public int Nfilters { get { return nfilters; } set { nfilters = value; Synthesize(); } }
        public int Npinpoints { get; set; }
        public double XMin { set { xmin = value; } }
        public double XMax { set { xmax = value; } }
        public double YMin { set { ymin = value; } }
        public double YMax { set { ymax = value; } }
        public double XMinView { set { xminv = value; Redraw(); } }
        public double XMaxView { set { xmaxv = value; Redraw(); } }
        public double YMinView { set { yminv = value; Redraw(); } }
        public double YMaxView { set { ymaxv = value; Redraw(); } }
        /// <summary>0 crossover only, 1 crossover + equalizer (and their sum), 2 equalizer.</summary>
        public int ViewMode { get { return view_mode; } set { view_mode = value; Redraw(); } }
        public bool ShowGrid { set { show_grid = value; Redraw(); } }

        /// <summary>
        /// Example: a view of 1.3..4.3 on a 600 px board puts x = 3 (1 kHz) at (3 - 1.3) * 600 / 3
        /// = 340 px.
        /// </summary>
        private double ToPx(double x) { return (x - xminv) * ActualWidth / (xmaxv - xminv); }
        /// <summary>
        /// Y grows upward. With a view of -12..12 dB on 240 px, y = 6 maps to 240 - 18 * 240 / 24 =
        /// 60 px from the top.
        /// </summary>
        private double ToPy(double y) { return ActualHeight - (y - yminv) * ActualHeight / (ymaxv - yminv); }

        #region Pinpoints
        private EqPinpoint AddPinpoint(double x, double y, byte bw, sbyte type)
        {
            // Tag holds the type as a boxed sbyte. ToPinpoint and RemoveSelectedPinpoint unbox it
            // as sbyte, so any other type stored there would throw.
            EqPinpoint p = new EqPinpoint { Width = EqPinpoint.DesignWidth, Height = EqPinpoint.DesignHeight, Tag = type, Bandwidth = bw,
                FillColor = Colors.Orange, SelectColor = Colors.Yellow, DragColor = Colors.Red };
            p.Position = new Point(Clamp(x, xmin, xmax), Clamp(y, ymin, ymax));
            eq_pinpoints.Add(p);
            return p;
        }

        private static double Clamp(double v, double lo, double hi) { return Math.Max(lo, Math.Min(hi, v)); }

        private EqPinpoint Selected { get { return eq_pinpoints.Find(p => p.IsSelected); } }

        private void Select(EqPinpoint sel)
        {
            // At most one pinpoint stays selected (none when sel is null), and the info text
            // follows the selection.
            foreach (EqPinpoint p in eq_pinpoints) p.IsSelected = p == sel;
            WritePinpointInfo(sel);
        }

        /// <summary>Replaces the pinpoints by the used ones of pps (type != -1).</summary>
        public int LoadEqualizer(params Pinpoint[] pps)
        {
            // A null array leaves the pinpoints as they were and returns -1.
            if (pps == null) return -1;
            eq_pinpoints.Clear();
            // Cleared so that a drag in progress does not keep moving an object that is no longer
            // in the list.
            dragged = null;
            foreach (Pinpoint p in pps)
                if (p != null && p.PinpointType != -1 && eq_pinpoints.Count < Npinpoints)
                    AddPinpoint(p.Position.X, p.Position.Y, p.Bandwidth, p.PinpointType);
            WritePinpointInfo(null);
            // Rebuilds the filters and redraws, but raises no SynthesisEvent.
            Synthesize();
            return 0;
        }

        /// <summary>The pinpoints as device Pinpoint objects (new objects).</summary>
        public Pinpoint ToPinpoint(int i)
        {
            EqPinpoint p = eq_pinpoints[i];
            return new Pinpoint((float)p.Position.X, (float)p.Position.Y, p.Bandwidth, (sbyte)p.Tag);
        }

        private void Synthesize()
        {
            // Every pinpoint is passed; CreateFilters fills the first nfilters slots in list order
            // and pads the rest with flat peaks.
            Pinpoint[] pps = new Pinpoint[eq_pinpoints.Count];
            for (int i = 0; i < pps.Length; i++) pps[i] = ToPinpoint(i);
            eq_filters = EqDesign.CreateFilters(pps, nfilters);
            Redraw();
        }

        private void Changed(int msgtype)
        {
            // The filters are rebuilt first, so SynthesisEvent handlers read eq_filters that
            // already match the pinpoints.
            Synthesize();
            WritePinpointInfo(Selected);
            if (SynthesisEvent != null)
                SynthesisEvent(this, new SynthesisEventArgs { msgtype = msgtype });
        }

        public void MoveSelectedPinpoint(double dx, double dy)
        {
            EqPinpoint p = Selected;
            if (p == null) return;
            // dx and dy are in graph units (log10 Hz, dB). The result is clamped to the hard
            // limits and reported as a finished edit (1).
            p.Position = new Point(Clamp(p.Position.X + dx, xmin, xmax), Clamp(p.Position.Y + dy, ymin, ymax));
            Changed(1);
        }

        public void SelectNextPinpoint()
        {
            if (eq_pinpoints.Count == 0) return;
            // IndexOf(null) is -1, so with nothing selected this selects index 0; after the last
            // pinpoint it wraps to 0.
            Select(eq_pinpoints[(eq_pinpoints.IndexOf(Selected) + 1) % eq_pinpoints.Count]);
        }

        /// <summary>Removes the selected peaking pinpoint; a shelf is reset to 0 dB instead.</summary>
        public void RemoveSelectedPinpoint()
        {
            EqPinpoint p = Selected;
            if (p == null) return;
            // A shelf stays at its frequency with gain 0, which CreateFilter turns into a flat
            // filter, so the shelf pinpoint remains on the board.
            if ((sbyte)p.Tag == 0) eq_pinpoints.Remove(p);
            else p.Position = new Point(p.Position.X, 0);
            Changed(1);
        }

        public void ResizeSelectedPinpoint(int step)
        {
            EqPinpoint p = Selected;
            if (p == null) return;
            // Clamped before the byte cast, so a step below the minimum or above the maximum stays
            // at the bound.
            p.Bandwidth = (byte)Clamp(p.Bandwidth + step, DefaultValues.DEFAULT_MIN_EQ_BANDWIDTH, DefaultValues.DEFAULT_MAX_EQ_BANDWIDTH);
            Changed(1);
        }

        /// <summary>Shows frequency, gain and bandwidth of pp at its place; null hides it.</summary>
        public void WritePinpointInfo(EqPinpoint pp)
        {
            info.Visibility = pp == null ? Visibility.Hidden : Visibility.Visible;
            if (pp == null) return;
            // x is log10 Hz, so x = 3 shows as 1000 Hz.
            info.Text = string.Format("{0:0} Hz  {1:0.0} dB  {2:0.00} oct", Math.Pow(10, pp.Position.X), pp.Position.Y,
                EqDesign.BandwidthOctaves(pp.Bandwidth));
            // Placed 10 px right of the point but no further right than 150 px from the right
            // edge, and 24 px above the point but never above the top.
            SetLeft(info, Math.Min(ToPx(pp.Position.X) + 10, Math.Max(0, ActualWidth - 150)));
            SetTop(info, Math.Max(0, ToPy(pp.Position.Y) - 24));
        }
        #endregion

        #region Mouse
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // In crossover-only mode no pinpoints are drawn, so clicks edit nothing.
            if (view_mode == 0) return;
            // IsMouseOver picks an existing pinpoint under the cursor, and the first match in list
            // order wins.
            dragged = eq_pinpoints.Find(p => p.IsMouseOver);
            if (dragged == null && eq_pinpoints.Count < Npinpoints)
            {
                Point m = e.GetPosition(this);
                // This is the inverse of ToPx and ToPy: in the 600 px example, m.X = 340 gives 1.3
                // + 340 * 3 / 600 = 3.0. The new point is a peak with the default bandwidth.
                dragged = AddPinpoint(xminv + m.X * (xmaxv - xminv) / ActualWidth,
                    yminv + (ActualHeight - m.Y) * (ymaxv - yminv) / ActualHeight, DefaultValues.DEFAULT_EQ_BANDWIDTH, 0);
                // Reported as in progress (0), and the release later sends 1. When the list is
                // full nothing is added, so a click on empty space does nothing.
                Changed(0);
            }
            if (dragged != null)
            {
                dragged.IsDragged = true;
                Select(dragged);
                // Keeps mouse input on the board while the pointer leaves it; the parent forwards
                // the moves to OwnMouseMove.
                CaptureMouse();
            }
        }

        public void OwnMouseMove(MouseEventArgs e)
        {
            if (dragged == null) return;
            // If a release never reached OwnMouseLeftButtonUp, the drag ends on the next move
            // instead.
            if (e.LeftButton == MouseButtonState.Released) { OwnMouseLeftButtonUp(null); return; }
            Point m = e.GetPosition(this);
            // Under capture the pointer may be outside the board, but the position is still kept
            // within the hard limits.
            dragged.Position = new Point(Clamp(xminv + m.X * (xmaxv - xminv) / ActualWidth, xmin, xmax),
                Clamp(yminv + (ActualHeight - m.Y) * (ymaxv - yminv) / ActualHeight, ymin, ymax));
            Changed(0);
        }

        public void OwnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // e is not read, which lets OwnMouseMove call this with null.
            if (dragged == null) return;
            dragged.IsDragged = false;
            dragged = null;
            ReleaseMouseCapture();
            Changed(1);
        }

        public void RaiseMouseWheel(MouseWheelEventArgs e)
        {
            if (Selected != null && IsMouseOver)
                ResizeSelectedPinpoint(Math.Sign(e.Delta));
        }
        #endregion

        #region Drawing
        /// <summary>Crossover curves of the main and up to 3 extra channels, and the extra
        /// channels' equalizer pinpoints (read only). Null entries are not drawn.</summary>
        public void SetCrossover(FilterParams main, FilterParams x1, FilterParams x2, FilterParams x3,
            Pinpoint[] p1, Pinpoint[] p2, Pinpoint[] p3)
        {
            // The references are kept and read on every Redraw, so the extra channels' curves are
            // recomputed from them each time.
            xo = new FilterParams[] { main, x1, x2, x3 };
            extra_eq = new Pinpoint[][] { p1, p2, p3 };
            Redraw();
        }

        private void AddCurve(double[] x, double[] y, Color c, double thickness)
        {
            Polyline l = new Polyline { Stroke = new SolidColorBrush(c), StrokeThickness = thickness, IsHitTestVisible = false };
            for (int i = 0; i < x.Length; i++) l.Points.Add(new Point(ToPx(x[i]), ToPy(y[i])));
            Children.Add(l);
        }

        private void AddLine(double x1, double y1, double x2, double y2)
        {
            Children.Add(new Line { X1 = x1, Y1 = y1, X2 = x2, Y2 = y2, Stroke = Brushes.Gray, StrokeThickness = 0.5, IsHitTestVisible = false });
        }

        private void AddLabel(string s, double x, double y)
        {
            TextBlock t = new TextBlock { Text = s, Foreground = Brushes.LightGray, FontSize = 10, IsHitTestVisible = false };
            SetLeft(t, x); SetTop(t, y);
            Children.Add(t);
        }

        private void DrawGrid()
        {
            foreach (double f in new double[] { 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000 })
                if (Math.Log10(f) > xminv && Math.Log10(f) < xmaxv)
                {
                    double px = ToPx(Math.Log10(f));
                    AddLine(px, 0, px, ActualHeight);
                    // Only frequencies strictly inside the view get a line, and labels from 1000
                    // Hz up use k, so 2000 becomes "2k".
                    AddLabel(f >= 1000 ? (f / 1000) + "k" : f.ToString(), px + 2, ActualHeight - 14);
                }
            // Spans over 12 dB get a 3 dB step. Example: a view of -10..10 starts at Ceiling(-10 /
            // 3) * 3 = -9 and draws -9, -6, ..., 9.
            double step = ymaxv - yminv > 12 ? 3 : 1;
            for (double y = Math.Ceiling(yminv / step) * step; y < ymaxv; y += step)
            {
                AddLine(0, ToPy(y), ActualWidth, ToPy(y));
                AddLabel(y + "dB", 2, ToPy(y) - 14);
            }
        }

        public void Redraw()
        {
            // All children, the pinpoints and the info text included, are removed and re-added on
            // each call.
            Children.Clear();
            // Nothing is drawn, not even the pinpoints or the info text, unless the board has a
            // size, a non-empty view on both axes and synthesized filters.
            if (ActualWidth <= 0 || ActualHeight <= 0 || xmaxv <= xminv || ymaxv <= yminv || eq_filters == null) return;
            if (show_grid) DrawGrid();
            int n = DefaultValues.SKETCH_SAMPLING_POINTS;
            double[] x = new double[n];
            // Sample points evenly spaced in log frequency across the visible window.
            for (int i = 0; i < n; i++) x[i] = xminv + i * (xmaxv - xminv) / (n - 1);
            // The extras are drawn first and the main channel last, so the main curves lie on top.
            for (int k = 3; k >= 0; k--)
            {
                // An extra channel without a crossover is skipped entirely, its equalizer
                // included; the main channel is drawn even without one.
                if (xo[k] == null && k > 0) continue;
                double[] eq = k == 0 ? EqDesign.EqResponse(eq_filters, x)
                    : EqDesign.EqResponse(EqDesign.CreateFilters(extra_eq[k - 1], DefaultValues.BANK_FILTERS), x);
                double[] xr = xo[k] != null ? EqDesign.XoResponse(xo[k], x) : null;
                double w = k == 0 ? 2 : 1;
                if (view_mode != 2 && xr != null) AddCurve(x, xr, curve_colors[k], w);
                if (view_mode != 0) AddCurve(x, eq, k == 0 ? Colors.White : curve_colors[k], w);
                if (view_mode == 1 && xr != null)
                {
                    // Added in place: both curves are in dB, so the sum is the combined response,
                    // and xr is not used again after this.
                    for (int i = 0; i < n; i++) xr[i] += eq[i];
                    AddCurve(x, xr, k == 0 ? Colors.OrangeRed : curve_colors[k], w);
                }
            }
            // Pinpoints are shown in both modes that show the equalizer, centred on their
            // position.
            if (view_mode != 0)
                foreach (EqPinpoint p in eq_pinpoints)
                {
                    SetLeft(p, ToPx(p.Position.X) - p.Width / 2);
                    SetTop(p, ToPy(p.Position.Y) - p.Height / 2);
                    Children.Add(p);
                }
            // Added last so the info text sits above the curves and pinpoints.
            Children.Add(info);
        }
        #endregion
    }
}
