using System;
using TelteZo;

namespace DraggingEqualizerCtrl
{
    /// <summary>Event argument class carrying equalizer filters and pinpoints.</summary>
    public class EqSettingsEventArgs : EventArgs
    {
        public int retval;
        public int msgtype;
        public readonly int MAX_FILTERS;
        public readonly int MAX_PINPOINTS;
        public BiquadParams[] Filters;
        public Pinpoint[] Pinpoints;
        // Equalizer state sent with every message: bypass (0 off, 1 on) and L/R link
        // (-1 no linked channel, 0 off, 1 on).
        public int EQBypass;
        public int EQLinkLR;
        ////////////////////////////////////////////
        public EqSettingsEventArgs(int max_filters, int max_pinpoints)
                : base()
        {         
            retval = 0;
            msgtype = 0;
            MAX_FILTERS = max_filters;
            MAX_PINPOINTS = max_pinpoints;
            Filters = new BiquadParams[MAX_FILTERS];
            Pinpoints = new Pinpoint[MAX_PINPOINTS];
            // Fills both arrays at once, so every slot holds an object before any caller indexes
            // Filters or Pinpoints.
            EQSetFlat();
        }
        /////////////////////////////////////////////
        public void EQSetFlat()
        {
            // Each call replaces every element with a new object, so references to the old
            // elements stop tracking the arrays.
            for(int K=0; K<MAX_FILTERS; K++)
                Filters[K] = new BiquadParams(0,0x74AF2123,0x7EE7AA4B,0x20000000);
            // Unused filters are all set to type = 0 (peaking filter).
            for (int K = 0; K < MAX_PINPOINTS; K++)
                Pinpoints[K] = new Pinpoint((float)Math.Log10(1000.0), 0.0f, 2, -1);
            // Pinpoint type = -1: unused, no point is drawn; 0 dB keeps the line flat.
        }
        /////////////////////////////////////////////
        public void SetFilterParams(int index, int type, float f1, float f2, float f3)
        {
            // An index outside 0..MAX_FILTERS-1 is ignored silently: nothing is written and no
            // exception is thrown.
            if((0<=index) && (index<MAX_FILTERS))
            {
                Filters[index].Type = type;
                if(type==0) // Peaking filter
                {
                    // P1 and P2 use a 1.31 fixed-point layout, so only values in roughly [-1, 1)
                    // fit.
                    Filters[index].P1 = Utils.Float2UInt_32(1,31,f1);
                    Filters[index].P2 = Utils.Float2UInt_32(1,31,f2);
                    // P3 uses a 3.29 layout, which leaves room for values up to about 4; this fits
                    // the linear gain A that EqPeak returns.
                    Filters[index].P3 = Utils.Float2UInt_32(3,29,f3);
                }
                else if (type == 1 || type == 2) // Low / high shelving: {gain dB, f0 Hz, Q}
                {
                    // f0 in 17.15 and Q in 4.28 give the flat words of TelteZo EQSettings.EQSetFlat
                    // (100 Hz -> 3276800, 16 kHz -> 524288000, Q 1 -> 268435456); gain in 8.24.
                    Filters[index].P1 = Utils.Float2UInt_32(8,24,f1);
                    Filters[index].P2 = Utils.Float2UInt_32(17,15,f2);
                    Filters[index].P3 = Utils.Float2UInt_32(4,28,f3);
                }
                else
                {
                    // Any other type gets zeroed parameters, so the three float arguments
                    // are ignored.
                    Filters[index].P1 = 0;
                    Filters[index].P2 = 0;
                    Filters[index].P3 = 0;
                }
            }
        }
    }
}
