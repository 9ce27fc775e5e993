using TelteZo;

namespace FilterSettingsCtrl
{
    /// <summary>
    /// Channel and loudspeaker codes ReferenceFilterSettings reads from OutChannelConfig.ChannelType
    /// (position bits, L/R bits 0x18, Defines.LOUDSPEAKER_BANDWIDTH in the low 3 bits) and
    /// OutChannelConfig.LoudspeakerType (TelteZo.LoudspeakerTypes).
    /// </summary>
    public static class SetupPage
    {
        public static class AssignMlti
        {
            public const int MlID = 0xE0;       // position bits of the through-bass channels
            public const int TW_L = 0x80;       // Defines.CHANNEL_TYPE.CH_SB (CH_SL, CH_SR)
            public const int DAC_CH = 0x07;     // band bits
            public const int FULL = 0x00;       // LB_FR
            public const int MID = 0x01;        // LB_MD
            public const int MH = 0x02;         // LB_MH
            public const int TW = 0x03;         // LB_TW
            public const int WFR = 0x04;        // LB_WF
            // full-range unit: mid-high HP at 500 Hz, woofer LP at 500 Hz
            public const int LS_TYPE_OTHER = (int)LoudspeakerTypes.SPKR_FULL;
            // dual-cone unit, left unfiltered on a mid-high channel; no LoudspeakerTypes member carries it
            public const int LS_TYPE_DC = 0x80;
        }
    }
}
