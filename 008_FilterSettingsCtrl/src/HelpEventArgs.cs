/*
 * Carries the help code string that HelpModeEvent handlers receive.
 */
namespace FilterSettingsCtrl
{
    using System;
    public class HelpEventArgs : System.EventArgs
    {
        public string Code;
        public HelpEventArgs(string code)
        {
            Code = code;
        }
    }
}
