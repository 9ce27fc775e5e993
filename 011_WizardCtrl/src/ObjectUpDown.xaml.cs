/*
 * Provides a spinner that steps through a list of items, showing the selected item's caption in a
 * label and exposing that item's two indices. Clicking an arrow shape moves the index within
 * bounds through CurrentIndex, which refreshes the label, then raises OnSelectedItemChanged. The
 * index starts at -1, and any index outside the list shows "-" and reports -1 for both indices.
 * UpDownItem holds the caption and the two indices for each entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WizardCtrl
{
    public partial class ObjectUpDown : UserControl
    {
        /// <summary>
        /// Callers fill this list directly; changing it does not update the label until
        /// CurrentIndex is set or RefreshLayout is called.
        /// </summary>
        public List<UpDownItem> ObjectList;
        public delegate void OnSelectedItemChangedHandler(object sender, EventArgs e);
        public event OnSelectedItemChangedHandler OnSelectedItemChanged;

        private int current_index;

        public ObjectUpDown()
        {
            ObjectList = new List<UpDownItem>();
            current_index = -1;
            InitializeComponent();
        }
        public void RefreshLayout()
        {
            if (0 <= current_index && current_index < ObjectList.Count)
            {
                ItemLabel.Text = ObjectList[current_index].Caption;
            }
            else
            {
                ItemLabel.Text = "-";
            }
        }

        private void BlockArrowDown_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The arrow is darkened while pressed; releasing the button or leaving the shape
            // restores white.
            BlockArrowDown.Fill = Brushes.DarkGray;
            // Stops at 0, and from the starting index of -1 nothing moves. The event below is
            // raised on every press, even when the index is unchanged.
            if (0 <= current_index - 1)
            {
                CurrentIndex--;
            }
            if (OnSelectedItemChanged != null)
            {
                OnSelectedItemChanged(this, new EventArgs());
            }
        }

        private void BlockArrowDown_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            BlockArrowDown.Fill = Brushes.White;
        }

        private void BlockArrowDown_MouseLeave(object sender, MouseEventArgs e)
        {
            BlockArrowDown.Fill = Brushes.White;
        }

        private void BlockArrowUp_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BlockArrowUp.Fill = Brushes.DarkGray;
            // From the starting -1 with a non-empty list, the first press selects item 0; the
            // index never passes Count - 1.
            if (current_index + 1 < ObjectList.Count)
            {
                CurrentIndex++;
            }
            if (OnSelectedItemChanged != null)
            {
                OnSelectedItemChanged(this, new EventArgs());
            }
        }

        private void BlockArrowUp_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            BlockArrowUp.Fill = Brushes.White;
        }

        private void BlockArrowUp_MouseLeave(object sender, MouseEventArgs e)
        {
            BlockArrowUp.Fill = Brushes.White;
        }
        public int CurrentIndex
        {
            get
            {
                return current_index;
            }
            set
            {
                // There is no range check here; out-of-range values are kept and shown as "-".
                current_index = value;
                RefreshLayout();
            }
        }
        public int CurrentPhysicalIndex
        {
            get
            {
                if (0 <= current_index && current_index < ObjectList.Count)
                {
                    return ObjectList[current_index].PhysicalIndex;
                }
                else
                {
                    return -1;
                }
            }
        }
        public int CurrentLogicalIndex
        {
            get
            {
                if (0 <= current_index && current_index < ObjectList.Count)
                {
                    return ObjectList[current_index].LogicalIndex;
                }
                else
                {
                    return -1;
                }
            }
        }

    }
    public class UpDownItem
    {
        private int _PhysicalIndex;
        private int _LogicalIndex;
        private string _Caption;

        /// <summary>
        /// These defaults match what the control shows and reports when no item is selected.
        /// </summary>
        public UpDownItem()
        {
            _PhysicalIndex = -1;
            _LogicalIndex = -1;
            _Caption = "-";
        }
        public UpDownItem(int physical_index, int logical_index, string caption)
        {
            _PhysicalIndex = physical_index;
            _LogicalIndex = logical_index;
            _Caption = caption;
        }

        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value; }
        }
        public int PhysicalIndex
        {
            get { return _PhysicalIndex; }
            set { _PhysicalIndex = value; }
        }
        public int LogicalIndex
        {
            get { return _LogicalIndex; }
            set { _LogicalIndex = value; }
        }
    }
}
