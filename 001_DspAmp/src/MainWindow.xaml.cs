/*
 * Builds a complete default configuration in memory for amplifier model 1, 2 or 3 and stores it in
 * the shared device_config field, clearing read_device_config. A switch fills the six input and
 * nine output channel descriptors for the chosen model. Three loops over the nine outputs then
 * derive further state from those descriptors: EQ left/right links, crossover filter settings with
 * their 32-bit coefficients, and finally rebuilt left/right and band-neighbour indexes. The order
 * matters, because the filter loop reads the band links written by the switch before the last loop
 * replaces them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Interop;
using Defines;
using TelteZo;
using USBCommLib;
using WizardCtrl;
namespace DspAmp
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private const double ENTER_HELP_OPACITY = 0.3;
        private const double LEAVE_HELP_OPACITY = 0.1;
        private const string CONFIG_FILENAME = "config.xml";
        private const int PING_TIME = 2000;

        private readonly string config_path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
            Path.DirectorySeparatorChar + "DspAmp" + Path.DirectorySeparatorChar;

        private TelteZo.DeviceConfiguration device_config;
        private TelteZo.DeviceConfiguration read_device_config;
        private USBDevice usbdev;
        private global::Language.LanguagePack langpack;
        private XmlConfig xml_config;
        private DispatcherTimer ping_timer;

        /// <summary>
        /// Reads the settings file (created with defaults when missing), shows the labels of the
        /// language it names and creates the device link, whose status then drives the menus.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            // The panels wait for a configuration: ShowConfiguration enables them.
            MainGrid.IsEnabled = false;
            FilterSettingsItem.DisableControl();

            xml_config = XmlConfig.ReadConfigFile(config_path, CONFIG_FILENAME);
            ShowLanguage(xml_config.language);
            HelpMenu_CheckForUpdatesOnStartupItem.IsChecked = xml_config.check_for_updates_on_startup == "yes";

            device_config = new TelteZo.DeviceConfiguration();

            ping_timer = new DispatcherTimer();
            ping_timer.Interval = TimeSpan.FromMilliseconds(PING_TIME);
            ping_timer.Tick += ping_timer_Tick;

            usbdev = new USBDevice();
            usbdev.OnDeviceStatusChanged += usbdev_OnDeviceStatusChanged;
            Message.Init(usbdev);
            MenuEnableChecker(0);
        }

        /// <summary>
        /// The device link starts once the window has its handle (device arrival and removal come
        /// to it); then the startup update check runs when the settings ask for it.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            usbdev.Init(new WindowInteropHelper(this).Handle);

            if (xml_config.check_for_updates_on_startup == "yes")
                AutoCheckUpdate();
        }

        /// <summary>
        /// The exit guard: OnExit returns 1 when the user cancels.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (OnExit() == 1)
            {
                e.Cancel = true;
                return;
            }
            StopPing();
            usbdev.Final();
        }

        private void FileMenu_ExitItem_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void usbdev_OnDeviceStatusChanged(object sender, DeviceStatusEventArgs e)
        {
            MenuEnableChecker(e.StatusCode);
            // Connected in application mode: the configuration is read from the device first.
            if (e.StatusCode == (int)DEVICE_CONNECTION_STATUS.APPLICATION)
            {
                StartPing();
                DeviceRead();
            }
            else
                StopPing();
        }

        /// <summary>
        /// The built-in pack of the code; English for any other.
        /// </summary>
        private static global::Language.LanguagePack LoadLanguagePack(string code)
        {
            switch (code)
            {
                case "el":
                    return global::Language.Greek.CreateGreekLanguagePack();
                case "zh":
                    return global::Language.Chinese.CreateChineseLanguagePack();
                case "jp":
                    return global::Language.Japanese.CreateJapaneseLanguagePack();
                case "kr":
                    return global::Language.Korean.CreateKoreanLanguagePack();
                default:
                    return global::Language.English.CreateEnglishLanguagePack();
            }
        }

        /// <summary>
        /// Takes the language pack of the code and shows it on the window and its panels.
        /// </summary>
        private void ShowLanguage(string code)
        {
            langpack = LoadLanguagePack(code);
            ApplyLanguage(this);
            ChannelsListItem.SetLanguage(langpack); LevelsItem.SetLanguage(langpack); DraggingEqualizerItem.SetLanguage(langpack);
            FilterSettingsItem.SetLanguage(langpack);
        }

        /// <summary>
        /// Shows on every element below parent whose Uid is "group.index" that language item.
        /// </summary>
        private void ApplyLanguage(DependencyObject parent)
        {
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                FrameworkElement element = child as FrameworkElement;
                if (element == null)
                    continue;
                if (!string.IsNullOrEmpty(element.Uid))
                {
                    string[] key = element.Uid.Split('.');
                    global::Language.LanguageManager.SetElementStyle(element, langpack.GetItem(key[0], key[1]));
                }
                ApplyLanguage(element);
            }
        }

        /// <summary>
        /// Help mode shows the main window's highlights and the help items that stand in for the
        /// File, Memories, Settings and Offline menus, and turns the panels' own help mode on or
        /// off.
        /// </summary>
        private void SetHelpMode(bool status)
        {
            UIElement[] menus = { MainMenu_FileItem, MainMenu_MemoriesItem, MainMenu_SettingsItem, MainMenu_OfflineItem };
            UIElement[] help_items = { MainMenu_HelpModeFileItem, MainMenu_HelpModeMemoriesItem, MainMenu_HelpModeSettingsItem, MainMenu_HelpModeOfflineItem };
            for (int i = 0; i < menus.Length; i++)
            {
                menus[i].Visibility = status ? Visibility.Collapsed : Visibility.Visible;
                help_items[i].Visibility = status ? Visibility.Visible : Visibility.Collapsed;
            }

            HelpHighlights_StatusBar.Opacity = LEAVE_HELP_OPACITY;
            HelpHighlights_StatusBar.Visibility = status ? Visibility.Visible : Visibility.Hidden;

            FilterSettingsItem.HelpMode(status);
            CarConfigItem.HelpMode(status);
            ChannelsListItem.HelpMode(status);
            LevelsItem.HelpMode(status);
            DraggingEqualizerItem.HelpMode(status);
        }

        /// <summary>
        /// While pinging, the device in application mode gets MSG_PING every PING_TIME ms.
        /// </summary>
        private void StartPing()
        {
            ping_timer.Start();
        }

        private void StopPing()
        {
            ping_timer.Stop();
        }

        private void ping_timer_Tick(object sender, EventArgs e)
        {
            if (usbdev.IsDeviceAttached && usbdev.RunningMode == (int)DEVICE_CONNECTION_STATUS.APPLICATION)
                Message.MsgPing();
        }

        private void HelpMenu_CheckForUpdatesItem_Click(object sender, RoutedEventArgs e)
        {
            int status = AutoCheckUpdate();
            if (status != 1)
                ShowMessage("08", status == 0 ? "0801" : "0802",
                    status == 0 ? WND_MESSAGE_TYPE.WND_MESSAGE_SUCCESS : WND_MESSAGE_TYPE.WND_MESSAGE_ERROR);
        }

        private void HelpMenu_CheckForUpdatesOnStartupItem_Click(object sender, RoutedEventArgs e)
        {
            xml_config.WriteCheckForUpdatesOnStartupValue(config_path + CONFIG_FILENAME,
                HelpMenu_CheckForUpdatesOnStartupItem.IsChecked ? "yes" : "no");
        }

        /// <summary>
        /// Finalizes the device; what it now holds becomes the baseline OnExit compares with.
        /// </summary>
        private void DeviceMenu_FinalizeItem_Click(object sender, RoutedEventArgs e)
        {
            SetBusyStatus(true, langpack.GetItem("08", "1010"));
            if (Message.MsgFinalize() == false)
                ShowMessage("03", "0303", WND_MESSAGE_TYPE.WND_MESSAGE_ERROR);
            else
                read_device_config = TelteZo.DeviceConfiguration.CreateCopyFrom(device_config);
            SetBusyStatus(false, langpack.GetItem("08", "1001"));
        }

        private void OfflineMenu_APF8Item_Click(object sender, RoutedEventArgs e)
        {
            OfflineDeviceConfig((byte)DEVICEMODELS.MODEL_APF8);
            ShowConfiguration();
        }

        private void OfflineMenu_APF4Item_Click(object sender, RoutedEventArgs e)
        {
            OfflineDeviceConfig((byte)DEVICEMODELS.MODEL_APF4);
            ShowConfiguration();
        }

        private void OfflineMenu_APF5Item_Click(object sender, RoutedEventArgs e)
        {
            OfflineDeviceConfig((byte)DEVICEMODELS.MODEL_APF5);
            ShowConfiguration();
        }

        /// <summary>
        /// Enables the panels and reloads them from device_config: its channel selected in both views
        /// (source 0), and the menus that show its settings.
        /// </summary>
        private void ShowConfiguration()
        {
            MainGrid.IsEnabled = true;
            FilterSettingsItem.EnableControl();
            OnChannelSelection(device_config.Channel, 0);
            ShowDeviceMenus();
        }

        /// <summary>
        /// Replaces device_config with a new configuration and drops whatever read_device_config
        /// held. Only model values 3, 1 and 2 have a case. For any other value the switch assigns
        /// nothing, and the three loops below run on whatever defaults the new DeviceConfiguration
        /// constructor leaves in place. The method returns nothing; callers see the result only
        /// through device_config.
        /// </summary>
        private void OfflineDeviceConfig(byte device_model)
        {
            // Clearing the read configuration first means the only configuration state left when
            // this method returns is the one built here.
            read_device_config = null;
            // A fresh object is built rather than editing the old one, so every property not
            // assigned below keeps the constructor's default instead of a value from an earlier
            // model or unit.
            device_config = new TelteZo.DeviceConfiguration();
            // Each case writes the same list of properties for all six inputs and all nine
            // outputs. A property added to one case should be added to all three, or that model
            // silently falls back to the constructor default.
            switch (device_model)
            {
                // Model 3 enables all nine outputs. Outputs 0–7 form four pairs that name each
                // other through LeftRightChannelIndex: 0/1 full-range, 2/3 mid-woofer, 4/5 tweeter
                // and 6/7 subwoofer. Output 8 is a sub-only preout.
                case (byte)DEVICEMODELS.MODEL_APF8:
                    device_config.DeviceModel = (byte)DEVICEMODELS.MODEL_APF8;
                    // Each model passes its own output layout together with STANDALONE; this is
                    // the only call in the switch, and everything after it is plain property
                    // assignment.
                    device_config.SetDeviceOutput(DeviceOutputs.XMA_OUT, DeviceConnections.STANDALONE);
                    // The six input descriptors are identical in all three models: ChannelIndex
                    // equals the array position, and ChannelType takes the same six values in the
                    // same order.
                    device_config.DeviceIO.InChannels[0].ChannelType = 0x28;
                    device_config.DeviceIO.InChannels[0].ChannelIndex = 0;
                    device_config.DeviceIO.InChannels[1].ChannelType = 0x30;
                    device_config.DeviceIO.InChannels[1].ChannelIndex = 1;
                    device_config.DeviceIO.InChannels[2].ChannelType = 0x48;
                    device_config.DeviceIO.InChannels[2].ChannelIndex = 2;
                    device_config.DeviceIO.InChannels[3].ChannelType = 0x50;
                    device_config.DeviceIO.InChannels[3].ChannelIndex = 3;
                    device_config.DeviceIO.InChannels[4].ChannelType = 0x60;
                    device_config.DeviceIO.InChannels[4].ChannelIndex = 4;
                    device_config.DeviceIO.InChannels[5].ChannelType = 0x80;
                    device_config.DeviceIO.InChannels[5].ChannelIndex = 5;
                    // For every output, ChannelIndex is assigned alongside ChannelType. In model 3
                    // it always equals the array slot, but the other models break that for slot 8.
                    device_config.DeviceIO.OutChannels[0].ChannelIndex = 0;
                    device_config.DeviceIO.OutChannels[0].ChannelType = 0x2B;
                    // LoudspeakerType is stored as an int cast from the enum. It is later passed
                    // unchanged to ReferenceFilterSettings, so it decides the reference crossover
                    // chosen for this output.
                    device_config.DeviceIO.OutChannels[0].LoudspeakerType = (int)LoudspeakerTypes.SPKR_FULL;
                    device_config.DeviceIO.OutChannels[0].Bridged = false;
                    // In every pair the even-indexed member gets CanBridge 1 and the odd-indexed
                    // member gets -1, while outputs that cannot bridge get 0. Bridged starts false
                    // on every output in all models.
                    device_config.DeviceIO.OutChannels[0].CanBridge = 1;
                    device_config.DeviceIO.OutChannels[0].Preout = false;
                    device_config.DeviceIO.OutChannels[0].SubOnly = false;
                    device_config.DeviceIO.OutChannels[0].External = 0;
                    device_config.DeviceIO.OutChannels[0].Enabled = true;
                    // The pair and band links written in the switch are provisional. The filter
                    // loop below reads HigherBandChannelIndex from them, and the last loop then
                    // overwrites LeftRightChannelIndex, LowerBandChannelIndex and
                    // HigherBandChannelIndex for every output. A value of -1 means no neighbour.
                    device_config.DeviceIO.OutChannels[0].LeftRightChannelIndex = 1;
                    device_config.DeviceIO.OutChannels[0].LowerBandChannelIndex = 2;
                    device_config.DeviceIO.OutChannels[0].HigherBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[1].ChannelIndex = 1;
                    device_config.DeviceIO.OutChannels[1].ChannelType = 0x33;
                    device_config.DeviceIO.OutChannels[1].LoudspeakerType = (int)LoudspeakerTypes.SPKR_FULL;
                    device_config.DeviceIO.OutChannels[1].Bridged = false;
                    device_config.DeviceIO.OutChannels[1].CanBridge = -1;
                    device_config.DeviceIO.OutChannels[1].Preout = false;
                    device_config.DeviceIO.OutChannels[1].SubOnly = false;
                    device_config.DeviceIO.OutChannels[1].External = 0;
                    device_config.DeviceIO.OutChannels[1].Enabled = true;
                    device_config.DeviceIO.OutChannels[1].LeftRightChannelIndex = 0;
                    device_config.DeviceIO.OutChannels[1].LowerBandChannelIndex = 3;
                    device_config.DeviceIO.OutChannels[1].HigherBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[2].ChannelIndex = 2;
                    device_config.DeviceIO.OutChannels[2].ChannelType = 0x29;
                    device_config.DeviceIO.OutChannels[2].LoudspeakerType = (int)LoudspeakerTypes.SPKR_MID_WOOFER;
                    device_config.DeviceIO.OutChannels[2].Bridged = false;
                    device_config.DeviceIO.OutChannels[2].CanBridge = 1;
                    device_config.DeviceIO.OutChannels[2].Preout = false;
                    device_config.DeviceIO.OutChannels[2].SubOnly = false;
                    device_config.DeviceIO.OutChannels[2].External = 0;
                    device_config.DeviceIO.OutChannels[2].Enabled = true;
                    device_config.DeviceIO.OutChannels[2].LeftRightChannelIndex = 3;
                    device_config.DeviceIO.OutChannels[2].LowerBandChannelIndex = 4;
                    device_config.DeviceIO.OutChannels[2].HigherBandChannelIndex = 0;
                    device_config.DeviceIO.OutChannels[3].ChannelIndex = 3;
                    device_config.DeviceIO.OutChannels[3].ChannelType = 0x31;
                    device_config.DeviceIO.OutChannels[3].LoudspeakerType = (int)LoudspeakerTypes.SPKR_MID_WOOFER;
                    device_config.DeviceIO.OutChannels[3].Bridged = false;
                    device_config.DeviceIO.OutChannels[3].CanBridge = -1;
                    device_config.DeviceIO.OutChannels[3].Preout = false;
                    device_config.DeviceIO.OutChannels[3].SubOnly = false;
                    device_config.DeviceIO.OutChannels[3].External = 0;
                    device_config.DeviceIO.OutChannels[3].Enabled = true;
                    device_config.DeviceIO.OutChannels[3].LeftRightChannelIndex = 2;
                    device_config.DeviceIO.OutChannels[3].LowerBandChannelIndex = 5;
                    device_config.DeviceIO.OutChannels[3].HigherBandChannelIndex = 1;
                    device_config.DeviceIO.OutChannels[4].ChannelIndex = 4;
                    device_config.DeviceIO.OutChannels[4].ChannelType = 0x2C;
                    device_config.DeviceIO.OutChannels[4].LoudspeakerType = (int)LoudspeakerTypes.SPKR_TWEETER;
                    device_config.DeviceIO.OutChannels[4].Bridged = false;
                    device_config.DeviceIO.OutChannels[4].CanBridge = 1;
                    device_config.DeviceIO.OutChannels[4].Preout = false;
                    device_config.DeviceIO.OutChannels[4].SubOnly = false;
                    device_config.DeviceIO.OutChannels[4].External = 0;
                    device_config.DeviceIO.OutChannels[4].Enabled = true;
                    device_config.DeviceIO.OutChannels[4].LeftRightChannelIndex = 5;
                    device_config.DeviceIO.OutChannels[4].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[4].HigherBandChannelIndex = 2;
                    device_config.DeviceIO.OutChannels[5].ChannelIndex = 5;
                    device_config.DeviceIO.OutChannels[5].ChannelType = 0x34;
                    device_config.DeviceIO.OutChannels[5].LoudspeakerType = (int)LoudspeakerTypes.SPKR_TWEETER;
                    device_config.DeviceIO.OutChannels[5].Bridged = false;
                    device_config.DeviceIO.OutChannels[5].CanBridge = -1;
                    device_config.DeviceIO.OutChannels[5].Preout = false;
                    device_config.DeviceIO.OutChannels[5].SubOnly = false;
                    device_config.DeviceIO.OutChannels[5].External = 0;
                    device_config.DeviceIO.OutChannels[5].Enabled = true;
                    device_config.DeviceIO.OutChannels[5].LeftRightChannelIndex = 4;
                    device_config.DeviceIO.OutChannels[5].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[5].HigherBandChannelIndex = 3;
                    // Outputs 6 and 7 point only at each other and have no band neighbours, so in
                    // the filter loop a low-frequency type here would see HigherBandChannelIndex
                    // -1.
                    device_config.DeviceIO.OutChannels[6].ChannelIndex = 6;
                    device_config.DeviceIO.OutChannels[6].ChannelType = 0x48;
                    device_config.DeviceIO.OutChannels[6].LoudspeakerType = (int)LoudspeakerTypes.SPKR_SUBWOOFER;
                    device_config.DeviceIO.OutChannels[6].Bridged = false;
                    device_config.DeviceIO.OutChannels[6].CanBridge = 1;
                    device_config.DeviceIO.OutChannels[6].Preout = false;
                    device_config.DeviceIO.OutChannels[6].SubOnly = false;
                    device_config.DeviceIO.OutChannels[6].External = 0;
                    device_config.DeviceIO.OutChannels[6].Enabled = true;
                    device_config.DeviceIO.OutChannels[6].LeftRightChannelIndex = 7;
                    device_config.DeviceIO.OutChannels[6].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[6].HigherBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[7].ChannelIndex = 7;
                    device_config.DeviceIO.OutChannels[7].ChannelType = 0x50;
                    device_config.DeviceIO.OutChannels[7].LoudspeakerType = (int)LoudspeakerTypes.SPKR_SUBWOOFER;
                    device_config.DeviceIO.OutChannels[7].Bridged = false;
                    device_config.DeviceIO.OutChannels[7].CanBridge = -1;
                    device_config.DeviceIO.OutChannels[7].Preout = false;
                    device_config.DeviceIO.OutChannels[7].SubOnly = false;
                    device_config.DeviceIO.OutChannels[7].External = 0;
                    device_config.DeviceIO.OutChannels[7].Enabled = true;
                    device_config.DeviceIO.OutChannels[7].LeftRightChannelIndex = 6;
                    device_config.DeviceIO.OutChannels[7].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[7].HigherBandChannelIndex = -1;
                    // Output 8 in model 3 is enabled but has ChannelType 0 and SPKR_NOT_IN_USE.
                    // Because a type of 0 has no bits set, every IS_LOUDSPK_CHANNEL test below
                    // fails for it, and it receives NO_RELATED_CHANNEL for both EQ and crossover
                    // links.
                    device_config.DeviceIO.OutChannels[8].ChannelIndex = 8;
                    device_config.DeviceIO.OutChannels[8].ChannelType = 0;
                    device_config.DeviceIO.OutChannels[8].LoudspeakerType = (int)LoudspeakerTypes.SPKR_NOT_IN_USE;
                    device_config.DeviceIO.OutChannels[8].Bridged = false;
                    device_config.DeviceIO.OutChannels[8].CanBridge = 0;
                    device_config.DeviceIO.OutChannels[8].Preout = true;
                    device_config.DeviceIO.OutChannels[8].SubOnly = true;
                    device_config.DeviceIO.OutChannels[8].External = 0;
                    device_config.DeviceIO.OutChannels[8].Enabled = true;
                    device_config.DeviceIO.OutChannels[8].LeftRightChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[8].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[8].HigherBandChannelIndex = -1;
                    break;
                // Model 1 uses only outputs 0–3 and slot 8. Outputs 0/1 and 2/3 are left/right
                // pairs with high-pass loudspeaker types, 24 dB on 0/1 and 36 dB on 2/3. Outputs 0
                // and 2 name each other as lower and higher band neighbours, as do 1 and 3.
                case (byte)DEVICEMODELS.MODEL_APF4:
                    device_config.DeviceModel = (byte)DEVICEMODELS.MODEL_APF4;
                    // The output layout passed here differs per model: model 3 passes XMA_OUT,
                    // this case passes XMA_PRO_OUT, and model 2 passes the plain integer 2.
                    device_config.SetDeviceOutput(DeviceOutputs.XMA_PRO_OUT, DeviceConnections.STANDALONE);
                    device_config.DeviceIO.InChannels[0].ChannelType = 0x28;
                    device_config.DeviceIO.InChannels[0].ChannelIndex = 0;
                    device_config.DeviceIO.InChannels[1].ChannelType = 0x30;
                    device_config.DeviceIO.InChannels[1].ChannelIndex = 1;
                    device_config.DeviceIO.InChannels[2].ChannelType = 0x48;
                    device_config.DeviceIO.InChannels[2].ChannelIndex = 2;
                    device_config.DeviceIO.InChannels[3].ChannelType = 0x50;
                    device_config.DeviceIO.InChannels[3].ChannelIndex = 3;
                    device_config.DeviceIO.InChannels[4].ChannelType = 0x60;
                    device_config.DeviceIO.InChannels[4].ChannelIndex = 4;
                    device_config.DeviceIO.InChannels[5].ChannelType = 0x80;
                    device_config.DeviceIO.InChannels[5].ChannelIndex = 5;
                    // Apart from the loudspeaker types and the band links of outputs 2 and 3,
                    // outputs 0–3 here carry the same property values as model 3's first four
                    // outputs.
                    device_config.DeviceIO.OutChannels[0].ChannelIndex = 0;
                    device_config.DeviceIO.OutChannels[0].ChannelType = 0x2B;
                    device_config.DeviceIO.OutChannels[0].LoudspeakerType = (int)LoudspeakerTypes.SPKR_HPF_24DB;
                    device_config.DeviceIO.OutChannels[0].Bridged = false;
                    device_config.DeviceIO.OutChannels[0].CanBridge = 1;
                    device_config.DeviceIO.OutChannels[0].Preout = false;
                    device_config.DeviceIO.OutChannels[0].SubOnly = false;
                    device_config.DeviceIO.OutChannels[0].External = 0;
                    device_config.DeviceIO.OutChannels[0].Enabled = true;
                    device_config.DeviceIO.OutChannels[0].LeftRightChannelIndex = 1;
                    device_config.DeviceIO.OutChannels[0].LowerBandChannelIndex = 2;
                    device_config.DeviceIO.OutChannels[0].HigherBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[1].ChannelIndex = 1;
                    device_config.DeviceIO.OutChannels[1].ChannelType = 0x33;
                    device_config.DeviceIO.OutChannels[1].LoudspeakerType = (int)LoudspeakerTypes.SPKR_HPF_24DB;
                    device_config.DeviceIO.OutChannels[1].Bridged = false;
                    device_config.DeviceIO.OutChannels[1].CanBridge = -1;
                    device_config.DeviceIO.OutChannels[1].Preout = false;
                    device_config.DeviceIO.OutChannels[1].SubOnly = false;
                    device_config.DeviceIO.OutChannels[1].External = 0;
                    device_config.DeviceIO.OutChannels[1].Enabled = true;
                    device_config.DeviceIO.OutChannels[1].LeftRightChannelIndex = 0;
                    device_config.DeviceIO.OutChannels[1].LowerBandChannelIndex = 3;
                    device_config.DeviceIO.OutChannels[1].HigherBandChannelIndex = -1;
                    // Output 2 has no lower neighbour and names output 0 as its higher band.
                    // Together with output 0 naming 2 as its lower band, this gives a two-member
                    // chain per side.
                    device_config.DeviceIO.OutChannels[2].ChannelIndex = 2;
                    device_config.DeviceIO.OutChannels[2].ChannelType = 0x2C;
                    device_config.DeviceIO.OutChannels[2].LoudspeakerType = (int)LoudspeakerTypes.SPKR_HPF_36DB;
                    device_config.DeviceIO.OutChannels[2].Bridged = false;
                    device_config.DeviceIO.OutChannels[2].CanBridge = 1;
                    device_config.DeviceIO.OutChannels[2].Preout = false;
                    device_config.DeviceIO.OutChannels[2].SubOnly = false;
                    device_config.DeviceIO.OutChannels[2].External = 0;
                    device_config.DeviceIO.OutChannels[2].Enabled = true;
                    device_config.DeviceIO.OutChannels[2].LeftRightChannelIndex = 3;
                    device_config.DeviceIO.OutChannels[2].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[2].HigherBandChannelIndex = 0;
                    device_config.DeviceIO.OutChannels[3].ChannelIndex = 3;
                    device_config.DeviceIO.OutChannels[3].ChannelType = 0x34;
                    device_config.DeviceIO.OutChannels[3].LoudspeakerType = (int)LoudspeakerTypes.SPKR_HPF_36DB;
                    device_config.DeviceIO.OutChannels[3].Bridged = false;
                    device_config.DeviceIO.OutChannels[3].CanBridge = -1;
                    device_config.DeviceIO.OutChannels[3].Preout = false;
                    device_config.DeviceIO.OutChannels[3].SubOnly = false;
                    device_config.DeviceIO.OutChannels[3].External = 0;
                    device_config.DeviceIO.OutChannels[3].Enabled = true;
                    device_config.DeviceIO.OutChannels[3].LeftRightChannelIndex = 2;
                    device_config.DeviceIO.OutChannels[3].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[3].HigherBandChannelIndex = 1;
                    // Outputs 4–7 are unused placeholders: ChannelIndex -1, ChannelType 0, Enabled
                    // false and all links -1. Since their type is 0, the IS_LOUDSPK_CHANNEL tests
                    // below treat them as non-loudspeaker outputs.
                    device_config.DeviceIO.OutChannels[4].ChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[4].ChannelType = 0;
                    device_config.DeviceIO.OutChannels[4].LoudspeakerType = (int)LoudspeakerTypes.SPKR_NOT_IN_USE;
                    device_config.DeviceIO.OutChannels[4].Bridged = false;
                    device_config.DeviceIO.OutChannels[4].CanBridge = 0;
                    device_config.DeviceIO.OutChannels[4].Preout = false;
                    device_config.DeviceIO.OutChannels[4].SubOnly = false;
                    device_config.DeviceIO.OutChannels[4].External = 0;
                    device_config.DeviceIO.OutChannels[4].Enabled = false;
                    device_config.DeviceIO.OutChannels[4].LeftRightChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[4].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[4].HigherBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[5].ChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[5].ChannelType = 0;
                    device_config.DeviceIO.OutChannels[5].LoudspeakerType = (int)LoudspeakerTypes.SPKR_NOT_IN_USE;
                    device_config.DeviceIO.OutChannels[5].Bridged = false;
                    device_config.DeviceIO.OutChannels[5].CanBridge = 0;
                    device_config.DeviceIO.OutChannels[5].Preout = false;
                    device_config.DeviceIO.OutChannels[5].SubOnly = false;
                    device_config.DeviceIO.OutChannels[5].External = 0;
                    device_config.DeviceIO.OutChannels[5].Enabled = false;
                    device_config.DeviceIO.OutChannels[5].LeftRightChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[5].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[5].HigherBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[6].ChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[6].ChannelType = 0;
                    device_config.DeviceIO.OutChannels[6].LoudspeakerType = (int)LoudspeakerTypes.SPKR_NOT_IN_USE;
                    device_config.DeviceIO.OutChannels[6].Bridged = false;
                    device_config.DeviceIO.OutChannels[6].CanBridge = 0;
                    device_config.DeviceIO.OutChannels[6].Preout = false;
                    device_config.DeviceIO.OutChannels[6].SubOnly = false;
                    device_config.DeviceIO.OutChannels[6].External = 0;
                    device_config.DeviceIO.OutChannels[6].Enabled = false;
                    device_config.DeviceIO.OutChannels[6].LeftRightChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[6].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[6].HigherBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[7].ChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[7].ChannelType = 0;
                    device_config.DeviceIO.OutChannels[7].LoudspeakerType = (int)LoudspeakerTypes.SPKR_NOT_IN_USE;
                    device_config.DeviceIO.OutChannels[7].Bridged = false;
                    device_config.DeviceIO.OutChannels[7].CanBridge = 0;
                    device_config.DeviceIO.OutChannels[7].Preout = false;
                    device_config.DeviceIO.OutChannels[7].SubOnly = false;
                    device_config.DeviceIO.OutChannels[7].External = 0;
                    device_config.DeviceIO.OutChannels[7].Enabled = false;
                    device_config.DeviceIO.OutChannels[7].LeftRightChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[7].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[7].HigherBandChannelIndex = -1;
                    // Slot 8 reports ChannelIndex 4, so in models 1 and 2 the array position and
                    // ChannelIndex differ. Code that maps one to the other must not assume they
                    // are equal.
                    device_config.DeviceIO.OutChannels[8].ChannelIndex = 4;
                    device_config.DeviceIO.OutChannels[8].ChannelType = 0x80;
                    // Slot 8 is the only low-pass output in models 1 and 2. It is sub-only, cannot
                    // bridge, and has no pair or band links.
                    device_config.DeviceIO.OutChannels[8].LoudspeakerType = (int)LoudspeakerTypes.SPKR_LPF_36DB;
                    device_config.DeviceIO.OutChannels[8].Bridged = false;
                    device_config.DeviceIO.OutChannels[8].CanBridge = 0;
                    // Preout is true on slot 8 for model 1. Model 2's slot 8 is otherwise
                    // identical but sets Preout to false.
                    device_config.DeviceIO.OutChannels[8].Preout = true;
                    device_config.DeviceIO.OutChannels[8].SubOnly = true;
                    device_config.DeviceIO.OutChannels[8].External = 0;
                    device_config.DeviceIO.OutChannels[8].Enabled = true;
                    device_config.DeviceIO.OutChannels[8].LeftRightChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[8].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[8].HigherBandChannelIndex = -1;
                    break;
                // Model 2 repeats model 1's channel layout exactly. It differs only in the output
                // argument passed next and in Preout on slot 8.
                case (byte)DEVICEMODELS.MODEL_APF5:
                    device_config.DeviceModel = (byte)DEVICEMODELS.MODEL_APF5;
                    // The output layout is given as the number 2 rather than as a named
                    // DeviceOutputs member.
                    device_config.SetDeviceOutput(2, DeviceConnections.STANDALONE);
                    device_config.DeviceIO.InChannels[0].ChannelType = 0x28;
                    device_config.DeviceIO.InChannels[0].ChannelIndex = 0;
                    device_config.DeviceIO.InChannels[1].ChannelType = 0x30;
                    device_config.DeviceIO.InChannels[1].ChannelIndex = 1;
                    device_config.DeviceIO.InChannels[2].ChannelType = 0x48;
                    device_config.DeviceIO.InChannels[2].ChannelIndex = 2;
                    device_config.DeviceIO.InChannels[3].ChannelType = 0x50;
                    device_config.DeviceIO.InChannels[3].ChannelIndex = 3;
                    device_config.DeviceIO.InChannels[4].ChannelType = 0x60;
                    device_config.DeviceIO.InChannels[4].ChannelIndex = 4;
                    device_config.DeviceIO.InChannels[5].ChannelType = 0x80;
                    device_config.DeviceIO.InChannels[5].ChannelIndex = 5;
                    // Outputs 0–3 match model 1 field for field, including the 24 dB and 36 dB
                    // high-pass loudspeaker types and the 0↔2 and 1↔3 band links.
                    device_config.DeviceIO.OutChannels[0].ChannelIndex = 0;
                    device_config.DeviceIO.OutChannels[0].ChannelType = 0x2B;
                    device_config.DeviceIO.OutChannels[0].LoudspeakerType = (int)LoudspeakerTypes.SPKR_HPF_24DB;
                    device_config.DeviceIO.OutChannels[0].Bridged = false;
                    device_config.DeviceIO.OutChannels[0].CanBridge = 1;
                    device_config.DeviceIO.OutChannels[0].Preout = false;
                    device_config.DeviceIO.OutChannels[0].SubOnly = false;
                    device_config.DeviceIO.OutChannels[0].External = 0;
                    device_config.DeviceIO.OutChannels[0].Enabled = true;
                    device_config.DeviceIO.OutChannels[0].LeftRightChannelIndex = 1;
                    device_config.DeviceIO.OutChannels[0].LowerBandChannelIndex = 2;
                    device_config.DeviceIO.OutChannels[0].HigherBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[1].ChannelIndex = 1;
                    device_config.DeviceIO.OutChannels[1].ChannelType = 0x33;
                    device_config.DeviceIO.OutChannels[1].LoudspeakerType = (int)LoudspeakerTypes.SPKR_HPF_24DB;
                    device_config.DeviceIO.OutChannels[1].Bridged = false;
                    device_config.DeviceIO.OutChannels[1].CanBridge = -1;
                    device_config.DeviceIO.OutChannels[1].Preout = false;
                    device_config.DeviceIO.OutChannels[1].SubOnly = false;
                    device_config.DeviceIO.OutChannels[1].External = 0;
                    device_config.DeviceIO.OutChannels[1].Enabled = true;
                    device_config.DeviceIO.OutChannels[1].LeftRightChannelIndex = 0;
                    device_config.DeviceIO.OutChannels[1].LowerBandChannelIndex = 3;
                    device_config.DeviceIO.OutChannels[1].HigherBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[2].ChannelIndex = 2;
                    device_config.DeviceIO.OutChannels[2].ChannelType = 0x2C;
                    device_config.DeviceIO.OutChannels[2].LoudspeakerType = (int)LoudspeakerTypes.SPKR_HPF_36DB;
                    device_config.DeviceIO.OutChannels[2].Bridged = false;
                    device_config.DeviceIO.OutChannels[2].CanBridge = 1;
                    device_config.DeviceIO.OutChannels[2].Preout = false;
                    device_config.DeviceIO.OutChannels[2].SubOnly = false;
                    device_config.DeviceIO.OutChannels[2].External = 0;
                    device_config.DeviceIO.OutChannels[2].Enabled = true;
                    device_config.DeviceIO.OutChannels[2].LeftRightChannelIndex = 3;
                    device_config.DeviceIO.OutChannels[2].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[2].HigherBandChannelIndex = 0;
                    device_config.DeviceIO.OutChannels[3].ChannelIndex = 3;
                    device_config.DeviceIO.OutChannels[3].ChannelType = 0x34;
                    device_config.DeviceIO.OutChannels[3].LoudspeakerType = (int)LoudspeakerTypes.SPKR_HPF_36DB;
                    device_config.DeviceIO.OutChannels[3].Bridged = false;
                    device_config.DeviceIO.OutChannels[3].CanBridge = -1;
                    device_config.DeviceIO.OutChannels[3].Preout = false;
                    device_config.DeviceIO.OutChannels[3].SubOnly = false;
                    device_config.DeviceIO.OutChannels[3].External = 0;
                    device_config.DeviceIO.OutChannels[3].Enabled = true;
                    device_config.DeviceIO.OutChannels[3].LeftRightChannelIndex = 2;
                    device_config.DeviceIO.OutChannels[3].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[3].HigherBandChannelIndex = 1;
                    // As in model 1, outputs 4–7 are disabled placeholders with type 0 and no
                    // links.
                    device_config.DeviceIO.OutChannels[4].ChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[4].ChannelType = 0;
                    device_config.DeviceIO.OutChannels[4].LoudspeakerType = (int)LoudspeakerTypes.SPKR_NOT_IN_USE;
                    device_config.DeviceIO.OutChannels[4].Bridged = false;
                    device_config.DeviceIO.OutChannels[4].CanBridge = 0;
                    device_config.DeviceIO.OutChannels[4].Preout = false;
                    device_config.DeviceIO.OutChannels[4].SubOnly = false;
                    device_config.DeviceIO.OutChannels[4].External = 0;
                    device_config.DeviceIO.OutChannels[4].Enabled = false;
                    device_config.DeviceIO.OutChannels[4].LeftRightChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[4].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[4].HigherBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[5].ChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[5].ChannelType = 0;
                    device_config.DeviceIO.OutChannels[5].LoudspeakerType = (int)LoudspeakerTypes.SPKR_NOT_IN_USE;
                    device_config.DeviceIO.OutChannels[5].Bridged = false;
                    device_config.DeviceIO.OutChannels[5].CanBridge = 0;
                    device_config.DeviceIO.OutChannels[5].Preout = false;
                    device_config.DeviceIO.OutChannels[5].SubOnly = false;
                    device_config.DeviceIO.OutChannels[5].External = 0;
                    device_config.DeviceIO.OutChannels[5].Enabled = false;
                    device_config.DeviceIO.OutChannels[5].LeftRightChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[5].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[5].HigherBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[6].ChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[6].ChannelType = 0;
                    device_config.DeviceIO.OutChannels[6].LoudspeakerType = (int)LoudspeakerTypes.SPKR_NOT_IN_USE;
                    device_config.DeviceIO.OutChannels[6].Bridged = false;
                    device_config.DeviceIO.OutChannels[6].CanBridge = 0;
                    device_config.DeviceIO.OutChannels[6].Preout = false;
                    device_config.DeviceIO.OutChannels[6].SubOnly = false;
                    device_config.DeviceIO.OutChannels[6].External = 0;
                    device_config.DeviceIO.OutChannels[6].Enabled = false;
                    device_config.DeviceIO.OutChannels[6].LeftRightChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[6].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[6].HigherBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[7].ChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[7].ChannelType = 0;
                    device_config.DeviceIO.OutChannels[7].LoudspeakerType = (int)LoudspeakerTypes.SPKR_NOT_IN_USE;
                    device_config.DeviceIO.OutChannels[7].Bridged = false;
                    device_config.DeviceIO.OutChannels[7].CanBridge = 0;
                    device_config.DeviceIO.OutChannels[7].Preout = false;
                    device_config.DeviceIO.OutChannels[7].SubOnly = false;
                    device_config.DeviceIO.OutChannels[7].External = 0;
                    device_config.DeviceIO.OutChannels[7].Enabled = false;
                    device_config.DeviceIO.OutChannels[7].LeftRightChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[7].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[7].HigherBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[8].ChannelIndex = 4;
                    device_config.DeviceIO.OutChannels[8].ChannelType = 0x80;
                    device_config.DeviceIO.OutChannels[8].LoudspeakerType = (int)LoudspeakerTypes.SPKR_LPF_36DB;
                    device_config.DeviceIO.OutChannels[8].Bridged = false;
                    device_config.DeviceIO.OutChannels[8].CanBridge = 0;
                    // This is the one output field that separates model 2 from model 1: the
                    // sub-only output on slot 8 is not a preout.
                    device_config.DeviceIO.OutChannels[8].Preout = false;
                    device_config.DeviceIO.OutChannels[8].SubOnly = true;
                    device_config.DeviceIO.OutChannels[8].External = 0;
                    device_config.DeviceIO.OutChannels[8].Enabled = true;
                    device_config.DeviceIO.OutChannels[8].LeftRightChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[8].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[8].HigherBandChannelIndex = -1;
                    break;
            }
            // These three defaults are the same for every model. WorkingMode must be set before
            // the next loop, because that loop chooses the kind of EQ link from it.
            device_config.Preset = (int)DevicePresets.STEREO;
            device_config.Source = (int)SourceTypes.STEREO;
            device_config.WorkingMode = (int)WorkingModes.MANUAL;
            // First pass over all nine outputs: sets the left/right EQ link in both entries of
            // ChannelEq's first dimension. The bound NOMAX (9) requires OutChannels, ChannelEq and
            // ChannelXo to each hold at least nine outputs; otherwise indexing throws
            // IndexOutOfRangeException.
            for (int out_channel = 0; out_channel < IOSettings.NOMAX; ++out_channel)
            {
                // IS_LOUDSPK_CHANNEL is tested as a bit flag inside ChannelType, so any type with
                // that bit set counts as a loudspeaker output. A type of 0, as on the unused
                // slots, never does.
                if ((device_config.DeviceIO.OutChannels[out_channel].ChannelType & (int)ChannelTypes.IS_LOUDSPK_CHANNEL) == 0)
                {
                    device_config.ChannelEq[0, out_channel].EQLinkLR = (int)RelatedChannel.NO_RELATED_CHANNEL;
                    device_config.ChannelEq[1, out_channel].EQLinkLR = (int)RelatedChannel.NO_RELATED_CHANNEL;
                }
                else
                {
                    // WorkingMode was set to MANUAL just above, so loudspeaker outputs take
                    // L_R_RELATED_CHANNEL_MANUAL_MODE in this method. The other branch applies
                    // only when WorkingMode reads back as some other mode.
                    if (device_config.WorkingMode == (int)WorkingModes.MANUAL)
                    {
                        device_config.ChannelEq[0, out_channel].EQLinkLR = (int)RelatedChannel.L_R_RELATED_CHANNEL_MANUAL_MODE;
                        device_config.ChannelEq[1, out_channel].EQLinkLR = (int)RelatedChannel.L_R_RELATED_CHANNEL_MANUAL_MODE;
                    }
                    else
                    {
                        device_config.ChannelEq[0, out_channel].EQLinkLR = (int)RelatedChannel.L_R_RELATED_CHANNEL;
                        device_config.ChannelEq[1, out_channel].EQLinkLR = (int)RelatedChannel.L_R_RELATED_CHANNEL;
                    }
                }
            }
            // Second pass: picks reference crossover settings for each output, stores them in both
            // ChannelXo entries, and converts the computed coefficients to 32-bit values. It
            // relies on the band links written in the switch, not on the ones rebuilt in the last
            // loop.
            for (int out_channel = 0; out_channel < IOSettings.NOMAX; ++out_channel)
            {
                int nextChNoFilter = NextChannelNoFilter(out_channel);
                // The reference settings depend on the flag, the channel type and the loudspeaker
                // type. The last argument is true for every output in this method.
                FilterSettingsCtrl.ReferenceFilterSettings refflt = new FilterSettingsCtrl.ReferenceFilterSettings(
                    nextChNoFilter,
                    device_config.DeviceIO.OutChannels[out_channel].ChannelType,
                    device_config.DeviceIO.OutChannels[out_channel].LoudspeakerType,
                    true);
                // Both entries of ChannelXo's first dimension receive identical settings, so they
                // start out equal for every output. The frequency properties are named LpFr and
                // HpFr here, while the reference object names them LpFc and HpFc.
                device_config.ChannelXo[0, out_channel].FilterType = refflt.FilterType;
                device_config.ChannelXo[0, out_channel].FilterModel = refflt.FilterModel;
                device_config.ChannelXo[0, out_channel].LpFr = refflt.LpFc;
                device_config.ChannelXo[0, out_channel].LpSl = refflt.LpSl;
                device_config.ChannelXo[0, out_channel].HpFr = refflt.HpFc;
                device_config.ChannelXo[0, out_channel].HpSl = refflt.HpSl;
                // Phase inversion is off for every output in both entries.
                device_config.ChannelXo[0, out_channel].InvertPhase = false;
                // Unlike the EQ link above, the crossover link ignores WorkingMode: loudspeaker
                // outputs get L_R_RELATED_CHANNEL even though the mode is MANUAL, and all other
                // outputs get NO_RELATED_CHANNEL.
                if ((device_config.DeviceIO.OutChannels[out_channel].ChannelType & (int)ChannelTypes.IS_LOUDSPK_CHANNEL) != 0)
                    device_config.ChannelXo[0, out_channel].XOLinkLR = (int)RelatedChannel.L_R_RELATED_CHANNEL;
                else
                    device_config.ChannelXo[0, out_channel].XOLinkLR = (int)RelatedChannel.NO_RELATED_CHANNEL;
                // This block mirrors the entry-0 block line for line. A property added there must
                // be added here as well, or the two entries will differ.
                device_config.ChannelXo[1, out_channel].FilterType = refflt.FilterType;
                device_config.ChannelXo[1, out_channel].FilterModel = refflt.FilterModel;
                device_config.ChannelXo[1, out_channel].LpFr = refflt.LpFc;
                device_config.ChannelXo[1, out_channel].LpSl = refflt.LpSl;
                device_config.ChannelXo[1, out_channel].HpFr = refflt.HpFc;
                device_config.ChannelXo[1, out_channel].HpSl = refflt.HpSl;
                device_config.ChannelXo[1, out_channel].InvertPhase = false;
                if ((device_config.DeviceIO.OutChannels[out_channel].ChannelType & (int)ChannelTypes.IS_LOUDSPK_CHANNEL) != 0)
                    device_config.ChannelXo[1, out_channel].XOLinkLR = (int)RelatedChannel.L_R_RELATED_CHANNEL;
                else
                    device_config.ChannelXo[1, out_channel].XOLinkLR = (int)RelatedChannel.NO_RELATED_CHANNEL;
                float[] LpParams;
                float[] HpParams;
                // Computes six low-pass and six high-pass coefficients from the same reference
                // settings that were just stored, so the stored settings and the coefficients
                // always agree. The false argument is the same for every output.
                FilterSettingsCtrl.ReferenceFilterSettings.CalculateParameters(
                    refflt.FilterType,
                    refflt.FilterModel,
                    refflt.LpFc,
                    refflt.LpSl,
                    refflt.HpFc,
                    refflt.HpSl,
                    false,
                    out LpParams,
                    out HpParams
                    );
                // Each coefficient is converted to a uint by Utils.Float2UInt_32. Positions 0, 1,
                // 3 and 4 use the argument pair (1, 31), and positions 2 and 5 use (0, 32), so the
                // six values form two groups of three with the same pattern. The LpParams array on
                // entry 0 is written by index, so it must already hold at least six elements.
                device_config.ChannelXo[0, out_channel].LpParams[0] = Utils.Float2UInt_32(1, 31, LpParams[0]);
                device_config.ChannelXo[0, out_channel].LpParams[1] = Utils.Float2UInt_32(1, 31, LpParams[1]);
                device_config.ChannelXo[0, out_channel].LpParams[2] = Utils.Float2UInt_32(0, 32, LpParams[2]);
                device_config.ChannelXo[0, out_channel].LpParams[3] = Utils.Float2UInt_32(1, 31, LpParams[3]);
                device_config.ChannelXo[0, out_channel].LpParams[4] = Utils.Float2UInt_32(1, 31, LpParams[4]);
                device_config.ChannelXo[0, out_channel].LpParams[5] = Utils.Float2UInt_32(0, 32, LpParams[5]);
                // HpParams uses exactly the same position pattern as LpParams: (1, 31) at
                // positions 0, 1, 3 and 4, and (0, 32) at positions 2 and 5. The order must match
                // what CalculateParameters returns.
                device_config.ChannelXo[0, out_channel].HpParams[0] = Utils.Float2UInt_32(1, 31, HpParams[0]);
                device_config.ChannelXo[0, out_channel].HpParams[1] = Utils.Float2UInt_32(1, 31, HpParams[1]);
                device_config.ChannelXo[0, out_channel].HpParams[2] = Utils.Float2UInt_32(0, 32, HpParams[2]);
                device_config.ChannelXo[0, out_channel].HpParams[3] = Utils.Float2UInt_32(1, 31, HpParams[3]);
                device_config.ChannelXo[0, out_channel].HpParams[4] = Utils.Float2UInt_32(1, 31, HpParams[4]);
                device_config.ChannelXo[0, out_channel].HpParams[5] = Utils.Float2UInt_32(0, 32, HpParams[5]);
                // Entry 1 receives clones rather than the same array objects, so a later edit to
                // one entry's coefficients does not change the other. Clone on a uint[] copies
                // every element.
                device_config.ChannelXo[1, out_channel].LpParams = (uint[])device_config.ChannelXo[0, out_channel].LpParams.Clone();
                device_config.ChannelXo[1, out_channel].HpParams = (uint[])device_config.ChannelXo[0, out_channel].HpParams.Clone();
            }
            // Third pass: replaces every output's left/right partner and band neighbours with
            // values derived by the configuration itself, discarding the links written in the
            // switch. It runs after the filter pass, so the crossover defaults above were chosen
            // from the switch's links.
            for (int out_channel = 0; out_channel < IOSettings.NOMAX; ++out_channel)
            {
                // The partner index returned here overwrites the pair set in the switch for all
                // nine outputs, including the disabled placeholders.
                device_config.DeviceIO.OutChannels[out_channel].LeftRightChannelIndex = device_config.Get_LR_ChannelIndex(out_channel);
                // The branches below read the returned indexes in low-to-high order. Length 3
                // means a three-way group and length 2 a two-way group; any other length means the
                // output gets no band neighbours.
                int[] band_channels = device_config.Get_Front_ChannelsIndexes(out_channel);
                // If out_channel is not among the three returned indexes, none of the inner tests
                // matches, and the band links from the switch stay in place.
                if (band_channels.Length == 3) //3-way front channel
                {
                    // Worked case: with band_channels = {4, 2, 0}, output 4 gets lower -1 and higher 2.
                    // Output 2 matches the middle test and gets lower 4 and higher 0. Output 0
                    // gets lower 2 and higher -1.
                    if (band_channels[0] == out_channel) // low
                    {
                        device_config.DeviceIO.OutChannels[out_channel].LowerBandChannelIndex = -1;
                        device_config.DeviceIO.OutChannels[out_channel].HigherBandChannelIndex = band_channels[1];
                    }
                    else if (band_channels[1] == out_channel) //mid
                    {
                        device_config.DeviceIO.OutChannels[out_channel].LowerBandChannelIndex = band_channels[0];
                        device_config.DeviceIO.OutChannels[out_channel].HigherBandChannelIndex = band_channels[2];
                    }
                    else if (band_channels[2] == out_channel) //high
                    {
                        device_config.DeviceIO.OutChannels[out_channel].LowerBandChannelIndex = band_channels[1];
                        device_config.DeviceIO.OutChannels[out_channel].HigherBandChannelIndex = -1;
                    }
                }
                else if (band_channels.Length == 2) //2-way front channel
                {
                    // Worked case: with band_channels = {2, 0}, output 2 gets lower -1 and higher 0, and
                    // output 0 gets lower 2 and higher -1. As in the three-way branch, an output
                    // missing from band_channels keeps its earlier links.
                    if (band_channels[0] == out_channel) //low
                    {
                        device_config.DeviceIO.OutChannels[out_channel].LowerBandChannelIndex = -1;
                        device_config.DeviceIO.OutChannels[out_channel].HigherBandChannelIndex = band_channels[1];
                    }
                    else if (band_channels[1] == out_channel) //high
                    {
                        device_config.DeviceIO.OutChannels[out_channel].LowerBandChannelIndex = band_channels[0];
                        device_config.DeviceIO.OutChannels[out_channel].HigherBandChannelIndex = -1;
                    }
                }
                else //full-range or none
                {
                    // This branch covers full-range outputs and any array that is neither two nor
                    // three long. Both neighbours are cleared, so such an output never keeps a
                    // band link from the switch.
                    device_config.DeviceIO.OutChannels[out_channel].LowerBandChannelIndex = -1;
                    device_config.DeviceIO.OutChannels[out_channel].HigherBandChannelIndex = -1;
                }
            }
        }
        /// <summary>
        /// The woofer-mode flag ReferenceFilterSettings takes for an output of device_config.
        /// </summary>
        private int NextChannelNoFilter(int out_channel)
        {
            // This flag is passed to ReferenceFilterSettings. It stays 0 unless the output is
            // a low-band or subwoofer type whose upper neighbour is missing, or whose upper
            // neighbour is a full-band or PRO_XMA channel.
            int nextChNoFilter = 0;
            // Only these four low-frequency types can set the flag. Every other type,
            // including the high-pass outputs and type 0, always passes 0.
            if ((device_config.DeviceIO.OutChannels[out_channel].ChannelType == (int)ChannelTypes.OUT_LOW_BAND_CHANNEL)
                || (device_config.DeviceIO.OutChannels[out_channel].ChannelType == (int)ChannelTypes.OUT_LOW_BAND_R_CHANNEL)
                || (device_config.DeviceIO.OutChannels[out_channel].ChannelType == (int)ChannelTypes.OUT_SUBWOOFER_CHANNEL)
                || (device_config.DeviceIO.OutChannels[out_channel].ChannelType == (int)ChannelTypes.OUT_SUBWOOFER_R_CHANNEL))
            {
                // HigherBandChannelIndex is used directly as an OutChannels index, so for
                // these types it must be -1 or a valid slot from 0 to 8.
                int hiChannel = device_config.DeviceIO.OutChannels[out_channel].HigherBandChannelIndex;
                // Worked case: a low-band output with HigherBandChannelIndex -1 has nothing
                // above it, so the flag becomes 1 without looking at any other slot.
                if (hiChannel == -1)
                {
                    nextChNoFilter = 1;
                }
                else
                {
                    // Worked case: if a subwoofer-type output had HigherBandChannelIndex 0 and
                    // slot 0 had type OUT_FULL_BAND_CHANNEL, the flag would become 1. If slot
                    // 0 held any type not in this list of four, the flag would stay 0.
                    if ((device_config.DeviceIO.OutChannels[hiChannel].ChannelType == (int)ChannelTypes.OUT_FULL_BAND_CHANNEL)
                        || (device_config.DeviceIO.OutChannels[hiChannel].ChannelType == (int)ChannelTypes.OUT_FULL_BAND_R_CHANNEL)
                        || (device_config.DeviceIO.OutChannels[hiChannel].ChannelType == (int)ChannelTypes.OUT_PRO_XMA_CH0_CHANNEL)
                        || (device_config.DeviceIO.OutChannels[hiChannel].ChannelType == (int)ChannelTypes.OUT_PRO_XMA_CH1_CHANNEL))
                    {
                        nextChNoFilter = 1;
                    }
                }
            }
            return nextChNoFilter;
        }
    }
}
