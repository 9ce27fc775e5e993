/*
 * Event data that carries one string code, passed in through the constructor.
 */
using System;

namespace DraggingEqualizerCtrl
{
    public class HelpEventArgs : EventArgs
    {
        public string Code;
        public HelpEventArgs(string code)
        {
            Code = code;
        }
    }
}
