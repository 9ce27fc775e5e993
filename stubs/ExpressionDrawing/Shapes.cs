/*
 * Stand-in for Expression Blend's drawing shapes (no registry serves them): maps the XAML namespace
 * http://schemas.microsoft.com/expression/2010/drawing to the two shapes the controls' XAML uses,
 * Arc (004 Subwoofer) and BlockArrow (011 ObjectUpDown), with only the properties that XAML sets.
 */
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/drawing", "ExpressionDrawing")]

namespace ExpressionDrawing
{
    /// <summary>A closed arc: the ellipse that fills the shape's bounds.</summary>
    public class Arc : Shape
    {
        protected override Geometry DefiningGeometry
        {
            get
            {
                double w = double.IsNaN(ActualWidth) ? 0 : ActualWidth, h = double.IsNaN(ActualHeight) ? 0 : ActualHeight;
                return new EllipseGeometry(new Rect(0, 0, w, h));
            }
        }
    }

    public enum ArrowOrientation { Left, Right, Up, Down }

    /// <summary>An arrow (a shaft and a head) that fills the shape's bounds, pointing to Orientation.</summary>
    public class BlockArrow : Shape
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation",
            typeof(ArrowOrientation), typeof(BlockArrow), new FrameworkPropertyMetadata(ArrowOrientation.Right, FrameworkPropertyMetadataOptions.AffectsRender));

        public ArrowOrientation Orientation
        {
            get { return (ArrowOrientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                double w = ActualWidth, h = ActualHeight;
                // Right-pointing arrow in a unit square, then turned to the orientation.
                Point[] p = { new Point(0, 0.3), new Point(0.5, 0.3), new Point(0.5, 0), new Point(1, 0.5),
                              new Point(0.5, 1), new Point(0.5, 0.7), new Point(0, 0.7) };
                var figure = new PathFigure { IsClosed = true, IsFilled = true };
                for (int i = 0; i < p.Length; i++)
                {
                    Point q = p[i];
                    if (Orientation == ArrowOrientation.Left) q = new Point(1 - q.X, q.Y);
                    else if (Orientation == ArrowOrientation.Down) q = new Point(q.Y, q.X);
                    else if (Orientation == ArrowOrientation.Up) q = new Point(q.Y, 1 - q.X);
                    q = new Point(q.X * w, q.Y * h);
                    if (i == 0) figure.StartPoint = q; else figure.Segments.Add(new LineSegment(q, true));
                }
                var geometry = new PathGeometry();
                geometry.Figures.Add(figure);
                return geometry;
            }
        }
    }
}
