/*
 * Carries a delay change, as a type code and a delay value, to DelayEvent subscribers.
 */
namespace FilterSettingsCtrl
{
    using System;
    public class DelayEventArgs : System.EventArgs
    {
        public int Type;
        public int Delay;
        public DelayEventArgs(int type, int delay)
        {
            Type = type;
            Delay = delay;
        }
    }
}
