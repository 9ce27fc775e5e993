/*
 * Hosts the configuration wizard (Settings > Configuration wizard). The wizard works on its own
 * copy of the configuration; this window answers its pages' device requests through Message, and
 * on Finish copies the result into the live configuration and closes with DialogResult true, the
 * main window then writing it to the device. Cancel closes with false and changes nothing.
 */
using System.Windows;
using Defines;
using Language;
using TelteZo;
using USBCommLib;
using WizardCtrl;

namespace DspAmp
{
    public partial class WndWizard : Window
    {
        private DeviceConfiguration device_config;
        private bool full_path;

        public WndWizard(USBDevice usbdev, DeviceConfiguration device_config, LanguagePack langpack)
        {
            InitializeComponent();
            this.device_config = device_config;
            int customization = usbdev != null ? usbdev.CUSTOMIZATION : 0;
            full_path = customization != 1;
            LabelItem title = langpack.GetItem("06", "0201");
            Title = title != null ? title.Label : string.Empty;
            WizardControl.InitWizard(device_config, langpack, customization);
            WizardControl.SetDeviceModel(device_config.DeviceModel);
            WizardControl.OnCancelRequest += (s, e) => DialogResult = false;
            WizardControl.OnWizardMessage += WizardControl_OnWizardMessage;
        }

        /// <summary>
        /// Page requests: measurements are answered with SendMessageToWizard only when the device
        /// replied, so an offline page sees no signal.
        /// </summary>
        private void WizardControl_OnWizardMessage(object sender, WizardEventArgs e)
        {
            switch (e.MsgId)
            {
                case (int)OPCODES.MSG_INPUT_CLIP:
                    float[] rms;
                    if (Message.GetInputClip(out rms))
                        WizardControl.SendMessageToWizard(e.Index, e.MsgId, rms);
                    break;
                case (int)OPCODES.MSG_DEEQ_CURVE_METER:
                    double[] meter;
                    if (Message.MsgDeeqCurveMeter(out meter))
                        WizardControl.SendMessageToWizard(e.Index, e.MsgId, meter);
                    break;
                case (int)OPCODES.MSG_ANALYSIS_SETUP:
                    Message.MsgAnalysisSetup((byte)(int)e.Data);
                    break;
                case (int)OPCODES.MSG_CONFIG_IN:
                    for (byte i = 0; i < IOSettings.NIMAX; i++)
                        Message.MsgConfigIn(i, WizardControl.devconf.DeviceIO.InChannels[i], WizardControl.devconf.DeviceIO.AuxInputEnable);
                    break;
                case (int)OPCODES.MSG_SENSITIVITY:
                    Message.MsgSensitivity((byte[])e.Data);
                    break;
                case (int)WIZARD_MESSAGE.WIZARD_FINISH:
                    WizardSetup.CopyResult(WizardControl.devconf, device_config, full_path);
                    DialogResult = true;
                    break;
            }
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            WizardControl.StopTimer();
        }
    }
}
