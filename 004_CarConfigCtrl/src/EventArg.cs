/*
 * Two EventArgs subclasses: one carries an arbitrary object value, the other a help code string.
 */
using System;

namespace CarConfigCtrl
{
    public class ObjEventArgs : EventArgs
    {
        public object value;

        /// <summary>
        /// Value starts as a new non-null object until a sender assigns its own.
        /// </summary>
        public ObjEventArgs() { value = new object(); }
    }
    public class HelpEventArgs : EventArgs
    {
        public string Code;

        public HelpEventArgs(string code)
        {
            this.Code = code;
        }
    }
}
