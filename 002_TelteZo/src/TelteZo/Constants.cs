using System;

namespace TelteZo
{
    /// <summary>
    /// Output layout passed to DeviceConfiguration.SetDeviceOutput (IOSettings.SetIOConfig cases)
    /// </summary>
    public static class DeviceOutputs
    {
        public const byte XMA_PRO_OUT = 1;   /* Viper 1_9 */
        public const byte XMA_OUT = 3;       /* Viper 2_0 */
    }
    /// <summary>
    /// External amplifier connection passed to DeviceConfiguration.SetDeviceOutput
    /// </summary>
    public static class DeviceConnections
    {
        public const byte STANDALONE = 0;    /* no external amplifier */
    }
    /// <summary>
    /// Device model codes (Defines.DEVICEMODELS under another name)
    /// </summary>
    public enum DEVICE_MODELS
    {
        DEVICE_MODEL_APF_464M = 0x01         /* MODEL_APF4 */
    }
    public enum WorkingModes
    {
        MANUAL = 1
    }
    public enum DevicePresets
    {
        STEREO = 0
    }
    public enum SourceTypes
    {
        STEREO = 0
    }
    /// <summary>
    /// Left/right link of a channel's EQ and crossover (EQLinkLR, XOLinkLR)
    /// </summary>
    public enum RelatedChannel
    {
        NO_RELATED_CHANNEL = -1,
        L_R_RELATED_CHANNEL_MANUAL_MODE = 0,
        L_R_RELATED_CHANNEL = 1
    }
    /// <summary>
    /// Output channel type codes (see Defines.CHANNEL_TYPE); IS_LOUDSPK_CHANNEL is the left/right mask
    /// </summary>
    public enum ChannelTypes
    {
        IS_LOUDSPK_CHANNEL = 0x18,
        OUT_FULL_BAND_CHANNEL = 0x2B,
        OUT_LOW_BAND_CHANNEL = 0x2C,
        OUT_FULL_BAND_R_CHANNEL = 0x33,
        OUT_LOW_BAND_R_CHANNEL = 0x34,
        OUT_SUBWOOFER_CHANNEL = 0x4C,
        OUT_SUBWOOFER_R_CHANNEL = 0x54,
        OUT_PRO_XMA_CH0_CHANNEL = 0xE0,
        OUT_PRO_XMA_CH1_CHANNEL = 0xE8
    }
    /// <summary>
    /// Loudspeaker driven by an output (OutChannelConfig.LoudspeakerType), one bit each.
    /// FilterSettingsCtrl.SetupPage.AssignMlti.LS_TYPE_OTHER is SPKR_FULL.
    /// </summary>
    [Flags]
    public enum LoudspeakerTypes
    {
        SPKR_NOT_IN_USE = 0x00,
        SPKR_FULL = 0x01,
        SPKR_MID_WOOFER = 0x02,
        SPKR_TWEETER = 0x04,
        SPKR_SUBWOOFER = 0x08,
        SPKR_HPF_24DB = 0x10,
        SPKR_HPF_36DB = 0x20,
        SPKR_LPF_36DB = 0x40
    }
    /// <summary>
    /// Input channel type (InChannelConfig.ChannelType)
    /// </summary>
    public static class ChannelType
    {
        public const int OFF = 0;
    }
}
