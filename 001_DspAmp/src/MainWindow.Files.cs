/*
 * File, Memories and Options menus of the main window. A setup file is device_config in its own
 * ISerializable format (DeviceConfiguration.SaveToFile / LoadFromFile), checked on load by
 * VerifySetupFile: another model or other output settings than the device in use are refused, a
 * file of an older software is used after a warning. Memories A and B are the two presets: copied
 * into each other, taken from a setup file, or the current one reset to the reference crossover of
 * each output. Each change reloads the panels and is written to a connected device. Options picks
 * the language pack, saved in the settings file and shown at once.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using TelteZo;
using WizardCtrl;

namespace DspAmp
{
    public partial class MainWindow : Window
    {
        private const string SETUP_FILE_FILTER = "Setup files (*.dsp)|*.dsp|All files (*.*)|*.*";
        private static readonly string[] LANGUAGE_CODES = { "en", "jp", "zh", "kr", "el" };

        /// <summary>
        /// Replaces device_config with a setup file; with a device attached only after a yes to the
        /// overwrite warning, and only for a file of the same model and output settings.
        /// </summary>
        private void FileMenu_LoadItem_Click(object sender, RoutedEventArgs e)
        {
            if (usbdev.IsDeviceAttached && !AskYesNo("0205"))
                return;
            DeviceConfiguration loaded = OpenSetupFile(usbdev.IsDeviceAttached);
            if (loaded != null)
            {
                // A setup file holds no volumes or hardware preset names: those stay as they are.
                loaded.MasterVolume = device_config.MasterVolume;
                loaded.SubwooferVolume = device_config.SubwooferVolume;
                loaded.HardwarePresets = device_config.HardwarePresets;
                device_config = loaded;
                ConfigurationChanged();
            }
        }

        private void FileMenu_SaveItem_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = SETUP_FILE_FILTER;
            if (dialog.ShowDialog(this) != true)
                return;

            bool saved = true;
            SetBusyStatus(true, langpack.GetItem("08", "1004"));
            try
            {
                device_config.SaveToFile(dialog.FileName);
            }
            catch (Exception)
            {
                saved = false;
            }
            SetBusyStatus(false, langpack.GetItem("08", "1001"));
            if (!saved)
                ShowMessage("03", "0302", WND_MESSAGE_TYPE.WND_MESSAGE_ERROR);
        }

        private void MemoriesMenu_CopyAToBItem_Click(object sender, RoutedEventArgs e)
        {
            device_config.CopyMemory(0, 1);
            ConfigurationChanged();
        }

        private void MemoriesMenu_CopyBToAItem_Click(object sender, RoutedEventArgs e)
        {
            device_config.CopyMemory(1, 0);
            ConfigurationChanged();
        }

        /// <summary>
        /// After a yes, the current preset gets flat EQs, no delays and, on each output, the
        /// reference crossover the crossover panel offers in the current working mode.
        /// </summary>
        private void MemoriesMenu_ResetCurrentMemoryItem_Click(object sender, RoutedEventArgs e)
        {
            if (!AskYesNo("0209"))
                return;

            int[,] reference_filter_settings = new int[IOSettings.NOMAX, 6];
            float[,] lp_params = new float[IOSettings.NOMAX, 6];
            float[,] hp_params = new float[IOSettings.NOMAX, 6];
            for (int out_channel = 0; out_channel < IOSettings.NOMAX; out_channel++)
            {
                FilterSettingsCtrl.ReferenceFilterSettings refflt = new FilterSettingsCtrl.ReferenceFilterSettings(
                    NextChannelNoFilter(out_channel),
                    device_config.DeviceIO.OutChannels[out_channel].ChannelType,
                    device_config.DeviceIO.OutChannels[out_channel].LoudspeakerType,
                    Convert.ToBoolean(device_config.WorkingMode));
                int[] settings = { refflt.FilterType, refflt.FilterModel, refflt.LpFc, refflt.LpSl, refflt.HpFc, refflt.HpSl };
                float[] lp_abc, hp_abc;
                FilterSettingsCtrl.ReferenceFilterSettings.CalculateParameters(
                    refflt.FilterType, refflt.FilterModel, refflt.LpFc, refflt.LpSl, refflt.HpFc, refflt.HpSl,
                    false, out lp_abc, out hp_abc);
                for (int i = 0; i < 6; i++)
                {
                    reference_filter_settings[out_channel, i] = settings[i];
                    lp_params[out_channel, i] = lp_abc[i];
                    hp_params[out_channel, i] = hp_abc[i];
                }
            }
            device_config.ResetCurrentPreset(reference_filter_settings, lp_params, hp_params);
            ConfigurationChanged();
        }

        private void MemoriesMenu_LoadAToAItem_Click(object sender, RoutedEventArgs e)
        {
            LoadMemoryFromFile(0, 0);
        }

        private void MemoriesMenu_LoadAToBItem_Click(object sender, RoutedEventArgs e)
        {
            LoadMemoryFromFile(0, 1);
        }

        private void MemoriesMenu_LoadBToAItem_Click(object sender, RoutedEventArgs e)
        {
            LoadMemoryFromFile(1, 0);
        }

        private void MemoriesMenu_LoadBToBItem_Click(object sender, RoutedEventArgs e)
        {
            LoadMemoryFromFile(1, 1);
        }

        /// <summary>
        /// Memory src of a setup file becomes memory dst; the file must fit the current model and
        /// output settings, device attached or not, as its presets go into them.
        /// </summary>
        private void LoadMemoryFromFile(int src, int dst)
        {
            DeviceConfiguration loaded = OpenSetupFile(true);
            if (loaded != null)
            {
                device_config.CopyMemoryFromFile(src, dst, loaded);
                ConfigurationChanged();
            }
        }

        /// <summary>
        /// Asks for a setup file and reads it. Null when none is chosen, when it can't be opened
        /// (08/0302) or holds no configuration this software reads (08/0208) or, with
        /// check_device, when it is for another model (08/0211) or other output settings
        /// (08/0215). A file of an older software is returned after a warning (08/0212).
        /// </summary>
        private DeviceConfiguration OpenSetupFile(bool check_device)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = SETUP_FILE_FILTER;
            if (dialog.ShowDialog(this) != true)
                return null;

            DeviceConfiguration loaded;
            string error = "0208";
            SetBusyStatus(true, langpack.GetItem("08", "1003"));
            try
            {
                loaded = DeviceConfiguration.LoadFromFile(dialog.FileName);
            }
            catch (Exception)
            {
                loaded = null;
                error = "0302";
            }
            SetBusyStatus(false, langpack.GetItem("08", "1001"));

            if (loaded == null)
            {
                ShowMessage("03", error, WND_MESSAGE_TYPE.WND_MESSAGE_ERROR);
                return null;
            }
            switch (device_config.VerifySetupFile(loaded, check_device))
            {
                case -1:
                    ShowMessage("03", "0211", WND_MESSAGE_TYPE.WND_MESSAGE_ERROR);
                    return null;
                case -2:
                    ShowMessage("03", "0215", WND_MESSAGE_TYPE.WND_MESSAGE_ERROR);
                    return null;
                case 1:
                    ShowMessage("02", "0212", WND_MESSAGE_TYPE.WND_MESSAGE_WARNING);
                    break;
            }
            return loaded;
        }

        /// <summary>
        /// device_config changed as a whole: the panels show it again and a connected device gets it.
        /// </summary>
        private void ConfigurationChanged()
        {
            ShowConfiguration();
            if (usbdev.IsDeviceAttached)
                DeviceWrite();
        }

        /// <summary>
        /// The chosen language pack is written to the settings file and shown at once.
        /// </summary>
        private void SettingsMenu_OptionsItem_Click(object sender, RoutedEventArgs e)
        {
            global::Language.LanguagePack[] packs = Array.ConvertAll(LANGUAGE_CODES, LoadLanguagePack);
            WndOptions win = new WndOptions(langpack, packs);
            win.Owner = this;
            if (win.ShowDialog() == true && win.LanguageCode != langpack.Code)
            {
                xml_config.WriteLanguageValue(config_path + CONFIG_FILENAME, win.LanguageCode);
                ShowLanguage(win.LanguageCode);
                ShowDeviceMenus(); // the preset items show the device's names again, not the pack's labels
            }
        }

        /// <summary>
        /// A one-button box of group 08: its header (02 warning, 03 error, ...), then the message.
        /// </summary>
        private void ShowMessage(string header, string message, WND_MESSAGE_TYPE type)
        {
            WndMessageBox box = new WndMessageBox(this,
                langpack.GetItem("08", header),
                langpack.GetItem("08", message),
                langpack.GetItem("99", "9901"),
                type, false);
            box.ShowDialog();
        }
    }
}
