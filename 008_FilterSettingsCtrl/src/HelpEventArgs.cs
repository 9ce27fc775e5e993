using System;

namespace FilterSettingsCtrl
{
    public class HelpEventArgs : EventArgs
    {
        public string ID_PAGE { get; set; }

        public HelpEventArgs(string id)
        {
            ID_PAGE = id;
        }
    }
}
