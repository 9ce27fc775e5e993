/*
 * Plots two curves, analysis and synthesis, as polylines scaled to the control's current size.
 * Callers fill the public arrays, set the Show flags, then call DrawControl, which invalidates the
 * visual so WPF calls OnRender. OnRender turns each enabled array into a path geometry via
 * CreateDrawing and strokes it, analysis in blue and synthesis in red. The geometry is rebuilt
 * from ActualWidth and ActualHeight on every render.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;

namespace WizardCtrl
{
    public class DrawingBoard : Canvas
    {
        private const double ANALYSIS_LINEWIDTH  = 2.0;
        private const double SYNTHESIS_LINEWIDTH = 2.0;
       

        /// <summary>
        /// There are 60 intervals across the width; Npoints adds one so both edges get a sample,
        /// giving arrays of 61 values indexed 0 to 60.
        /// </summary>
        private const int NpointsPerPage = 60;
        public const int Npoints = NpointsPerPage + 1;
        private double XMinView = 0;
        private double XMaxView = NpointsPerPage;
        /// <summary>
        /// Data values from -20 to 20 map to the full height; values outside that range plot above
        /// or below the control.
        /// </summary>
        private double YMinView = -20;
        private double YMaxView = 20;

        public double[] analysis_curve;
        public double[] synthesis_curve;

        public bool ShowAnalysis;
        public bool ShowSynthesis;

        public DrawingBoard()
        {
            analysis_curve = new double[Npoints];
            synthesis_curve = new double[Npoints];

        }

        /// <summary>
        /// Returns 0 with drawing set to a polyline, 1 with drawing unchanged when curve is null,
        /// and -1 with drawing null if an exception occurs, such as for a curve shorter than
        /// Npoints.
        /// </summary>
        public int CreateDrawing(Double[] curve, ref Geometry drawing, bool closed_figure)
        {
            try
            {
                if (curve != null)
                {
                    int xmin = 0;
                    int xmax = NpointsPerPage;

                    PathGeometry pathGeometry = new PathGeometry();
                    PathFigure pathFigure = new PathFigure();
                    PolyLineSegment lineSegment = new PolyLineSegment();
                    Double xvalue, yvalue;

                    xvalue = 0;
                    // Y is flipped because screen Y grows downward: with ActualHeight 400, a value
                    // of 0 gives 400 - 20*400/40 = 200, the middle, and a value of 20 gives 0, the
                    // top.
                    yvalue = this.ActualHeight - (curve[xmin] - YMinView) * this.ActualHeight / (YMaxView - YMinView);
                    lineSegment.Points.Add(new Point(xvalue, yvalue));

                    pathFigure.IsClosed = closed_figure;
                    pathFigure.StartPoint = new Point(xvalue, yvalue);

                    for (int i = xmin + 1; i < xmax; i++)
                    {
                        // Interior points are spaced by index: with ActualWidth 600, i = 30 gives
                        // 30*600/60 = 300.
                        xvalue = (i - XMinView) * this.ActualWidth / (XMaxView - XMinView);
                        yvalue = this.ActualHeight - (curve[i] - YMinView) * this.ActualHeight / (YMaxView - YMinView);

                        lineSegment.Points.Add(new Point(xvalue, yvalue));
                    }
                    // The last point is pinned to the right edge, mirroring the first point at x =
                    // 0.
                    xvalue =  this.ActualWidth;
                    yvalue = this.ActualHeight - (curve[xmax] - YMinView) * this.ActualHeight / (YMaxView - YMinView);
                    lineSegment.Points.Add(new Point(xvalue, yvalue));

                    pathFigure.Segments.Add(lineSegment);
                    pathGeometry.Figures.Add(pathFigure);
                    drawing = pathGeometry;

                    return 0;
                }
                else
                    return 1;
            }
            catch 
            {
                drawing = null;
                return -1;
            }
        }

        
        public void DrawControl()
        {
            this.InvalidateVisual();
        }
            
        protected override void OnRender(DrawingContext dc)
        {
            Children.Clear();
            
            base.OnRender(dc);
           
            if (ShowAnalysis)
            {
                Geometry analysis_geometry = null;
                CreateDrawing(analysis_curve, ref analysis_geometry, false);
                SolidColorBrush analysisBrush = new SolidColorBrush(Colors.Transparent);
                analysisBrush.Opacity = 0.5;
                Pen analysisPen = new Pen(new SolidColorBrush(Colors.Blue), ANALYSIS_LINEWIDTH );
                               
                dc.DrawGeometry(analysisBrush, analysisPen, analysis_geometry);
            }
            if (ShowSynthesis)
            {
                Geometry synthesis_geometry = null;
                CreateDrawing(synthesis_curve, ref synthesis_geometry, false);
                SolidColorBrush synthesisBrush = new SolidColorBrush(Colors.Transparent);
                synthesisBrush.Opacity = 0.5;
                Pen synthesisPen = new Pen(new SolidColorBrush(Colors.Red), SYNTHESIS_LINEWIDTH);

                dc.DrawGeometry(synthesisBrush, synthesisPen, synthesis_geometry);
            }

        }
    }
}
