/*
 * Drives one channel's vertical slider over whole steps 0 to 20, showing each step's preamp and
 * speaker sensitivity from two 21-entry lookup tables. SelectionStart and SelectionEnd act as the
 * allowed window: the ValueChanged handler reverts any move outside it, and keeps each move inside
 * it, updating both labels and raising SliderEvent with the channel Index and the old and new
 * step. The handler is unhooked around the control's own writes to Value so those writes do not
 * re-enter it. The owner moves the slider with SetSensitivityValue, with or without the event, or
 * by a relative step with SetSensitivityDelta, and reopens the window with ResetLinkedSensitivity.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace SensitivityCtrl
{
    /// <summary>
    /// Index is -1 until the sender fills it in; OldValue and NewValue are whole slider steps, not
    /// sensitivity figures.
    /// </summary>
    public class SliderEventArgs : EventArgs
    {
        public int Index;
        public int OldValue;
        public int NewValue;

        public SliderEventArgs() 
        { 
            Index = -1;
            OldValue = 0;
            NewValue = 0;
        }
    }

    /// <summary>
    /// Interaction logic for SensitivitySlider.xaml
    /// </summary>
    public partial class SensitivitySlider : UserControl
    {
        /// <summary>
        /// Identifies the channel in SliderEvent; stays -1 unless the owner sets it, as the
        /// Sensitivity panel does with 1 to 6.
        /// </summary>
        public static DependencyProperty IndexProperty = DependencyProperty.Register("Index", typeof(int), typeof(SensitivitySlider), new FrameworkPropertyMetadata(-1));

        public delegate void SliderEventHandler(object sender, SliderEventArgs e);
        public event SliderEventHandler SliderEvent;

        public const double PRE_SENS_MIN = 0.6;     //in normale mode   
        public const double PRE_SENS_MAX = 6.0;

        public const double SPK_SENS_MIN = 2.2;     //in normale mode   
        public const double SPK_SENS_MAX = 22.0; 

        public const double POT_MIN = 0;            //255 is the total pot steps
        public const double POT_MAX = 255;          // here are the points relevant divided into 20 steps

        /// <summary>
        /// Step range the lookup tables are indexed by: 21 positions, so each table needs exactly
        /// 21 entries.
        /// </summary>
        public const int SLIDER_MIN = 0;            // -10
        public const int SLIDER_MAX = 20;           // +10
        public const int SLIDER_DEF = 10;

        /// <summary>
        /// Indexed by slider step, so a higher step shows a lower figure: step 0 is "6.0", the
        /// default step 10 is "2.5" and step 20 is "0.6".
        /// </summary>
        public string[] pre_s_table = 
        {   "6.0", "5.7", "5.3", "4.9", "4.5", "4.1", "3.7", "3.4", "3.1", "2.8", "2.5",
            "2.3", "2.2", "2.0", "1.8", "1.7", "1.4", "1.2", "1.0", "0.8", "0.6" 
        };  

        /// <summary>
        /// Same step indexing as the preamp table: step 0 is "22.0", step 10 is "9.0" and step 20
        /// is "2.2".
        /// </summary>
        public string[] spk_s_table =
        {   "22.0", "20.0", "18.6", "17.1", "15.7", "14.5", "13.2", "12.0", "11.0", "9.8", 
             "9.0", "8.3", "7.7", "7.0", "6.5", "6.0", "5.0", "4.2", "3.5", "2.9", "2.2" 
        };     

        /// <summary>
        /// The window is opened and the labels are filled before ValueChanged is hooked, so setting
        /// the default value does not raise SliderEvent. WPF's Selection range starts at 0 to 0, so
        /// hooking the handler before ResetLinkedSensitivity would make it revert every move.
        /// </summary>
        public SensitivitySlider() 
        {
            InitializeComponent();

            //init the slider
            LevelOwnSlider.Minimum = SLIDER_MIN;
            LevelOwnSlider.Maximum = SLIDER_MAX;
            LevelOwnSlider.Value = SLIDER_DEF;      //default 0
            LevelOwnSlider.LargeChange = 5;
            LevelOwnSlider.SmallChange = 1;
            LevelOwnSlider.TickFrequency = 5;
            
            ResetLinkedSensitivity();

            PreSensitivityValue.Text = ConvertIndex2PreString((int)LevelOwnSlider.Value);        //show the sensitivity value
            SpkSensitivityValue.Text = ConvertIndex2SpkString((int)LevelOwnSlider.Value);        //both

            LevelOwnSlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(LevelOwnSlider_ValueChanged);
        }

        public int Index
        {
            get { return (int)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }

        /// <summary>
        /// Values are cast to int, so a drag to 12.7 is stored as step 12 and reported as 12. A
        /// target outside the window puts the slider back on the truncated old step.
        /// </summary>
        private void LevelOwnSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            int old_pos, new_pos;

            old_pos = (int)e.OldValue;
            new_pos = (int)e.NewValue;

            if ((LevelOwnSlider.SelectionStart <= new_pos) && (new_pos <= LevelOwnSlider.SelectionEnd))
            {
                // Writing Value while still subscribed would call this handler again for its own
                // correction.
                LevelOwnSlider.ValueChanged -= LevelOwnSlider_ValueChanged;
                LevelOwnSlider.Value = new_pos;
                LevelOwnSlider.ValueChanged += LevelOwnSlider_ValueChanged;

                PreSensitivityValue.Text = ConvertIndex2PreString((int)LevelOwnSlider.Value);        //show the sensitivity value
                SpkSensitivityValue.Text = ConvertIndex2SpkString((int)LevelOwnSlider.Value);


                // The event carries only the integer steps, so listeners never see the fractional
                // drag position.
                if (SliderEvent != null)
                {
                    SliderEventArgs new_e = new SliderEventArgs();
                    new_e.Index = this.Index;
                    new_e.OldValue = (int)e.OldValue;
                    new_e.NewValue = (int)e.NewValue;
                    SliderEvent(this, new_e);
                }
            }
            else
            {
                LevelOwnSlider.ValueChanged -= LevelOwnSlider_ValueChanged;
                LevelOwnSlider.Value = old_pos;
                LevelOwnSlider.ValueChanged += LevelOwnSlider_ValueChanged;
            }
        }

        /// <summary>
        /// Moves exactly one step per wheel notch whatever the size of Delta. It writes through
        /// Value, so the window check and SliderEvent apply as for a drag, and the Slider clamps
        /// the value to 0..20.
        /// </summary>
        private void LevelOwnSlider_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0) //wheel up
                LevelOwnSlider.Value += 1;
            else if (e.Delta < 0) //wheel down
                LevelOwnSlider.Value -= 1;
        }

        /// <summary>
        /// Used for linked moves. It never raises SliderEvent, so moving a follower does not
        /// trigger another round of linking. A target outside the window leaves the slider where it
        /// is and still returns true, for example +3 from step 18 with the window ending at 20.
        /// </summary>
        public bool SetSensitivityDelta(int value)
        {
            bool ret_ok = true;
            if ((LevelOwnSlider.SelectionStart <= (LevelOwnSlider.Value+value)) && ((LevelOwnSlider.Value + value) <= LevelOwnSlider.SelectionEnd))
            {
                ret_ok = SetSensitivityValue((int)LevelOwnSlider.Value + value, false);
            }
            return ret_ok;
        }

        /// <summary>
        /// With raise_event true the write goes through the ValueChanged handler, which raises
        /// SliderEvent. A value equal to the current one changes nothing and raises nothing. Value
        /// 15 shows "1.7" and "6.0". Outside the window nothing changes and false is returned.
        /// </summary>
        public bool SetSensitivityValue(int value, bool raise_event)
        {
            if ((LevelOwnSlider.SelectionStart <= value) && (value <= LevelOwnSlider.SelectionEnd))
            {
                if (raise_event)
                {
                    LevelOwnSlider.Value = value;
                }
                else
                {
                    LevelOwnSlider.ValueChanged -= LevelOwnSlider_ValueChanged;
                    LevelOwnSlider.Value = value;
                    LevelOwnSlider.ValueChanged += LevelOwnSlider_ValueChanged;
                }
                PreSensitivityValue.Text = ConvertIndex2PreString((int)LevelOwnSlider.Value);        //show the sensitivity value
                SpkSensitivityValue.Text = ConvertIndex2SpkString((int)LevelOwnSlider.Value);
                return true;
            }
            return false;
        }

        /// <summary>
        /// A window spanning the whole 0..20 range lets every step pass the checks in the handler
        /// and in SetSensitivityValue.
        /// </summary>
        public void ResetLinkedSensitivity()
        {
            LevelOwnSlider.SelectionStart = LevelOwnSlider.Minimum;
            LevelOwnSlider.SelectionEnd = LevelOwnSlider.Maximum;
        }

        /// <summary>
        /// There is no bounds check: the index must be 0..20, or the array access throws
        /// IndexOutOfRangeException.
        /// </summary>
        public string ConvertIndex2PreString(int index)
        {
            return pre_s_table[index];
        }

        public string ConvertIndex2SpkString(int index)
        {
            return spk_s_table[index];
        }
    }
}
