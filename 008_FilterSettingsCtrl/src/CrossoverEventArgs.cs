using System;

namespace FilterSettingsCtrl
{
    public class CrossoverEventArgs : EventArgs
    {
        public int MessageType { get; set; }
        public int FilterType { get; set; }
        public int FilterModel { get; set; }
        public int LpFc { get; set; }
        public int HpFc { get; set; }
        public int LpSlope { get; set; }
        public int HpSlope { get; set; }
        public bool InvertPhase { get; set; }
        public int XOLinkLR { get; set; }

        public CrossoverEventArgs(int message_type, int type, int model, int lp_fr, int hp_fr, int lp_sl, int hp_sl, bool ip, int linkLR)
        {
            MessageType = message_type;
            FilterType = type;
            FilterModel = model;
            LpFc = lp_fr;
            HpFc = hp_fr;
            LpSlope = lp_sl;
            HpSlope = hp_sl;
            InvertPhase = ip;
            XOLinkLR = linkLR;
        }
    }
}
