/*
 * Shows a bracketed symbol drawn from five paths and recolours all five outlines when its
 * IsSelected or IsWarning dependency property changes. Each change callback casts the sender back
 * to the control and gives every path's Stroke a new SolidColorBrush, so whichever callback runs
 * last decides the visible colour. The warning callback checks IsWarning before IsSelected, which
 * gives red priority over blue and white, and the selection callback leaves a warning's red alone.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CarConfigCtrl
{
    /// <summary>
    /// Interaction logic for Speaker.xaml
    /// </summary>
    public partial class Speaker : UserControl
    {
        public Speaker()
        {
            InitializeComponent();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register
        ("Color", typeof(Color), typeof(Speaker), new FrameworkPropertyMetadata(Colors.Transparent, ColorChanged));

        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        private static void ColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register
        ("IsSelected", typeof(Boolean), typeof(Speaker), new FrameworkPropertyMetadata(false, IsSelectedChanged));

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        private static void IsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared by every instance, so d must be cast to reach this
            // control's named paths, and any other sender is ignored. While IsWarning is set the
            // red outline stays.
            var speaker = d as Speaker;
            if (speaker != null && !speaker.IsWarning)
            {  
                Color col;
                // DodgerBlue when selected and White otherwise; each of the five paths then gets
                // its own new brush of that colour.
                if (speaker.IsSelected)
                {
                    col = Colors.DodgerBlue;
                }
                else
                {
                    col = Colors.White;
                }
                speaker.PART_bracket_BH.Stroke = new SolidColorBrush(col);
                speaker.PART_bracket_BV.Stroke = new SolidColorBrush(col);
                speaker.PART_bracket_TH.Stroke = new SolidColorBrush(col);
                speaker.PART_bracket_TV.Stroke = new SolidColorBrush(col);
                speaker.PART_symbol.Stroke = new SolidColorBrush(col);
            }

        }

        public static readonly DependencyProperty IsWarningProperty = DependencyProperty.Register
        ("IsWarning", typeof(Boolean), typeof(Speaker), new FrameworkPropertyMetadata(false, IsWarningChanged));

        public bool IsWarning
        {
            get { return (bool)GetValue(IsWarningProperty); }
            set { SetValue(IsWarningProperty, value); }
        }

        private static void IsWarningChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var speaker = d as Speaker;
            if (speaker != null)
            {
                Color col;
                // The colour is chosen in priority order: Red while IsWarning is set, else
                // DodgerBlue if selected, else White. For example, clearing IsWarning on a
                // selected control turns the outlines back to DodgerBlue rather than White.
                if (speaker.IsWarning)
                {
                    col = Colors.Red;
                }
                else if (speaker.IsSelected)
                {
                    col = Colors.DodgerBlue;
                }
                else
                {
                    col = Colors.White;
                }
                speaker.PART_bracket_BH.Stroke = new SolidColorBrush(col);
                speaker.PART_bracket_BV.Stroke = new SolidColorBrush(col);
                speaker.PART_bracket_TH.Stroke = new SolidColorBrush(col);
                speaker.PART_bracket_TV.Stroke = new SolidColorBrush(col);
                speaker.PART_symbol.Stroke = new SolidColorBrush(col);
            }
        }

    }
}
