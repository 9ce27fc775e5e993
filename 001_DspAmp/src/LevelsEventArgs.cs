/*
 * Event arguments of the levels control (LevelsCtrl.Levels). Channel numbers are output slots
 * (indexes into DeviceIO.OutChannels); CheckEventArgs.Index is the slot itself, LevelEventArgs.Index
 * is slot + 1, negative when the level of slot -Index-1 is synced to the channels marked in Flags.
 */
using System;

namespace LevelsCtrl
{
    public class CheckEventArgs : EventArgs
    {
        public int Index;
        public bool Value;

        public CheckEventArgs(int index, bool value)
        {
            Index = index;
            Value = value;
        }
    }

    public class LevelEventArgs : EventArgs
    {
        public int Index;
        /// <summary>Linear level of every slot (flag 1 entries in dB).</summary>
        public float[] Levels;
        /// <summary>Per slot, for a sync: 0 untouched, 1 set from Levels in dB, 2 set to the source's level.</summary>
        public int[] Flags;

        public LevelEventArgs(int index, float[] levels, int[] flags)
        {
            Index = index;
            Levels = levels;
            Flags = flags;
        }
    }

    public class SliderEventArgs : EventArgs
    {
        public double Value_lin;

        public SliderEventArgs(double value_lin)
        {
            Value_lin = value_lin;
        }
    }

    public class HelpEventArgs : EventArgs
    {
        public string Code;

        public HelpEventArgs(string code)
        {
            Code = code;
        }
    }
}
