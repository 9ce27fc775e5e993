/*
 * Event data that carries two integers, retval and msgtype, both starting at zero.
 */
using System;

namespace DraggingEqualizerCtrl
{
    public class SynthesisEventArgs : EventArgs
    {
        public int retval;
        public int msgtype;
        public SynthesisEventArgs()
        {
            retval = 0;
            msgtype = 0;
        }
    }
}
