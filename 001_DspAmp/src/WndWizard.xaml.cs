/*
 * Hosts the configuration wizard (Settings > Configuration wizard). The wizard works on a
 * configuration of its own that starts with only device_config's sensitivities and device model;
 * this window answers its pages' device requests through Message, so the input layout and the
 * sensitivities the pages choose reach a connected device before Finish. On Finish it copies the
 * result into device_config and closes with DialogResult true, the main window then writing it
 * to the device. Cancel or closing leaves device_config as it is: a running analysis is ended
 * and a connected device gets device_config's input layout and sensitivities back.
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
        private USBDevice usbdev;
        private DeviceConfiguration device_config;
        private bool full_path;
        private int analysis;

        public WndWizard(USBDevice usbdev, DeviceConfiguration device_config, LanguagePack langpack)
        {
            InitializeComponent();
            this.usbdev = usbdev;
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
                    analysis = (int)e.Data;
                    Message.MsgAnalysisSetup((byte)analysis);
                    break;
                case (int)OPCODES.MSG_CONFIG_IN:
                    SendConfigIn(WizardControl.devconf);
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

        private void SendConfigIn(DeviceConfiguration dc)
        {
            for (byte i = 0; i < IOSettings.NIMAX; i++)
                Message.MsgConfigIn(i, dc.DeviceIO.InChannels[i], dc.DeviceIO.AuxInputEnable);
        }

        /// <summary>
        /// Every way out (Finish, Cancel, the title bar, CloseAllWindows) ends here: an analysis
        /// the page did not complete is ended, and without Finish a connected device gets back
        /// the input layout and sensitivities device_config still holds.
        /// </summary>
        private void Window_Closed(object sender, System.EventArgs e)
        {
            WizardControl.StopTimer();
            if (analysis != 0)
                Message.MsgAnalysisSetup(0);
            if (DialogResult != true && usbdev != null && usbdev.IsDeviceAttached)
            {
                SendConfigIn(device_config);
                Message.MsgSensitivity(device_config.Sensitivity);
            }
        }
    }
}
