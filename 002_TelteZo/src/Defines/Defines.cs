using System;

namespace Defines
{
    /// <summary>
    /// Enum for define supported device models
    /// </summary>
    public enum DEVICEMODELS
    {
        MODEL_UNK  = 0xFF,
        MODEL_APF8 = 0x03,   /**< APF-DAS3.8 device model */
        MODEL_APF5 = 0x02,   /**< APF-DAS3.5 device model */
        MODEL_APF4 = 0x01,   /**< APF-DAS3.4 device model */
        MODEL_ERR  = 0x00    /**< Indicator for connection error */
    }
    /// <summary>
    /// External amplifier options
    /// </summary>
    public enum EXTERNAL_AMPLIFIERS
    {
        EXT_NONE = 0x00,
        EXTAMP_1 = 0x01,     /**< Use of external power amplifier (FRONT) */
        EXTAMP_4 = 0x02,     /**< Use of external power amplifier (FRONT + MASTER 1-4) */
        EXTAMP_4_1 = 0x03    /**< Use of external power amplifier (FRONT + MASTER 1-5) */
    }
    /// <summary>
    /// Enum for lable of channel or set of channels type in a certain application
    /// </summary>
    [Flags]
    public enum CHANNEL_TYPE
    {
        /* Generic empty channel */
        CH_NC        = 0x0,
        CH_FL        = (20 << 1),
        CH_FL_MH     = CH_FL+2,
        CH_FL_TW     = CH_FL+3,
        CH_FL_MD     = CH_FL+1,
        CH_FL_WF     = CH_FL+4,
        CH_FR        = CH_FL+8,
        CH_FR_TW     = CH_FR+3,
        CH_FR_MD     = CH_FR+1,
        CH_FR_MH     = CH_FR+2,
        CH_FR_WF     = CH_FR+4,
        CH_RL        = (36 << 1),
        CH_RR        = CH_RL+8,
        CH_RL_TW     = CH_RL+3,
        CH_RR_TW     = CH_RR+3,
        CH_RL_WF     = CH_RL+4,
        CH_RR_WF     = CH_RR+4,
        CH_CN        = (48 << 1),
        CH_CN_TW     = CH_CN+3,
        CH_CN_WF     = CH_CN+4,
        CH_SB        = (64 << 1),
        CH_SL        = CH_SB+8,
        CH_SR        = CH_SB+8*2,
        CH_UNK       = 0xFF
    };
    [Flags]
    public enum AUX_CHANNEL_TYPE
    {
        CH_AUX_L = (29 << 3),
        CH_AUX_R = (30 << 3)
    }
    /// <summary>
    /// Enum for coding the loudspeaker bandwidth label (different ones for Front and Subwoofer outputs)
    /// </summary>
    [Flags]
    public enum LOUDSPEAKER_BANDWIDTH
    {
        LB_FR = 0x00,
        LB_MD = 0x01,     
        LB_MH = 0x02,     
        LB_TW = 0x03,     
        LB_WF = 0x04      
    };
    /// <summary>
    /// Enum for coding the loudspeaker type
    /// </summary>
    [Flags]
    public enum LOUDSPEAKER_TYPE
    {
        LS_NO = 0x00,
        LS_WF = 0x01,
        LS_MD = 0x02,
        LS_TW = 0x04,

        LS_SB = 0x08,
        LS_PS = 0x10,

        LS_2W = 0x20,
        LS_3W = 0x40
    };
    /// <summary>
    /// Opcodes definitions to be used in communication Software -> Device
    /// </summary>
    public enum OPCODES
    {
        MSG_MASTER_VOLUME             = 0x50,
        MSG_SUBWOOFER_VOLUME          = 0x0D,
        MSG_CHANNEL_LEVEL             = 0x7E,
        MSG_CHANNEL_MUTE              = 0x79,
        MSG_CHANNEL_SOLO              = 0x78,
        MSG_SOURCE_SWITCH             = 0x7A,
        MSG_PRESET_SWITCH             = 0x7D,
        MSG_CONFIG_IN                 = 0xA3,
        MSG_CONFIG_OUT                = 0xA4,
        MSG_AUDIO_MUTE                = 0x55,
        MSG_MIXER_IN                  = 0xA7,
        MSG_ANALYSIS_SETUP            = 0xAB,
        MSG_XO                        = 0x74,
        MSG_EQ                        = 0x73,
        MSG_DL                        = 0x75,
        MSG_EQ_INFO                   = 0x76,
        MSG_DL_POSITION               = 0x96,
        MSG_WORKING_MODE              = 0x5D,
        MSG_LIMITER_BASSBOOST         = 0x81,
        MSG_BB                        = 0x8F,
        MSG_LIMITER_REGION            = 0x8E,
        MSG_EXT_AMPLI                 = 0x82,
        MSG_ENCODER_POSITION          = 0x83,
        MSG_GET_CURRENT_SOURCE        = 0x84,
        MSG_GET_CURRENT_PRESET        = 0x85,
        MSG_MISC_SETTINGS             = 0xC6,
        MSG_OEM_SETTINGS              = 0xC7,
        MSG_SENSITIVITY               = 0xC2,
        MSG_INPUT_CLIP                = 0xC3,
        MSG_DEEQ_CURVE_METER          = 0xC4,
        MSG_DEEQ_CURVE_ROUTER         = 0xC5,
        MSG_AD_CONVERTERS             = 0x61,
        MSG_SYNCH_START               = 0xA5,
        MSG_SYNCH_STOP                = 0xA6,
        MSG_FL                        = 0x86,
        MSG_FL_STAT                   = 0x92,
        MSG_FINALIZE                  = 0xC9,
        MSG_RUN_BOOTLOADER            = 0x0c,
        MSG_RESET_FACTORY_DEFAULT     = 0xD6,
        MSG_SAVE_HW_PRESET            = 0xD7,
        MSG_READ_HW_PRESET            = 0xD8,
        MSG_LOAD_HW_PRESET            = 0xD9,
        MSG_SERIAL_NUMBER             = 0x0B,
        MSG_DRC_FWVER_QUERY           = 0x39,
        MSG_DRC_PCBYE                 = 0x35,
        MSG_DEVICE_RESET              = 0x08,
        MSG_DSP_READ                  = 0x88,
        MSG_DSP_WRITE                 = 0x87,
        MSG_PING                      = 0x99,
        MSG_MEMORY_REPORT             = 0x89,
        MSG_FLASH_DUMP                = 0x91,
        MSG_EEPROM_DUMP               = 0x93,
        MSG_CALIBRATION_DATA          = 0x94
    }
    /// <summary>
    /// Enum for filter type setting for Cross-Over activity
    /// </summary>
    public enum FILTERTYPES
    {
        FULL_RANGE = 0x00,   /* SETTING: full range output */
        LOW_PASS   = 0x01,   /* SETTING: low pass filter */
        HIGH_PASS  = 0x02,   /* SETTING: high pass filter */
        BAND_PASS  = 0x03    /* SETTING: band pass filter */
    }
    /// <summary>
    /// Enum for filter model setting for Cross-Over activity
    /// </summary>
    public enum FILTERMODELS
    {
        LINKWITZ  = 0x00,   /* SETTING: Linkwitz model filter */
        BUTTERWORTH = 0x01   /* SETTING: Butterworth model filter */
    }
    /// <summary>
    /// Enum for filter slope setting for Cross-Over activity
    /// </summary>
    public enum FILTERSLOPES
    {
        SLOPE_06_DB_OCT = 0x00,   /* SETTING: 06 dB/oct slope */
        SLOPE_12_DB_OCT = 0x01,   /* SETTING: 12 dB/oct slope */
        SLOPE_18_DB_OCT = 0x02,   /* SETTING: 18 dB/oct slope (only for Butterworth filter model) */
        SLOPE_24_DB_OCT = 0x03    /* SETTING: 24 dB/oct slope */
    }
    /// <summary>
    /// Enum for general and neat status representation
    /// </summary>
    public enum GENERICSTATUS
    {
        STATUS_DISABLED = 0x00,
        STATUS_ENABLED  = 0x01
    }
    /// <summary>
    /// Enum for Delay Reference Point setting for Delay activity
    /// </summary>
    public enum DELAYREFERENCEPOSITION
    {
        POSITION_FL  = 0x00,
        POSITION_FC  = 0x01,
        POSITION_FR  = 0x02,
        POSITION_BC  = 0x03
    }
    /// <summary>
    /// Enum for the Left/Right mask and values of the channel type
    /// </summary>
    public enum CHANNEL_MASK_LR
    {
        MASK_LR = 3<<3,
        VALUE_MONO = 0<<3,
        VALUE_LEFT = 1 << 3,
        VALUE_RIGHT = 2 << 3
    }
    /// <summary>
    /// Enum for device connection status
    /// </summary>
    [Flags]
    public enum DEVICE_CONNECTION_STATUS
    {
        FIRST_CONNECTION = -1,
        NOT_CONNECTED = 0x00,
        APPLICATION = 0x01,      /**< Application mode indicator */
        BOOTLOADER = 0x02        /**< Bootloader mode indicator */
    }
}
