/*
 * Draws a subwoofer as an ellipse outline (PART_select) around an arc (PART_color) and restyles
 * those two shapes from three dependency properties. Color sets the arc's stroke to a fading
 * radial gradient. IsSelected makes the outline thick and blue, or black. IsWarning makes the
 * outline red and fills the arc red-to-black, or restores a grey-to-black fill and the selection
 * outline when cleared. While a warning is set, selection changes leave the red outline alone, and
 * every callback builds new brushes rather than editing existing ones.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CarConfigCtrl
{
    /// <summary>
    /// Interaction logic for Subwoofer.xaml
    /// </summary>
    public partial class Subwoofer : UserControl
    {
        public Subwoofer()
        {
            InitializeComponent();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        /// <summary>
        /// The default is Black, and property-changed callbacks run only when the value changes, so
        /// the arc keeps its XAML stroke until Color is first set to something other than Black.
        /// </summary>
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register
        ("Color", typeof(Color), typeof(Subwoofer), new FrameworkPropertyMetadata(Colors.Black, ColorChanged));

        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        private static void ColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sub = d as Subwoofer;
            if (sub != null)
            {
                RadialGradientBrush brush = new RadialGradientBrush();
                // With stops at 0.7 and 1.0, the chosen colour is solid across the inner 70% of
                // the gradient radius and then fades to transparent at the edge.
                brush.GradientStops.Add(new GradientStop(sub.Color, 0.7));
                brush.GradientStops.Add(new GradientStop(Colors.Transparent, 1.0));
                sub.PART_color.Stroke = brush;
            }

        }

        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register
        ("IsSelected", typeof(Boolean), typeof(Subwoofer), new FrameworkPropertyMetadata(false, IsSelectedChanged));

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        private static void IsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sub = d as Subwoofer;
            // Skipped entirely while IsWarning is true, so a change of selection cannot replace
            // the red warning outline.
            if (sub != null && !sub.IsWarning)
            {
                if (sub.IsSelected)
                {
                    sub.PART_select.Stroke = new SolidColorBrush(Colors.DodgerBlue);
                    // Clearing before adding keeps the dash array at exactly the two entries 1 and
                    // 0: a dash one stroke-thickness long with no gap, which draws a solid line.
                    sub.PART_select.StrokeDashArray.Clear();
                    sub.PART_select.StrokeThickness = 4;
                    sub.PART_select.StrokeDashArray.Add(1);
                    sub.PART_select.StrokeDashArray.Add(0);
                }
                else
                {
                    sub.PART_select.Stroke = new SolidColorBrush(Colors.Black);
                    sub.PART_select.StrokeThickness = 2;
                    sub.PART_select.StrokeDashArray.Clear();
                    sub.PART_select.StrokeDashArray.Add(1);
                    sub.PART_select.StrokeDashArray.Add(0);
                }
            }
 
        }

        public static readonly DependencyProperty IsWarningProperty = DependencyProperty.Register
        ("IsWarning", typeof(Boolean), typeof(Subwoofer), new FrameworkPropertyMetadata(false, IsWarningChanged));

        public bool IsWarning
        {
            get { return (bool)GetValue(IsWarningProperty); }
            set { SetValue(IsWarningProperty, value); }
        }

        private static void IsWarningChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sub = d as Subwoofer;
            if (sub != null)
            {
                if (sub.IsWarning)
                {
                    sub.PART_select.Stroke = new SolidColorBrush(Colors.Red);
                    sub.PART_select.StrokeDashArray.Clear();
                    sub.PART_select.StrokeThickness = 2;
                    sub.PART_select.StrokeDashArray.Add(1);
                    sub.PART_select.StrokeDashArray.Add(0);
                    RadialGradientBrush brush = new RadialGradientBrush();
                    // Red at the centre blending to black at the rim marks the warning on the
                    // arc's fill.
                    brush.GradientStops.Add(new GradientStop(Colors.Red, 0.0));
                    brush.GradientStops.Add(new GradientStop(Colors.Black, 1.0));
                    sub.PART_color.Fill = brush;
                }
                else
                {
                    sub.PART_select.Stroke = new SolidColorBrush(Colors.Black);
                    sub.PART_select.StrokeDashArray.Clear();
                    sub.PART_select.StrokeDashArray.Add(1);
                    sub.PART_select.StrokeDashArray.Add(0);
                    RadialGradientBrush brush = new RadialGradientBrush();
                    // Opaque mid-grey out to 0.25 of the radius, then blending to black at the
                    // edge; the area inside the first stop takes that stop's colour.
                    brush.GradientStops.Add(new GradientStop(Colors.Gray, 0.25));
                    brush.GradientStops.Add(new GradientStop(Colors.Black, 1.0));
                    sub.PART_color.Fill = brush;
                    // A control still selected gets its blue outline back.
                    IsSelectedChanged(sub, e);
                }
            }
        }

    }
}
