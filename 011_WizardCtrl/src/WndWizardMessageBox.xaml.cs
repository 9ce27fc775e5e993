/*
 * Shows a message window with a coloured header and one, two or three captioned buttons. The
 * constructor overload picks how many buttons are visible. Clicking button n stores n in
 * MessageBoxResult, then either raises the matching ButtonnEvent or, when nothing is subscribed,
 * closes the window. A subscriber therefore takes over closing. SetType tints the header according
 * to the message type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Language;

namespace WizardCtrl
{
    /// <summary>
    /// Interaction logic for WndWizardMessageBox.xaml
    /// </summary>
    public partial class WndWizardMessageBox : Window
    {
        public delegate void ButtonClickHandler(object sender, System.EventArgs e);

        public event ButtonClickHandler Button1Event;
        public event ButtonClickHandler Button2Event;
        public event ButtonClickHandler Button3Event;

        /// <summary>
        /// Stays 0 unless a button is clicked, then holds 1, 2 or 3; closing the window any other
        /// way leaves 0.
        /// </summary>
        public int MessageBoxResult;

        /// <summary>
        /// One-button form: Button2 and Button3 are hidden with their text cleared; Hidden, unlike
        /// Collapsed, still reserves their layout space.
        /// </summary>
        public WndWizardMessageBox(Window owner, LabelItem header, LabelItem message, LabelItem caption1, WND_MESSAGE_TYPE type)
        {
            this.InitializeComponent();

            Owner = owner;
            LanguageManager.SetElementStyle(txtHeader, header);
            LanguageManager.SetElementStyle(txtMessage, message);
            LanguageManager.SetElementStyle(Button1, caption1);

            SetType(type);
            Button1.Visibility = Visibility.Visible;
            Button2.Visibility = Visibility.Hidden;
            Button2.Content = string.Empty;
            Button3.Visibility = Visibility.Hidden;
            Button3.Content = string.Empty;

            this.MessageBoxResult = 0;
        }

        /// <summary>
        /// Two-button form; only Button3 is hidden and emptied.
        /// </summary>
        public WndWizardMessageBox(Window owner, LabelItem header, LabelItem message, LabelItem caption1, LabelItem caption2, WND_MESSAGE_TYPE type)
        {
            this.InitializeComponent();

            Owner = owner;
            LanguageManager.SetElementStyle(txtHeader, header);
            LanguageManager.SetElementStyle(txtMessage, message);
            LanguageManager.SetElementStyle(Button1, caption1);
            LanguageManager.SetElementStyle(Button2, caption2);

            SetType(type);
            Button1.Visibility = Visibility.Visible;
            Button2.Visibility = Visibility.Visible;
            Button3.Visibility = Visibility.Hidden;
            Button3.Content = string.Empty;

            this.MessageBoxResult = 0;
        }

        /// <summary>
        /// Three-button form showing every button.
        /// </summary>
        public WndWizardMessageBox(Window owner, LabelItem header, LabelItem message, LabelItem caption1, LabelItem caption2, LabelItem caption3, WND_MESSAGE_TYPE type)
        {
            this.InitializeComponent();

            Owner = owner;
            LanguageManager.SetElementStyle(txtHeader, header);
            LanguageManager.SetElementStyle(txtMessage, message);
            LanguageManager.SetElementStyle(Button1, caption1);
            LanguageManager.SetElementStyle(Button2, caption2);
            LanguageManager.SetElementStyle(Button3, caption3);

            SetType(type);
            Button1.Visibility = Visibility.Visible;
            Button2.Visibility = Visibility.Visible;
            Button3.Visibility = Visibility.Visible;

            this.MessageBoxResult = 0;
        }

        /// <summary>
        /// With a subscriber attached the window is not closed here, so the handler must call Close
        /// itself or the window stays open.
        /// </summary>
        private void Button1_Click(object sender, RoutedEventArgs e)
        {
            this.MessageBoxResult = 1;
            if (Button1Event != null)
                Button1Event(sender, e);
            else
                Close();
        }

        private void Button2_Click(object sender, RoutedEventArgs e)
        {
            this.MessageBoxResult = 2;
            if (Button2Event != null)
                Button2Event(sender, e);
            else
                Close();
        }

        private void Button3_Click(object sender, RoutedEventArgs e)
        {
            this.MessageBoxResult = 3;
            if (Button3Event != null)
                Button3Event(sender, e);
            else
                Close();
        }

        /// <summary>
        /// Maps the message type to a header colour; None and any unlisted value keep white, so the
        /// header is plain white.
        /// </summary>
        private void SetType(WND_MESSAGE_TYPE type)
        {
            var color = Colors.White;

            switch (type)
            {
                case WND_MESSAGE_TYPE.WND_MESSAGE_SUCCESS:
                    color = Color.FromRgb(0x00, 0xAC, 0x00);
                    break;
                case WND_MESSAGE_TYPE.WND_MESSAGE_WARNING:
                    color = Color.FromRgb(0xAC, 0xAC, 0x00);
                    break;
                case WND_MESSAGE_TYPE.WND_MESSAGE_ERROR:
                    color = Color.FromRgb(0xAC, 0x00, 0x00);
                    break;
                case WND_MESSAGE_TYPE.WND_MESSAGE_SYNCH:
                    color = Color.FromRgb(0x18, 0x7C, 0xC2);
                    break;
                case WND_MESSAGE_TYPE.WND_MESSAGE_NONE:
                    break;

                default:
                    break;
            }

            // Runs top (0.5,0) to bottom (0.5,1) in relative coordinates: white at offset 0 fading
            // to the type colour at offset 1, so the colour is strongest at the header's bottom
            // edge.
            var brush = new LinearGradientBrush();
            var stop1 = new GradientStop(color, 1);
            var stop2 = new GradientStop(Colors.White, 0);
            brush.GradientStops.Add(stop1);
            brush.GradientStops.Add(stop2);
            brush.StartPoint = new System.Windows.Point(0.5, 0);
            brush.EndPoint = new System.Windows.Point(0.5, 1);

            rctHeader.Fill = brush;
        }

    }
}
