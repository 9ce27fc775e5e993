/*
 * Draws a round indicator lamp whose inner ellipse PART_color is filled with Color, at full
 * opacity when IsChecked is true and at 0.3 when it is false. The Color and IsChecked change
 * callbacks both rebuild that brush from the current pair, so the lamp is right whichever property
 * is set last. The Checked event is raised every time the box becomes checked, and on unchecking
 * only when OptionBox is false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace RoundCheckBoxCtrl
{
    /// <summary>
    /// Interaction logic for RoundCheckBox.xaml
    /// </summary>
    public partial class RoundCheckBox : UserControl
    {
        /// <summary>
        /// When true, the Checked event is skipped on the change to unchecked, so subscribers hear
        /// only about checks; defaults to false.
        /// </summary>
        public static DependencyProperty OptionBoxProperty =
            DependencyProperty.Register("OptionBox", typeof(bool), typeof(RoundCheckBox),
            new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Stays -1 until the owner assigns a value, as the six clip lamps do in markup.
        /// </summary>
        public static DependencyProperty IndexProperty =
            DependencyProperty.Register("Index", typeof(int), typeof(RoundCheckBox),
            new FrameworkPropertyMetadata(-1));
        public static DependencyProperty ColorProperty =
            DependencyProperty.Register("Color", typeof(Color), typeof(RoundCheckBox),
            new FrameworkPropertyMetadata(Colors.Transparent, IsColorChanged));
        public static DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(RoundCheckBox),
            new FrameworkPropertyMetadata(false, IsCheckedChanged));
        
        /// <summary>
        /// Fill opacities for the two states; an unchecked lamp still shows its color, dimmed to 30
        /// %.
        /// </summary>
        private const double CHECKED_OPACITY_VALUE = 1;
        private const double UNCHECKED_OPACITY_VALUE = 0.3;

        public delegate void CheckedHandler(object sender, EventArgs e);
        public event CheckedHandler Checked;

        public RoundCheckBox()
        {
            InitializeComponent();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        public bool OptionBox
        {
            get { return (bool)GetValue(OptionBoxProperty); }
            set { SetValue(OptionBoxProperty, value); }
        }

        public int Index
        {
            get { return (int)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }


        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        /// <summary>
        /// Ignores IsChecked when choosing the color and uses it only to pick the opacity, so
        /// recoloring a lit lamp keeps it lit; a new brush is built on every call and the opacity
        /// is set on the brush, not on the ellipse.
        /// </summary>
        private static void IsColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RoundCheckBox rr = d as RoundCheckBox;
            if (rr != null)
                if (!rr.IsChecked)
                {
                    rr.PART_color.Fill = new SolidColorBrush(rr.Color);
                    rr.PART_color.Fill.Opacity = UNCHECKED_OPACITY_VALUE;
                }
                else
                {
                    rr.PART_color.Fill = new SolidColorBrush(rr.Color);
                    rr.PART_color.Fill.Opacity = CHECKED_OPACITY_VALUE;
                }
        }

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        /// <summary>
        /// Any exception from a Checked subscriber is caught here and shown in a message box
        /// instead of propagating to the code that set IsChecked.
        /// </summary>
        private static void IsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RoundCheckBox rr = d as RoundCheckBox;
            try
            {
                if (rr != null)
                    if (!rr.IsChecked)
                    {
                        rr.PART_color.Fill = new SolidColorBrush(rr.Color);
                        rr.PART_color.Fill.Opacity = UNCHECKED_OPACITY_VALUE;

                        // Unchecking raises Checked only for boxes that are not option boxes.
                        if (rr.Checked != null)
                            if (!rr.OptionBox)
                                rr.Checked(rr, new EventArgs());
                    }
                    else
                    {
                        rr.PART_color.Fill = new SolidColorBrush(rr.Color);
                        rr.PART_color.Fill.Opacity = CHECKED_OPACITY_VALUE;

                        if (rr.Checked != null)
                            rr.Checked(rr, new EventArgs());
                    }

            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        } 
    }
}
