/*
 * Routes help clicks to online help pages and opens tutorials, manuals, product registration and
 * update checks. It also enables or disables menus from a connection status code, shows the busy
 * status and decides whether exit may go ahead. Every web action builds the same inputs: a device
 * id string chosen by model, usually the language code, and a topic code. Any non-zero return from
 * these calls shows one shared error box. OnExit compares the live configuration with the snapshot
 * in read_device_config, which the device read stores, to find unsaved changes.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.IO;
using System.Xml;
using System.Reflection;
using Defines;
using WizardCtrl;

namespace DspAmp
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Help-mode click on the offline item: opens the fixed help topic passed below for the
        /// current model and language, reports a failure, and leaves help mode afterward whether or
        /// not the page opened.
        /// </summary>
        private void MainMenu_HelpModeOfflineItem_PreviewMouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            int status;
            string device_id;

            // Only the APF_464M model maps to a fixed id string; every other model passes an empty
            // string, in this handler and in all the web handlers below.
            if (device_config.DeviceModel == (byte)TelteZo.DEVICE_MODELS.DEVICE_MODEL_APF_464M)
                device_id = "66755005";
            else
                device_id = string.Empty;

            // Passing langpack.Code lets the help page follow the language the interface is
            // currently using.
            string language = langpack.Code;

            // Any non-zero status counts as failure; no other detail of the status is read here.
            status = WebClient.OpenHelp(device_id, language, "0000000000000106");

            if (status != 0)
            {
                WndMessageBox box = new WndMessageBox(this,
                    langpack.GetItem("08", "07"),
                    langpack.GetItem("08", "0701"),
                    langpack.GetItem("99", "9901"),
                    WND_MESSAGE_TYPE.WND_MESSAGE_ERROR, false);
                box.ShowDialog();
            }

            // Called on both outcomes, so the window stays in help mode for a single help request
            // only.
            SetHelpMode(false);
        }

        /// <summary>
        /// Same flow as the offline item, but for the settings help topic code passed below.
        /// </summary>
        private void MainMenu_HelpModeSettingsItem_PreviewMouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            int status;
            string device_id;

            if (device_config.DeviceModel == (byte)TelteZo.DEVICE_MODELS.DEVICE_MODEL_APF_464M)
                device_id = "66755005";
            else
                device_id = string.Empty;

            string language = langpack.Code;

            status = WebClient.OpenHelp(device_id, language, "0000000000000103");

            if (status != 0)
            {
                WndMessageBox box = new WndMessageBox(this,
                    langpack.GetItem("08", "07"),
                    langpack.GetItem("08", "0701"),
                    langpack.GetItem("99", "9901"),
                    WND_MESSAGE_TYPE.WND_MESSAGE_ERROR, false);
                box.ShowDialog();
            }

            SetHelpMode(false);
        }

        /// <summary>
        /// Same flow, for the memories help topic code.
        /// </summary>
        private void MainMenu_HelpModeMemoriesItem_PreviewMouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            int status;
            string device_id;

            if (device_config.DeviceModel == (byte)TelteZo.DEVICE_MODELS.DEVICE_MODEL_APF_464M)
                device_id = "66755005";
            else
                device_id = string.Empty;

            string language = langpack.Code;

            status = WebClient.OpenHelp(device_id, language, "0000000000000102");

            if (status != 0)
            {
                WndMessageBox box = new WndMessageBox(this,
                    langpack.GetItem("08", "07"),
                    langpack.GetItem("08", "0701"),
                    langpack.GetItem("99", "9901"),
                    WND_MESSAGE_TYPE.WND_MESSAGE_ERROR, false);
                box.ShowDialog();
            }

            SetHelpMode(false);
        }

        /// <summary>
        /// Same flow, for the file menu help topic code.
        /// </summary>
        private void MainMenu_HelpModeFileItem_PreviewMouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            int status;
            string device_id;

            if (device_config.DeviceModel == (byte)TelteZo.DEVICE_MODELS.DEVICE_MODEL_APF_464M)
                device_id = "66755005";
            else
                device_id = string.Empty;

            string language = langpack.Code;

            status = WebClient.OpenHelp(device_id, language, "0000000000000101");

            if (status != 0)
            {
                WndMessageBox box = new WndMessageBox(this,
                    langpack.GetItem("08", "07"),
                    langpack.GetItem("08", "0701"),
                    langpack.GetItem("99", "9901"),
                    WND_MESSAGE_TYPE.WND_MESSAGE_ERROR, false);
                box.ShowDialog();
            }

            SetHelpMode(false);
        }

        /// <summary>
        /// Hover feedback for the help highlight rectangles; the cast requires the sender to be a
        /// Rectangle, and the two opacity constants give the entered and left looks.
        /// </summary>
        private void HelpHighlights_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ((Rectangle)sender).Opacity = ENTER_HELP_OPACITY;
        }

        private void HelpHighlights_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ((Rectangle)sender).Opacity = LEAVE_HELP_OPACITY;
        }

        /// <summary>
        /// Every highlight rectangle opens the same topic, because sender is not read here; only
        /// the hover handlers care which rectangle was hit.
        /// </summary>
        private void HelpHighlights_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            int status;
            string device_id;

            if (device_config.DeviceModel == (byte)TelteZo.DEVICE_MODELS.DEVICE_MODEL_APF_464M)
                device_id = "66755005";
            else
                device_id = string.Empty;

            string language = langpack.Code;

            status = WebClient.OpenHelp(device_id, language, "0000000000000107");

            if (status != 0)
            {
                WndMessageBox box = new WndMessageBox(this,
                    langpack.GetItem("08", "07"),
                    langpack.GetItem("08", "0701"),
                    langpack.GetItem("99", "9901"),
                    WND_MESSAGE_TYPE.WND_MESSAGE_ERROR, false);
                box.ShowDialog();
            }

            SetHelpMode(false);
        }

        /// <summary>
        /// The car configuration control supplies its own topic in e.Code, so the control chooses
        /// the page rather than this window; the rest matches the menu handlers.
        /// </summary>
        private void CarConfigItem_HelpModeEvent(object sender, CarConfigCtrl.HelpEventArgs e)
        {
            int status;
            string device_id;

            if (device_config.DeviceModel == (byte)TelteZo.DEVICE_MODELS.DEVICE_MODEL_APF_464M)
                device_id = "66755005";
            else
                device_id = string.Empty;

            string language = langpack.Code;

            status = WebClient.OpenHelp(device_id, language, e.Code);

            if (status != 0)
            {
                WndMessageBox box = new WndMessageBox(this,
                    langpack.GetItem("08", "07"),
                    langpack.GetItem("08", "0701"),
                    langpack.GetItem("99", "9901"),
                    WND_MESSAGE_TYPE.WND_MESSAGE_ERROR, false);
                box.ShowDialog();
            }

            SetHelpMode(false);
        }

        /// <summary>
        /// The channels list control supplies the topic code through e.Code, with the same error
        /// box and help-mode exit.
        /// </summary>
        private void ChannelsListItem_HelpModeEvent(object sender, ChannelsListCtrl.HelpEventArgs e)
        {
            int status;
            string device_id;

            if (device_config.DeviceModel == (byte)TelteZo.DEVICE_MODELS.DEVICE_MODEL_APF_464M)
                device_id = "66755005";
            else
                device_id = string.Empty;

            string language = langpack.Code;

            status = WebClient.OpenHelp(device_id, language, e.Code);

            if (status != 0)
            {
                WndMessageBox box = new WndMessageBox(this,
                    langpack.GetItem("08", "07"),
                    langpack.GetItem("08", "0701"),
                    langpack.GetItem("99", "9901"),
                    WND_MESSAGE_TYPE.WND_MESSAGE_ERROR, false);
                box.ShowDialog();
            }

            SetHelpMode(false);
        }

        /// <summary>
        /// The levels control supplies the topic through e.Code.
        /// </summary>
        private void LevelsItem_HelpModeEvent(object sender, LevelsCtrl.HelpEventArgs e)
        {
            int status;
            string device_id;

            if (device_config.DeviceModel == (byte)TelteZo.DEVICE_MODELS.DEVICE_MODEL_APF_464M)
                device_id = "66755005";
            else
                device_id = string.Empty;

            string language = langpack.Code;

            status = WebClient.OpenHelp(device_id, language, e.Code);

            if (status != 0)
            {
                WndMessageBox box = new WndMessageBox(this,
                    langpack.GetItem("08", "07"),
                    langpack.GetItem("08", "0701"),
                    langpack.GetItem("99", "9901"),
                    WND_MESSAGE_TYPE.WND_MESSAGE_ERROR, false);
                box.ShowDialog();
            }

            SetHelpMode(false);
        }

        /// <summary>
        /// The dragging equalizer control supplies the topic through e.Code.
        /// </summary>
        private void DraggingEqualizerItem_HelpModeEvent(object sender, DraggingEqualizerCtrl.HelpEventArgs e)
        {
            int status;
            string device_id;

            if (device_config.DeviceModel == (byte)TelteZo.DEVICE_MODELS.DEVICE_MODEL_APF_464M)
                device_id = "66755005";
            else
                device_id = string.Empty;

            string language = langpack.Code;

            status = WebClient.OpenHelp(device_id, language, e.Code);

            if (status != 0)
            {
                WndMessageBox box = new WndMessageBox(this,
                    langpack.GetItem("08", "07"),
                    langpack.GetItem("08", "0701"),
                    langpack.GetItem("99", "9901"),
                    WND_MESSAGE_TYPE.WND_MESSAGE_ERROR, false);
                box.ShowDialog();
            }

            SetHelpMode(false);
        }

        /// <summary>
        /// The filter settings control supplies the topic through e.Code.
        /// </summary>
        private void FilterSettingsItem_HelpModeEvent(object sender, FilterSettingsCtrl.HelpEventArgs e)
        {
            int status;
            string device_id;

            if (device_config.DeviceModel == (byte)TelteZo.DEVICE_MODELS.DEVICE_MODEL_APF_464M)
                device_id = "66755005";
            else
                device_id = string.Empty;

            string language = langpack.Code;

            status = WebClient.OpenHelp(device_id, language, e.Code);

            if (status != 0)
            {
                WndMessageBox box = new WndMessageBox(this,
                    langpack.GetItem("08", "07"),
                    langpack.GetItem("08", "0701"),
                    langpack.GetItem("99", "9901"),
                    WND_MESSAGE_TYPE.WND_MESSAGE_ERROR, false);
                box.ShowDialog();
            }

            SetHelpMode(false);
        }

        /// <summary>
        /// Only turns help mode on; each help handler above turns it back off after one request.
        /// </summary>
        private void HelpMenu_HelpItem_Click(object sender, RoutedEventArgs e)
        {
            SetHelpMode(true);
        }

        /// <summary>
        /// Tutorials take only the device id, with no language code, and unlike the help handlers
        /// this one never changes help mode.
        /// </summary>
        private void HelpMenu_TutorialsItem_Click(object sender, RoutedEventArgs e)
        {
            int status;
            string device_id;

            if (device_config.DeviceModel == (byte)TelteZo.DEVICE_MODELS.DEVICE_MODEL_APF_464M)
                device_id = "66755005";
            else
                device_id = string.Empty;


            status = WebClient.OpenTutorial(device_id);

            if (status != 0)
            {
                WndMessageBox box = new WndMessageBox(this,
                    langpack.GetItem("08", "07"),
                    langpack.GetItem("08", "0701"),
                    langpack.GetItem("99", "9901"),
                    WND_MESSAGE_TYPE.WND_MESSAGE_ERROR, false);
                box.ShowDialog();
            }
        }

        /// <summary>
        /// The manual opens in the current interface language; help mode is not touched.
        /// </summary>
        private void HelpMenu_ManualItem_Click(object sender, RoutedEventArgs e)
        {
            int status;
            string device_id;

            if (device_config.DeviceModel == (byte)TelteZo.DEVICE_MODELS.DEVICE_MODEL_APF_464M)
                device_id = "66755005";
            else
                device_id = string.Empty;

            string language = langpack.Code;

            status = WebClient.OpenManual(device_id, language);

            if (status != 0)
            {
                WndMessageBox box = new WndMessageBox(this,
                    langpack.GetItem("08", "07"),
                    langpack.GetItem("08", "0701"),
                    langpack.GetItem("99", "9901"),
                    WND_MESSAGE_TYPE.WND_MESSAGE_ERROR, false);
                box.ShowDialog();
            }
        }

        /// <summary>
        /// Registration sends two identifiers: the model-based id string and the serial number read
        /// from the attached device.
        /// </summary>
        private void HelpMenu_RegisterProductItem_Click(object sender, RoutedEventArgs e)
        {
            int status;
            string device_id; // device id number (label sticker)
            byte[] sn = null; // device serial number

            if (device_config.DeviceModel == (byte)TelteZo.DEVICE_MODELS.DEVICE_MODEL_APF_464M)
                device_id = "66755005";
            else
                device_id = string.Empty;

            // If the read leaves sn null, registration still goes ahead with an empty serial
            // rather than stopping.
            Message.MsgReadSerialNumber(out sn);

            string device_sn;
            // The serial bytes are decoded as UTF-8, so the bytes 0x41 0x42 0x43 become "ABC".
            if (sn != null)
                device_sn = System.Text.Encoding.UTF8.GetString(sn);
            else
                device_sn = string.Empty;

            status = WebClient.RegisterProduct(device_id, device_sn);

            if (status != 0)
            {
                WndMessageBox box = new WndMessageBox(this,
                    langpack.GetItem("08", "07"),
                    langpack.GetItem("08", "0701"),
                    langpack.GetItem("99", "9901"),
                    WND_MESSAGE_TYPE.WND_MESSAGE_ERROR, false);
                box.ShowDialog();
            }
        }

        /// <summary>
        /// Startup update check that sends the app version and, when available, the device firmware
        /// version. A return code of 1 is the only one that prompts the user, and the full check
        /// runs only when the left button is chosen. Returns the site's answer (1 newer, 0 none,
        /// other on error).
        /// </summary>
        private int AutoCheckUpdate()
        {
            int returnCode;
            string device_id; // device id number (label sticker)

            if (device_config.DeviceModel == (byte)TelteZo.DEVICE_MODELS.DEVICE_MODEL_APF_464M)
                device_id = "66755005";
            else
                device_id = string.Empty;

            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName appName = assembly.GetName();

            string appVersion = appName.Version.Major.ToString() + "." + appName.Version.Minor.ToString() + "." +
                appName.Version.Build.ToString() + "." + appName.Version.Revision.ToString();

            // Firmware version stays empty in three cases: no usb object, no device attached, or
            // CUSTOMIZATION equal to 1. Only the remaining case reads FirmwareVersion.
            string firmwareVersion;
            if (usbdev == null)
                firmwareVersion = string.Empty;
            else
            {
                if (usbdev.IsDeviceAttached)
                {
                    if (usbdev.CUSTOMIZATION != 1)
                        firmwareVersion = usbdev.FirmwareVersion;
                    else
                        firmwareVersion = string.Empty;
                }
                else
                    firmwareVersion = string.Empty;
            }

            // Any return other than 1, including an error, ends the method without a message.
            returnCode = WebClient.AutoCheckUpdate(device_id, appVersion, firmwareVersion);

            if (returnCode == 1)
            {
                // ask the user if he/she would like to check for updates
                WndMessageBox box = new WndMessageBox(this,
                    langpack.GetItem("08", "08"),
                    langpack.GetItem("08", "0803"),
                    langpack.GetItem("99", "9902"),
                    langpack.GetItem("99", "9903"),
                    WND_MESSAGE_TYPE.WND_MESSAGE_WARNING, false);
                box.ShowDialog();

                // do software update
                if (box.MessageBoxResult == (int)WND_MESSAGE_BUTTON.WND_MESSAGE_BUTTON_LEFT)
                {
                    // Its return value is not read, so nothing is shown here whatever the full
                    // check reports.
                    WebClient.CheckUpdate(device_id, appVersion, firmwareVersion);
                }
            }
            return returnCode;
        }

        /// <summary>
        /// Status 0, 1 and 2 are the three states named in the comments below. With no device, the
        /// Device menu is collapsed instead of disabling its items one by one. The locked state
        /// disables editing, file and device actions. The unlocked state enables everything.
        /// </summary>
        private void MenuEnableChecker(int status) // manage the functionality of the menus
        {
            if (status == (int)DEVICE_CONNECTION_STATUS.NOT_CONNECTED) // no device attached
            {
                this.Focus(); // for visual purposes only

                // The Device submenu items keep their previous IsEnabled values; hiding the whole
                // menu is what makes them unreachable.
                MainMenu_DeviceItem.Visibility = Visibility.Collapsed;

                FileMenu_LoadItem.IsEnabled = true;
                FileMenu_SaveItem.IsEnabled = true;
                FileMenu_MoreSetupFilesItem.IsEnabled = true;
                MemoriesMenu_CopyAToBItem.IsEnabled = true;
                MemoriesMenu_CopyBToAItem.IsEnabled = true;
                MemoriesMenu_ResetCurrentMemoryItem.IsEnabled = true;
                SettingsMenu_ConfigurationWizardItem.IsEnabled = true;
                SettingsMenu_DeEqualizerItem.IsEnabled = true;
                SettingsMenu_BassBoostItem.IsEnabled = true;
                SettingsMenu_ModeItem.IsEnabled = true;
                SettingsMenu_SensitivityItem.IsEnabled = true;

                MainStatusBar_InputLevelFineSettings.IsEnabled = true;

                SettingsMenu_InputConfigurationItem.IsEnabled = true;
                SettingsMenu_OptionsItem.IsEnabled = true;

                HelpMenu_HelpItem.IsEnabled = true;
                HelpMenu_TutorialsItem.IsEnabled = true;
                // With no device, Diagnostic and product registration are switched off while the
                // other help items stay available.
                HelpMenu_DiagnosticItem.IsEnabled = false;

                HelpMenu_CheckForUpdatesItem.IsEnabled = true;

                HelpMenu_CheckForUpdatesOnStartupItem.IsEnabled = true;

                HelpMenu_RegisterProductItem.IsEnabled = false;

                HelpMenu_ManualItem.IsEnabled = true;

                // Settings items are grouped by an int Tag: tags 1 and 2 are enabled here and in
                // the unlocked state, while tag 3 is enabled only when unlocked. A non-null Tag is
                // unboxed as int, so tagged items in this menu must carry int values; untagged
                // items are left alone.
                foreach (Control item in MainMenu_SettingsItem.Items)
                {
                    if (item.Tag != null)
                    {
                        if ((int)item.Tag == 1)
                        {
                            // main subitems and main levelitem
                            item.IsEnabled = true;
                        }
                        if ((int)item.Tag == 2)
                        {
                            // Settings --> Crossovers & Delay # item IsEnabled = true
                            item.IsEnabled = true;
                        }
                        if ((int)item.Tag == 3)
                        {
                            // levels autolevel button
                            item.IsEnabled = false;
                        }
                    }
                }

            }
            else // device attached
            {
                this.Focus(); // for visual purposes only

                MainMenu_DeviceItem.Visibility = Visibility.Visible;

                // Help, Tutorials, update, registration and manual items, and the tagged Settings
                // items, are not set in this branch and keep whatever the previous call left.
                if (status == (int)DEVICE_CONNECTION_STATUS.BOOTLOADER) // locked
                {
                    FileMenu_LoadItem.IsEnabled = false;
                    FileMenu_SaveItem.IsEnabled = false;
                    FileMenu_MoreSetupFilesItem.IsEnabled = false;
                    MemoriesMenu_CopyAToBItem.IsEnabled = false;
                    MemoriesMenu_CopyBToAItem.IsEnabled = false;
                    MemoriesMenu_ResetCurrentMemoryItem.IsEnabled = false;
                    SettingsMenu_ConfigurationWizardItem.IsEnabled = false;
                    SettingsMenu_DeEqualizerItem.IsEnabled = false;
                    SettingsMenu_BassBoostItem.IsEnabled = false;
                    SettingsMenu_ModeItem.IsEnabled = false;
                    SettingsMenu_SensitivityItem.IsEnabled = false;

                    MainStatusBar_InputLevelFineSettings.IsEnabled = false;

                    SettingsMenu_InputConfigurationItem.IsEnabled = false;
                    SettingsMenu_OptionsItem.IsEnabled = false;

                    DeviceMenu_SynchronizeItem.IsEnabled = false;
                    DeviceMenu_FinalizeItem.IsEnabled = false;
                    DeviceMenu_LoadPresetItem.IsEnabled = false;
                    DeviceMenu_ResetFactoryDefaultItem.IsEnabled = false;
                    HelpMenu_DiagnosticItem.IsEnabled = false;
                }
                else
                {
                    // A status other than 0, 1 or 2 reaches no branch, so the Device menu becomes
                    // visible and every item keeps its previous state.
                    if (status == (int)DEVICE_CONNECTION_STATUS.APPLICATION) // unlocked
                    {
                        FileMenu_LoadItem.IsEnabled = true;
                        FileMenu_SaveItem.IsEnabled = true;
                        FileMenu_MoreSetupFilesItem.IsEnabled = true;
                        MemoriesMenu_CopyAToBItem.IsEnabled = true;
                        MemoriesMenu_CopyBToAItem.IsEnabled = true;
                        MemoriesMenu_ResetCurrentMemoryItem.IsEnabled = true;
                        SettingsMenu_ConfigurationWizardItem.IsEnabled = true;
                        SettingsMenu_DeEqualizerItem.IsEnabled = true;
                        SettingsMenu_BassBoostItem.IsEnabled = true;
                        SettingsMenu_ModeItem.IsEnabled = true;
                        SettingsMenu_SensitivityItem.IsEnabled = true;

                        MainStatusBar_InputLevelFineSettings.IsEnabled = true;

                        SettingsMenu_InputConfigurationItem.IsEnabled = true;
                        SettingsMenu_OptionsItem.IsEnabled = true;

                        DeviceMenu_SynchronizeItem.IsEnabled = true;
                        DeviceMenu_FinalizeItem.IsEnabled = true;
                        DeviceMenu_LoadPresetItem.IsEnabled = true;
                        DeviceMenu_ResetFactoryDefaultItem.IsEnabled = true;
                        HelpMenu_HelpItem.IsEnabled = true;
                        HelpMenu_TutorialsItem.IsEnabled = true;
                        HelpMenu_DiagnosticItem.IsEnabled = true;

                        HelpMenu_CheckForUpdatesItem.IsEnabled = true;

                        HelpMenu_CheckForUpdatesOnStartupItem.IsEnabled = true;

                        HelpMenu_RegisterProductItem.IsEnabled = true;

                        HelpMenu_ManualItem.IsEnabled = true;

                        foreach (Control item in MainMenu_SettingsItem.Items)
                        {
                            if (item.Tag != null)
                            {
                                if ((int)item.Tag == 1)
                                {
                                    // main subitems and main levelitem
                                    item.IsEnabled = true;
                                }
                                if ((int)item.Tag == 2)
                                {
                                    // Settings --> Crossovers & Delay # item IsEnabled = true
                                    item.IsEnabled = true;
                                }
                                if ((int)item.Tag == 3)
                                {
                                    // levels autolevel button
                                    item.IsEnabled = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shows the given localized label in the left status bar area and sets the wait or arrow
        /// cursor. Callers pair a true call before a job with a false call after it.
        /// </summary>
        private void SetBusyStatus(bool status, Language.LabelItem content)
        {
            global::Language.LanguageManager.SetElementStyle(MainStatusBar_LeftItem, content);

            if (status)
                Mouse.SetCursor(Cursors.Wait);
            else
                Mouse.SetCursor(Cursors.Arrow);
        }
        /// <summary>
        /// Decides whether the app may close: it returns 1 only when the user picks cancel in the
        /// unsaved-changes prompt, and 0 otherwise.
        /// </summary>
        private int OnExit()
        {
            // No prompt appears when no device is attached, or when no successful read has set a
            // baseline yet.
            if (usbdev.IsDeviceAttached)
            {
                if (read_device_config != null && device_config != null)
                {
                    TelteZo.DeviceConfiguration current_device_config =
                        TelteZo.DeviceConfiguration.CreateCopyFrom(device_config);

                    // Only a difference between the read baseline and a copy of the live
                    // configuration prompts. Of the three buttons, the left one finalizes, cancel
                    // returns 1, and the remaining one falls through to return 0 without
                    // finalizing.
                    if ((TelteZo.DeviceConfiguration.Equals(read_device_config, current_device_config)) == false)
                    {
                        WndMessageBox box = new WndMessageBox(this,
                            langpack.GetItem("08", "04"),
                            langpack.GetItem("08", "0401"),
                            langpack.GetItem("99", "9902"),
                            langpack.GetItem("99", "9903"),
                            langpack.GetItem("99", "9905"),
                            WND_MESSAGE_TYPE.WND_MESSAGE_WARNING, false);
                        box.ShowDialog();

                        if (box.MessageBoxResult == (int)WND_MESSAGE_BUTTON.WND_MESSAGE_BUTTON_LEFT) // YES --> do finalize
                        {
                            SetBusyStatus(true, langpack.GetItem("08", "1010"));
                            // A failed finalize shows an error but the method still returns 0, so
                            // the failure does not hold the app open.
                            if (Message.MsgFinalize() == false)
                            {
                                // do a message box telling the user that the DSP was not finalized yet
                                WndMessageBox error_box = new WndMessageBox(this,
                                    langpack.GetItem("08", "03"),
                                    langpack.GetItem("08", "0303"),
                                    langpack.GetItem("99", "9901"),
                                    WND_MESSAGE_TYPE.WND_MESSAGE_ERROR, false);
                                error_box.ShowDialog();
                                SetBusyStatus(false, langpack.GetItem("08", "1001"));
                            }
                            else
                            {
                                SetBusyStatus(false, langpack.GetItem("08", "1001"));
                            }
                        }
                        else if (box.MessageBoxResult == (int)WND_MESSAGE_BUTTON.WND_MESSAGE_BUTTON_CANCEL)
                        {
                            return 1;
                        }
                    }
                }
            }
            return 0;
        }
    }
}
