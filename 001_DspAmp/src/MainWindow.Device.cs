/*
 * Device and settings menu jobs of the main window: Synchronize read/write, hardware presets and
 * factory reset (then the configuration is read again), sensitivity, input configuration,
 * diagnostic (live monitor) and the standard/expert working mode.
 */
using System.Windows;
using System.Windows.Controls;
using TelteZo;
using WizardCtrl;

namespace DspAmp
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Handles the device and settings menu items of the main window, mostly by passing work to
        /// DeviceRead, DeviceWrite and modal dialogs that share device_config. Preset loads and
        /// factory resets first need a yes from AskYesNo. They then hand the device's success flag
        /// to RunAndRead, which either reads the configuration back or shows an error box. A
        /// working-mode change updates device_config at once, sends the mode only to an attached
        /// device and redraws the panels. ShowDeviceMenus mirrors device_config into the menu check
        /// marks and the seven preset headers.
        /// </summary>
        private void SynchronizeMenu_ReadItem_Click(object sender, RoutedEventArgs e)
        {
            DeviceRead();
        }

        private void SynchronizeMenu_WriteItem_Click(object sender, RoutedEventArgs e)
        {
            DeviceWrite();
        }

        /// <summary>
        /// Preset items 1..7 carry their hardware-preset index in Tag.
        /// </summary>
        private void LoadPresetMenu_PresetItem_Click(object sender, RoutedEventArgs e)
        {
            // The Tag string is parsed with byte.Parse, so a Tag that is not a number from 0 to
            // 255 throws instead of loading a preset.
            if (AskYesNo("0205"))
                RunAndRead(Message.MsgLoadHwPreset(byte.Parse((string)((MenuItem)sender).Tag)), "0305");
        }

        private void DeviceMenu_ResetFactoryDefaultItem_Click(object sender, RoutedEventArgs e)
        {
            if (!AskYesNo("0206"))
                return;
            // The busy label and cursor frame only the reset call itself; RunAndRead then starts
            // its own busy phase through DeviceRead.
            SetBusyStatus(true, langpack.GetItem("08", "1007"));
            bool ok = Message.MsgResetFactoryDefault();
            SetBusyStatus(false, langpack.GetItem("08", "1001"));
            RunAndRead(ok, "0304");
        }

        private void SettingsMenu_SensitivityItem_Click(object sender, RoutedEventArgs e)
        {
            // Reuses the status-bar handler, so the menu item and the status-bar button open the
            // same sensitivity window.
            MainStatusBar_InputLevelFineSettings_Click(sender, e);
        }

        private void SettingsMenu_InputConfigurationItem_Click(object sender, RoutedEventArgs e)
        {
            WndInputConfiguration win = new WndInputConfiguration(device_config, langpack);
            win.Owner = this;
            win.ShowDialog();
        }

        private void HelpMenu_DiagnosticItem_Click(object sender, RoutedEventArgs e)
        {
            WndLiveMonitor win = new WndLiveMonitor(usbdev, device_config);
            win.Owner = this;
            win.ShowDialog();
        }

        private void ModeMenu_StandardItem_Click(object sender, RoutedEventArgs e)
        {
            SetWorkingMode(0);
        }

        private void ModeMenu_ExpertItem_Click(object sender, RoutedEventArgs e)
        {
            SetWorkingMode((byte)WorkingModes.MANUAL);
        }

        private void SetWorkingMode(byte mode)
        {
            // device_config changes even with no device attached, so the panels and a later write
            // reflect the new mode.
            device_config.WorkingMode = mode;
            if (usbdev.IsDeviceAttached)
                Message.MsgWorkingMode(mode);
            ShowConfiguration();
        }

        /// <summary>
        /// After a preset load or reset: an error box (error_index, group 08) when the device did
        /// not take it, else the configuration is read again.
        /// </summary>
        private void RunAndRead(bool ok, string error_index)
        {
            if (ok)
            {
                // DeviceRead closes the other dialogs and replaces device_config and its snapshot
                // only when the read succeeds.
                DeviceRead();
                return;
            }
            // Header 03 selects the error title of group 08, and error_index selects the message
            // beneath it.
            ShowMessage("03", error_index, WND_MESSAGE_TYPE.WND_MESSAGE_ERROR);
        }

        private bool AskYesNo(string message_index)
        {
            WndMessageBox box = new WndMessageBox(this, langpack.GetItem("08", "02"), langpack.GetItem("08", message_index),
                langpack.GetItem("99", "9902"), langpack.GetItem("99", "9903"), WND_MESSAGE_TYPE.WND_MESSAGE_WARNING, false);
            box.ShowDialog();
            // Only the left button counts as yes; the other button, or any other close, returns
            // false.
            return box.MessageBoxResult == (int)WND_MESSAGE_BUTTON.WND_MESSAGE_BUTTON_LEFT;
        }

        /// <summary>
        /// The working-mode checks and the hardware preset names of device_config (unavailable
        /// presets disabled).
        /// </summary>
        private void ShowDeviceMenus()
        {
            ModeMenu_StandardItem.IsChecked = device_config.WorkingMode == 0;
            ModeMenu_ExpertItem.IsChecked = device_config.WorkingMode == (byte)WorkingModes.MANUAL;
            BassBoostMenu_DisabledItem.IsChecked = device_config.LimiterBassboostStatus == (byte)Defines.GENERICSTATUS.STATUS_DISABLED;
            BassBoostMenu_EnabledItem.IsChecked = device_config.LimiterBassboostStatus == (byte)Defines.GENERICSTATUS.STATUS_ENABLED;
            DeEqualizerMenu_DisabledItem.IsChecked = device_config.FlattenerStatus == (byte)Defines.GENERICSTATUS.STATUS_DISABLED;
            DeEqualizerMenu_EnabledItem.IsChecked = device_config.FlattenerStatus == (byte)Defines.GENERICSTATUS.STATUS_ENABLED;
            MenuItem[] presets = { LoadPresetMenu_Preset1Item, LoadPresetMenu_Preset2Item, LoadPresetMenu_Preset3Item,
                LoadPresetMenu_Preset4Item, LoadPresetMenu_Preset5Item, LoadPresetMenu_Preset6Item, LoadPresetMenu_Preset7Item };
            // Each preset item i takes entry i of HardwarePresets, so that array must hold at
            // least seven entries.
            for (int i = 0; i < presets.Length; i++)
            {
                // For example, i = 0 gives a header of "1 " followed by that preset's name.
                presets[i].Header = (i + 1) + " " + device_config.HardwarePresets[i].PresetName;
                // A PresetIndex of -1 disables the item, but its header is still set.
                presets[i].IsEnabled = device_config.HardwarePresets[i].PresetIndex != -1;
            }
        }
    }
}
