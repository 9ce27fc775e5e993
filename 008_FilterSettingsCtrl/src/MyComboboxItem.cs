namespace FilterSettingsCtrl
{
    using System;
    using FilterPassTrasposedDirect2;
    // Creates a data structure for storing indexed data in combobox.
    internal class MyComboboxItem
    {
        public string Text
        {
            get;
            set;
        }
        public object Value
        {
            get;
            set;
        }
        public int Index
        {
            get;
            set;
        }
        public MyComboboxItem()
        {
            Index = -1;
            Value = null;
            Text = string.Empty;
        }
        public MyComboboxItem(int ind, object val, string txt)
        {
            Index = ind;
            Value = val;
            Text = txt;
        }
        // Prints what is displayed in a combobox.
        public override string ToString()
        {
            return Text;
        }
    }
}
