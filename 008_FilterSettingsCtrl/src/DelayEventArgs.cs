using System;

namespace FilterSettingsCtrl
{
    public class DelayEventArgs : EventArgs
    {
        public int FDSType { get; set; }
        public int Value { get; set; }

        public DelayEventArgs(int fdstype, int val)
        {
            FDSType = fdstype;
            Value = val;
        }
    }
}
