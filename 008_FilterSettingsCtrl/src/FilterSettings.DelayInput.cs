/*
 * Turns clicks on the step buttons, Up/Down keys and mouse-wheel turns over the distance and delay
 * boxes into DelayEvent notifications, each carrying a type and a signed step. Type 0 means
 * distance, stepped by DELAY_INC_SMP, and type 1 means delay, stepped by FDS_INC_SMP. Nothing here
 * changes the shown values; whoever handles DelayEvent does. The enabled flag, shared by
 * EnableControl and DisableControl, stops visibility changes from repeating.
 */
using Language;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace FilterSettingsCtrl
{
    public partial class FilterSettings
    {
        /// <summary>
        /// Every label takes its text from group "04" of the pack, with 01xx keys for the filter
        /// labels and 02xx keys for the delay labels.
        /// </summary>
        public void SetLanguage(LanguagePack langpack)
        {
            LanguageManager.SetElementStyle(txtFilterType, langpack.GetItem("04", "0101"));
            LanguageManager.SetElementStyle(txtFilterModel, langpack.GetItem("04", "0102"));
            LanguageManager.SetElementStyle(txtLPFc, langpack.GetItem("04", "0103"));
            LanguageManager.SetElementStyle(txtHPFc, langpack.GetItem("04", "0104"));
            LanguageManager.SetElementStyle(txtLPSlope, langpack.GetItem("04", "0105"));
            LanguageManager.SetElementStyle(txtHPSlope, langpack.GetItem("04", "0106"));
            LanguageManager.SetElementStyle(InvertPhase, langpack.GetItem("04", "0107"));
            LanguageManager.SetElementStyle(XOverLink, langpack.GetItem("04", "0108"));

            LanguageManager.SetElementStyle(txtDistance, langpack.GetItem("04", "0201"));
            LanguageManager.SetElementStyle(txtDelay, langpack.GetItem("04", "0202"));
            LanguageManager.SetElementStyle(txtFDS, langpack.GetItem("04", "0203"));
            LanguageManager.SetElementStyle(txtUdm1, langpack.GetItem("04", "0205"));
            LanguageManager.SetElementStyle(txtUdm2, langpack.GetItem("04", "0204"));
            LanguageManager.SetElementStyle(txtUdm3, langpack.GetItem("04", "0206"));
            LanguageManager.SetElementStyle(txtUdm4, langpack.GetItem("04", "0207"));
        }

        public void DisableControl()
        {
            // The flag makes a repeated call do nothing. Hidden, rather than Collapsed, keeps the
            // grid's layout space reserved while it is invisible.
            if(enabled)
            {
                enabled = false;
                LayoutGrid.Visibility = Visibility.Hidden;
            }
        }

        public void EnableControl()
        {
            if(!enabled)
            {
                enabled = true;
                LayoutGrid.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// With no subscriber the args are built and then dropped. The delay argument is a signed
        /// step, not an absolute value.
        /// </summary>
        private void FireDelayEvent(int type, int delay)
        {
            DelayEventArgs args = new DelayEventArgs(type, delay);
            if (DelayEvent != null)
            {
                DelayEvent(this, args);
            }
        }

        /// <summary>
        /// Type 0 addresses distance. The matching decrement handler sends the same step negated.
        /// </summary>
        private void IncDistance_Click(object sender, RoutedEventArgs e)
        {
            FireDelayEvent(0, DELAY_INC_SMP);
        }

        private void DecDistance_Click(object sender, RoutedEventArgs e)
        {
            FireDelayEvent(0, -DELAY_INC_SMP);
        }

        /// <summary>
        /// Type 1 addresses delay and uses FDS_INC_SMP instead of the distance step.
        /// </summary>
        private void IncDelay_Click(object sender, RoutedEventArgs e)
        {
            FireDelayEvent(1, FDS_INC_SMP);
        }

        private void DecDelay_Click(object sender, RoutedEventArgs e)
        {
            FireDelayEvent(1, -FDS_INC_SMP);
        }

        /// <summary>
        /// Whichever distance box takes focus, both are tinted, and both are cleared on LostFocus,
        /// so the pair reads as one field being edited.
        /// </summary>
        private void Dist_in_GotFocus(object sender, RoutedEventArgs e)
        {
            Dist_in.Background = new SolidColorBrush(Colors.Aquamarine);
            Dist_cm.Background = new SolidColorBrush(Colors.Aquamarine);
        }

        private void Dist_cm_GotFocus(object sender, RoutedEventArgs e)
        {
            Dist_in.Background = new SolidColorBrush(Colors.Aquamarine);
            Dist_cm.Background = new SolidColorBrush(Colors.Aquamarine);
        }

        private void Dist_in_LostFocus(object sender, RoutedEventArgs e)
        {
            Dist_in.Background = new SolidColorBrush(Colors.White);
            Dist_cm.Background = new SolidColorBrush(Colors.White);
        }

        private void Dist_cm_LostFocus(object sender, RoutedEventArgs e)
        {
            Dist_in.Background = new SolidColorBrush(Colors.White);
            Dist_cm.Background = new SolidColorBrush(Colors.White);
        }

        /// <summary>
        /// Only Up and Down raise an event. e.Handled is left unset, so every key still reaches the
        /// box.
        /// </summary>
        private void Dist_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Up:
                    FireDelayEvent(0, DELAY_INC_SMP);
                    break;
                case Key.Down:
                    FireDelayEvent(0, -DELAY_INC_SMP);
                    break;
            }
        }

        private void Dist_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Dividing Delta by its magnitude leaves only its sign: 120 gives 1 and -240 gives -1.
            // So each wheel notification fires one step, however far the wheel turned.
            int direction = e.Delta / Math.Abs(e.Delta);
            if (direction == 1)
            {
                FireDelayEvent(0, DELAY_INC_SMP);
            }
            else if (direction == -1)
            {
                FireDelayEvent(0, -DELAY_INC_SMP);
            }
        }

        private void FDS_ms_GotFocus(object sender, RoutedEventArgs e)
        {
            FDS_ms.Background = new SolidColorBrush(Colors.Aquamarine);
        }

        private void FDS_ms_LostFocus(object sender, RoutedEventArgs e)
        {
            FDS_ms.Background = new SolidColorBrush(Colors.White);
        }

        /// <summary>
        /// Same key mapping as the distance box, but with type 1 and the delay step.
        /// </summary>
        private void FDS_ms_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Up:
                    FireDelayEvent(1, FDS_INC_SMP);
                    break;
                case Key.Down:
                    FireDelayEvent(1, -FDS_INC_SMP);
                    break;
            }
        }

        private void FDS_ms_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The sign is taken as for distance: a Delta of -120 gives -1, which sends one
            // negative FDS_INC_SMP step.
            int direction = e.Delta / Math.Abs(e.Delta);
            if (direction == 1)
            {
                FireDelayEvent(1, FDS_INC_SMP);
            }
            else if (direction == -1)
            {
                FireDelayEvent(1, -FDS_INC_SMP);
            }
        }
    }
}
