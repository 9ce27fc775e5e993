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
    public enum PageInputLevelSetupStatus
    {
        READY_TO_START = 0,
        START = 1,
        CHS_PROCESSING = 2,
        ALL_CHANNELS_COMPLETE = 16
    }

}
