/*
 * Defines the message kinds and the progress codes used by the de-equalization analysis and input
 * level setup steps.
 */
namespace WizardCtrl
{
    public enum WND_MESSAGE_TYPE
    {
        WND_MESSAGE_NONE = 0,
        WND_MESSAGE_SUCCESS,
        WND_MESSAGE_WARNING,
        WND_MESSAGE_ERROR,
        WND_MESSAGE_SYNCH
    }

    /// <summary>
    /// The button a message box was closed with: its MessageBoxResult is 1, 2 or 3 for Button1..3.
    /// </summary>
    public enum WND_MESSAGE_BUTTON
    {
        WND_MESSAGE_BUTTON_LEFT = 1,
        WND_MESSAGE_BUTTON_CANCEL = 3
    }

    public enum PageDeEqualizationAnalysisStatus
    {
        READY_TO_START = 0,

        /// <summary>
        /// One code per channel, 1 to 8. The completion code (16) and the no-signal code (0xff) lie
        /// outside that run.
        /// </summary>
        FRONT_PROCESSING_FL = 1,
        FRONT_PROCESSING_FR = 2,
        FRONT_PROCESSING_RL = 3,
        FRONT_PROCESSING_RR = 4,
        FRONT_PROCESSING_CN = 5,
        FRONT_PROCESSING_SB = 6,
        FRONT_PROCESSING_SL = 7,
        FRONT_PROCESSING_SR = 8,

        ALL_FRONTS_COMPLETE = 16,
        NO_SIGNAL = 0xff,

    }
    /// <summary>
    /// Lamp of one input after the input level setup: OFF (too low), GREEN (ok), RED (clipping).
    /// </summary>
    public enum InputLevelResult
    {
        LOW = 0,
        OK = 1,
        CLIP = 2
    }

    /// <summary>
    /// Message ids of Wizard.SendMessageToParent besides the device opcodes the pages send
    /// (Defines.OPCODES MSG_INPUT_CLIP, MSG_SENSITIVITY, MSG_CONFIG_IN, MSG_ANALYSIS_SETUP,
    /// MSG_DEEQ_CURVE_METER).
    /// </summary>
    public enum WIZARD_MESSAGE
    {
        WIZARD_FINISH = 0x100
    }

    public enum PageInputLevelSetupStatus
    {
        READY_TO_START = 0,
        START = 1,
        CHS_PROCESSING = 2,
        ALL_CHANNELS_COMPLETE = 16
    }

}
