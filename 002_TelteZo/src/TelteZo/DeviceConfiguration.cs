/*
 * Holds the settings of one device: model and version data, input options, the output layout in
 * DeviceIO, and two preset memories of per-channel level, EQ, crossover and delay plus per-preset
 * bassboost data. Whole objects pass through BinaryFormatter, and GetObjectData with the matching
 * constructor decides which fields travel, so the deep copy, the equality test and setup files all
 * carry the same subset. SaveToFile stamps the running software version; after LoadFromFile,
 * VerifySetupFile checks the loaded object's model, output layout and version against this one.
 * Preset helpers copy or reset one preset slot, and channel lookups read ChannelType bit fields to
 * find left/right partners and bandwidth groups. Utils converts floats to and from
 * two's-complement fixed-point words.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using Defines;

namespace TelteZo
{
    /// <summary>
    /// Abstract implementation of a generic DeviceConfiguration Class
    /// </summary>
    [Serializable()]
    public class DeviceConfiguration : ISerializable
    {
        private const int N_INPUTS = 6;              /**< Number of available inputs */
        /// <summary>
        /// Every per-channel loop in this class runs to this count, so DeviceIO.OutChannels and the
        /// per-preset arrays need at least 9 entries.
        /// </summary>
        private const int N_MAX_CHANNELS = 9;        /**< Genral maximum channels */
        private const int N_FRONTS = 8;              /**< Number of Front channels configured by APF3 */
        /// <summary>
        /// Preset indexes are 0 or 1; the per-preset arrays are sized with this, and ChannelBb and
        /// DelayReferencePosition are filled with exactly two entries.
        /// </summary>
        private const int N_PRESETS = 2;             /**< Number of available presets */
        private const byte DEFAULT_SENSITIVITY = 10; /**< Default setted Sensitivity value for APF3 */

        public byte DeviceModel;                     /**< Model of the configured APF3 device */
        public int[] SoftwareVersion;                /**< Software version running on the configured APF3 */
        public byte[] FirmwareVersion;               /**< Firmware version running on the configured APF3 */
        public byte[] SerialNumber;                  /**< Serial number of the configured APF3 */

        public byte Source;                          /**< Current selected input in configured APF3 */
        public byte Preset;                          /**< Current selected preset in configured device */
        public float MasterVolume;                   /**< Attenuation setted on Master output of the APF3 */
        public float SubwooferVolume;                /**< Attenuation setted on the Subwoofer output of the APF3 */
        public byte Channel;                         /**< Index of the current selected output channel */
        public byte EncoderPosition;                 /**< APF3 Perceptively encoder Position */
        /// <summary>
        /// Holds an EXTERNAL_AMPLIFIERS value as a byte; a new configuration starts at EXT_NONE.
        /// </summary>
        public byte ExternalAmplifiers;
        public byte WorkingMode;                     /**< APF3 Perceptively processing mode */
        public byte rem_in_enable;                   /**< Remote input enable setting */
        public byte spk_in_enable;                   /**< Speakon input enable setting */
        public byte sig_in_enable;                   /**< Signal input enable setting */
        public byte opt_in_enable;                   /**< Optical input enable setting */
        public byte opt_in_drive_aux;                /**< Optical digital inputs usage (0 = Main APF3 device, 1 = AUX APF3 device) setting */
        public byte rem_out_time;                    /**< Remote output activation timing setting */
        public byte mute_time;                       /**< Audio Mute action timing setting */
        public byte wake_time;                       /**< Wake Up action timing setting */
        public byte sleep_time;                      /**< Sleep action timing setting */
        public byte[] preferential_presets;          /**< Source preferential presets setting (external switchers compatibility) */
        public byte master_priority;                 /**< Priority for the master outputs setting */

        /// <summary>
        /// Optional in setup files: when the entry is absent, loading leaves it at 0.
        /// </summary>
        public byte LimiterBassboostStatus;
        public byte FlattenerStatus;                 /**< APF3 Flattener status */

        public byte[] DelayReferencePosition;        /**< APF3 preset delays reference point setting */

        public IOSettings DeviceIO;                  /**< Working Input-Output settings of the current selected Preset */

        public byte[] Sensitivity;                   /**< Working Inputs Sensitivity setting */

        // Preset BEGIN
        public float[,] Level;                       /**< Working levels setting of the current selected Preset */
        /// <summary>
        /// One entry per channel, shared by both presets; it is neither saved nor copied and is
        /// cleared to 0 when a configuration is deserialized.
        /// </summary>
        public byte[] Mute;                          /**< Working Mute setting of the current selected Preset */
        public byte[] Solo;                          /**< Working Solo setting of the current selected Preset */
        public byte[] EqBypass;                      /**< Working EQ Bypass setting of the current selected Preset */
        public EQSettings[,] ChannelEq;              /**< Working EQ settings of the current selected Preset */
        public XOSettings[,] ChannelXo;              /**< Working Cross-Over settings of the current selected Preset */
        public DLSettings[,] ChannelDl;              /**< Working Delay settings of the current selected Preset */

        public DESettings[] FrontDeeq;               /**< Working DEEQ settings of the current selected Preset */

        public BBSettings[] ChannelBb;                 /**< Working Bassboost LF frequency and gain settings of the current selected Preset */

        /// <summary>
        /// Not saved; both constructors fill it with placeholders whose PresetIndex is -1 and whose
        /// name is UNAVAILABLE.
        /// </summary>
        public HardwarePreset[] HardwarePresets;

        /// <summary>
        /// Current-control settings, saved to setup files; a new configuration starts disabled with
        /// 2000 and 5.
        /// </summary>
        public byte curr_control_enable;
        public int  curr_average_time;
        public int  curr_current_threshold;

        /// <summary>
        /// Voltage-control settings, saved to setup files; a new configuration starts disabled with
        /// 200, 7 and 9.
        /// </summary>
        public byte volt_control_enable;
        public int  volt_average_time;
        public int  volt_current_threshold;
        public int  volt_voltage_threshold;

        /// <summary>
        /// Static method for deep copy of an existing DeviceConfiguration object
        /// </summary>
        /// <param name="source">DeviceConfiguration instance to deep copy</param>
        /// <returns>New heap instance of the original object</returns>
        public static DeviceConfiguration CreateCopyFrom(DeviceConfiguration source)
        {
            // The copy is a round trip through GetObjectData and the serialization constructor, so
            // it holds only the fields written there; fields such as Mute, Solo and
            // HardwarePresets come back with the values that constructor assigns, not the
            // source's.
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(ms, source);
                // Rewinds so Deserialize reads from the start of the bytes just written.
                ms.Position = 0;
                return (DeviceConfiguration)formatter.Deserialize(ms);
            }
        }

        /// <summary>
        /// Two configurations are equal when their serialized byte streams match exactly, so only
        /// fields written by GetObjectData count; a difference in MasterVolume, Channel or Mute
        /// alone leaves them equal.
        /// </summary>
        public static bool Equals(DeviceConfiguration dc1, DeviceConfiguration dc2)
        {
            MemoryStream ms1 = new MemoryStream();
            BinaryFormatter bf1 = new BinaryFormatter();
            bf1.Serialize(ms1, dc1);
            ms1.Position = 0;


            MemoryStream ms2 = new MemoryStream();
            BinaryFormatter bf2 = new BinaryFormatter();
            bf2.Serialize(ms2, dc2);
            ms2.Position = 0;

            // Streams of different length cannot match, so the byte loop is skipped.
            if (ms1.Length != ms2.Length)
                return false;

            for (int i = 0; i < ms1.Length; i++)
            {
                // GetBuffer returns the stream's internal buffer, which can be longer than Length;
                // the loop bound keeps the comparison to the bytes actually written.
                if (ms1.GetBuffer()[i] != ms2.GetBuffer()[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Copies preset src into preset dst within this object: level, EQ link, EQ filters and
        /// pinpoints, every crossover field and all four delay values for each channel, then the
        /// bassboost filters and pinpoints; the array fields are replaced by Clone results so the
        /// two presets hold separate array objects. DelayReferencePosition and other BBSettings
        /// fields are not copied. An index of 2 or more makes the call do nothing.
        /// </summary>
        public void CopyMemory(int src, int dst)
        {
            if ((src < N_PRESETS) && (dst < N_PRESETS))
            {
                for (int j = 0; j < N_MAX_CHANNELS; j++)
                {
                    Level[dst, j] = Level[src, j];

                    ChannelEq[dst, j].EQLinkLR = ChannelEq[src, j].EQLinkLR;
                    ChannelEq[dst, j].Filters = (BiquadParams[])ChannelEq[src, j].Filters.Clone();
                    ChannelEq[dst, j].Pinpoints = (Pinpoint[])ChannelEq[src, j].Pinpoints.Clone();

                    ChannelXo[dst, j].FilterType = ChannelXo[src, j].FilterType;
                    ChannelXo[dst, j].FilterModel = ChannelXo[src, j].FilterModel;
                    ChannelXo[dst, j].LpFr = ChannelXo[src, j].LpFr;
                    ChannelXo[dst, j].LpSl = ChannelXo[src, j].LpSl;
                    ChannelXo[dst, j].HpFr = ChannelXo[src, j].HpFr;
                    ChannelXo[dst, j].HpSl = ChannelXo[src, j].HpSl;
                    ChannelXo[dst, j].InvertPhase = ChannelXo[src, j].InvertPhase;
                    ChannelXo[dst, j].XOLinkLR = ChannelXo[src, j].XOLinkLR;
                    ChannelXo[dst, j].LpParams = (uint[])ChannelXo[src, j].LpParams.Clone();
                    ChannelXo[dst, j].HpParams = (uint[])ChannelXo[src, j].HpParams.Clone();

                    ChannelDl[dst, j].AbsoluteDelay = ChannelDl[src, j].AbsoluteDelay;
                    ChannelDl[dst, j].RelativeDelay = ChannelDl[src, j].RelativeDelay;
                    ChannelDl[dst, j].FineDelaySettings = ChannelDl[src, j].FineDelaySettings;
                    ChannelDl[dst, j].Delay = ChannelDl[src, j].Delay;
                }

                // Bassboost data is per preset, not per channel, so it is copied once after the
                // channel loop.
                ChannelBb[dst].Filters = (BiquadParams[])ChannelBb[src].Filters.Clone();
                ChannelBb[dst].Pinpoints = (Pinpoint[])ChannelBb[src].Pinpoints.Clone();
            }
        }

        /// <summary>
        /// Same field-by-field copy as CopyMemory, but reads preset src of another configuration
        /// (for instance one returned by LoadFromFile) into preset dst of this one; that
        /// configuration's arrays must be at least 2 by 9 and ChannelBb must hold at least src + 1
        /// entries.
        /// </summary>
        public void CopyMemoryFromFile(int src, int dst, DeviceConfiguration loaded_device_config)
        {
            if ((src < N_PRESETS) && (dst < N_PRESETS))
            {
                for (int j = 0; j < N_MAX_CHANNELS; j++)
                {
                    Level[dst, j] = loaded_device_config.Level[src, j];

                    ChannelEq[dst, j].EQLinkLR = loaded_device_config.ChannelEq[src, j].EQLinkLR;
                    ChannelEq[dst, j].Filters = (BiquadParams[])loaded_device_config.ChannelEq[src, j].Filters.Clone();
                    ChannelEq[dst, j].Pinpoints = (Pinpoint[])loaded_device_config.ChannelEq[src, j].Pinpoints.Clone();

                    ChannelXo[dst, j].FilterType = loaded_device_config.ChannelXo[src, j].FilterType;
                    ChannelXo[dst, j].FilterModel = loaded_device_config.ChannelXo[src, j].FilterModel;
                    ChannelXo[dst, j].LpFr = loaded_device_config.ChannelXo[src, j].LpFr;
                    ChannelXo[dst, j].LpSl = loaded_device_config.ChannelXo[src, j].LpSl;
                    ChannelXo[dst, j].HpFr = loaded_device_config.ChannelXo[src, j].HpFr;
                    ChannelXo[dst, j].HpSl = loaded_device_config.ChannelXo[src, j].HpSl;
                    ChannelXo[dst, j].InvertPhase = loaded_device_config.ChannelXo[src, j].InvertPhase;
                    ChannelXo[dst, j].XOLinkLR = loaded_device_config.ChannelXo[src, j].XOLinkLR;
                    ChannelXo[dst, j].LpParams = (uint[])loaded_device_config.ChannelXo[src, j].LpParams.Clone();
                    ChannelXo[dst, j].HpParams = (uint[])loaded_device_config.ChannelXo[src, j].HpParams.Clone();

                    ChannelDl[dst, j].AbsoluteDelay = loaded_device_config.ChannelDl[src, j].AbsoluteDelay;
                    ChannelDl[dst, j].RelativeDelay = loaded_device_config.ChannelDl[src, j].RelativeDelay;
                    ChannelDl[dst, j].FineDelaySettings = loaded_device_config.ChannelDl[src, j].FineDelaySettings;
                    ChannelDl[dst, j].Delay = loaded_device_config.ChannelDl[src, j].Delay;
                }

                ChannelBb[dst].Filters = (BiquadParams[])loaded_device_config.ChannelBb[src].Filters.Clone();
                ChannelBb[dst].Pinpoints = (Pinpoint[])loaded_device_config.ChannelBb[src].Pinpoints.Clone();
            }
        }

        /// <summary>
        /// True when every output channel enabled in the loaded configuration has the same
        /// loudspeaker type, channel type and bridged flag here; channels disabled there are not
        /// compared, so a loaded setup may use fewer outputs than this device. The loop runs all 9
        /// channels without stopping at the first mismatch.
        /// </summary>
        public bool VerifyDeviceConfigurationCompatibility(DeviceConfiguration loaded_device_config)
        {
            bool isComp = true;
            for (int i = 0; i < N_MAX_CHANNELS; i++)
            {
                if (loaded_device_config.DeviceIO.OutChannels[i].Enabled) // Used output channel on loaded DEVICE CONFIGURATION
                {
                    if ((DeviceIO.OutChannels[i].LoudspeakerType != loaded_device_config.DeviceIO.OutChannels[i].LoudspeakerType) ||
                        (DeviceIO.OutChannels[i].ChannelType != loaded_device_config.DeviceIO.OutChannels[i].ChannelType) ||
                        (DeviceIO.OutChannels[i].Bridged != loaded_device_config.DeviceIO.OutChannels[i].Bridged))
                        isComp = false;
                }
            }
            return isComp;
        }

        /// <summary>
        /// The version of the running software, which a new configuration and a saved setup file
        /// carry.
        /// </summary>
        private static int[] RunningSoftwareVersion()
        {
            int[] SoftwareVersion = new int[4];
            // When there is no entry assembly, the version of the assembly holding this code is
            // used instead.
            Version version = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
            SoftwareVersion[0] = version.Major;
            SoftwareVersion[1] = version.Minor;
            SoftwareVersion[2] = version.Build;
            SoftwareVersion[3] = version.Revision;
            return SoftwareVersion;
        }

        /// <summary>
        /// Writes this configuration to a setup file in its ISerializable format, marked with the
        /// running software's version.
        /// </summary>
        public void SaveToFile(string filename)
        {
            // Stamping before writing ties the file to this software; it also overwrites
            // SoftwareVersion on this object.
            SoftwareVersion = RunningSoftwareVersion();
            // FileMode.Create replaces an existing file of the same name.
            using (FileStream fs = new FileStream(filename, FileMode.Create))
                new BinaryFormatter().Serialize(fs, this);
        }

        /// <summary>
        /// Reads a setup file; null when it holds no configuration this software can read.
        /// File-system errors are thrown.
        /// </summary>
        public static DeviceConfiguration LoadFromFile(string filename)
        {
            // Errors opening the file, such as a missing file, are thrown here, outside the try.
            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                try
                {
                    // The as cast turns a file holding some other serialized type into null.
                    return new BinaryFormatter().Deserialize(fs) as DeviceConfiguration;
                }
                catch (Exception e) when (!(e is IOException))
                {
                    // Any other failure, including a required entry missing for the serialization
                    // constructor, ends here as null.
                    return null;
                }
            }
        }

        /// <summary>
        /// Checks a loaded setup file against this configuration: -1 another device model, -2 other
        /// output settings (both only when check_device is set), 1 written by an older software
        /// (usable after a warning), 0 usable.
        /// </summary>
        public int VerifySetupFile(DeviceConfiguration loaded_device_config, bool check_device)
        {
            // Without check_device only the version is compared, so a setup from another model or
            // output layout still returns 0 or 1.
            if (check_device)
            {
                if (loaded_device_config.DeviceModel != DeviceModel)
                    return -1;
                if (!VerifyDeviceConfigurationCompatibility(loaded_device_config))
                    return -2;
            }
            int[] running = RunningSoftwareVersion();
            for (int i = 0; i < running.Length; i++)
            {
                if (loaded_device_config.SoftwareVersion[i] != running[i])
                    return (loaded_device_config.SoftwareVersion[i] < running[i]) ? 1 : 0;
            }
            return 0;
        }

        /// <summary>
        /// Puts the working preset (index Preset) back to factory state for all 9 channels: EQ
        /// flat, crossover taken from the reference tables, delays cleared, bassboost default and
        /// level 1.0. Each table needs a row per channel; reference_filter_settings columns are
        /// filter type, model, LP frequency, LP slope, HP frequency and HP slope, and lp_params and
        /// hp_params have 6 columns each. Mute, Solo and the other preset are untouched.
        /// </summary>
        public void ResetCurrentPreset(int[,] reference_filter_settings, float[,] lp_params, float[,] hp_params)
        {
            for (int i = 0; i < N_MAX_CHANNELS; i++)
            {
                // A channel with no left/right bits is mono and gets no EQ link; stereo channels
                // are linked, with the link kind chosen by WorkingMode.
                if ((DeviceIO.OutChannels[i].ChannelType & (int)CHANNEL_MASK_LR.MASK_LR) == 0)
                    ChannelEq[Preset, i].EQLinkLR = (int)RelatedChannel.NO_RELATED_CHANNEL;
                else if (WorkingMode == 0)
                    ChannelEq[Preset, i].EQLinkLR = (int)RelatedChannel.L_R_RELATED_CHANNEL;
                else
                    ChannelEq[Preset, i].EQLinkLR = (int)RelatedChannel.L_R_RELATED_CHANNEL_MANUAL_MODE;

                // EQSetFlat is called for every channel, so the EQ is reset even for disabled
                // outputs.
                ChannelEq[Preset, i].EQSetFlat();

                ChannelXo[Preset, i].FilterType = reference_filter_settings[i, 0];
                ChannelXo[Preset, i].FilterModel = reference_filter_settings[i, 1];
                ChannelXo[Preset, i].LpFr = reference_filter_settings[i, 2];
                ChannelXo[Preset, i].LpSl = reference_filter_settings[i, 3];
                ChannelXo[Preset, i].HpFr = reference_filter_settings[i, 4];
                ChannelXo[Preset, i].HpSl = reference_filter_settings[i, 5];
                ChannelXo[Preset, i].InvertPhase = false;
                // Unlike the EQ link, the crossover link does not depend on WorkingMode.
                if ((DeviceIO.OutChannels[i].ChannelType & (int)CHANNEL_MASK_LR.MASK_LR) != 0)
                    ChannelXo[Preset, i].XOLinkLR = (int)RelatedChannel.L_R_RELATED_CHANNEL;
                else
                    ChannelXo[Preset, i].XOLinkLR = (int)RelatedChannel.NO_RELATED_CHANNEL;
                // Coefficients at columns 0, 1, 3 and 4 are scaled by 2^31 into fixed point, so
                // 0.5 becomes 0x40000000; columns 2 and 5 use intBits 0 and are only truncated to
                // an integer, so 3.7 becomes 3.
                ChannelXo[Preset, i].LpParams[0] = Utils.Float2UInt_32(1, 31, lp_params[i, 0]);
                ChannelXo[Preset, i].LpParams[1] = Utils.Float2UInt_32(1, 31, lp_params[i, 1]);
                ChannelXo[Preset, i].LpParams[2] = Utils.Float2UInt_32(0, 32, lp_params[i, 2]);
                ChannelXo[Preset, i].LpParams[3] = Utils.Float2UInt_32(1, 31, lp_params[i, 3]);
                ChannelXo[Preset, i].LpParams[4] = Utils.Float2UInt_32(1, 31, lp_params[i, 4]);
                ChannelXo[Preset, i].LpParams[5] = Utils.Float2UInt_32(0, 32, lp_params[i, 5]);
                ChannelXo[Preset, i].HpParams[0] = Utils.Float2UInt_32(1, 31, hp_params[i, 0]);
                ChannelXo[Preset, i].HpParams[1] = Utils.Float2UInt_32(1, 31, hp_params[i, 1]);
                ChannelXo[Preset, i].HpParams[2] = Utils.Float2UInt_32(0, 32, hp_params[i, 2]);
                ChannelXo[Preset, i].HpParams[3] = Utils.Float2UInt_32(1, 31, hp_params[i, 3]);
                ChannelXo[Preset, i].HpParams[4] = Utils.Float2UInt_32(1, 31, hp_params[i, 4]);
                ChannelXo[Preset, i].HpParams[5] = Utils.Float2UInt_32(0, 32, hp_params[i, 5]);

                ChannelDl[Preset, i].AbsoluteDelay = 0;
                ChannelDl[Preset, i].RelativeDelay = 0;
                ChannelDl[Preset, i].FineDelaySettings = 0;
                ChannelDl[Preset, i].Delay = 0;

                // Bassboost is per preset, so this runs once per channel on the same entry; the
                // result is the same as a single call.
                ChannelBb[Preset].BBSetDefault();

                // A level of 1.0 is also the value the constructor uses for every channel and
                // preset.
                Level[Preset, i] = 1.0f;
            }
        }
        /**
        * @brief Method for factory reset delay memory settings
        * 
        * @param[in] pr: preset memory to reset
        * @return no return
        */
        public void ResetDelays(int pr)
        {
            // pr must be 0 or 1; clears the same four delay values that ResetCurrentPreset clears,
            // for every channel of that preset, leaving DelayReferencePosition as it is.
            for (int i = 0; i < N_MAX_CHANNELS; i++)
            {
                ChannelDl[pr, i].AbsoluteDelay = 0;
                ChannelDl[pr, i].RelativeDelay = 0;
                ChannelDl[pr, i].FineDelaySettings = 0;
                ChannelDl[pr, i].Delay = 0;
            }
        }


        /// <summary>
        /// Constructor Method of the DeviceConfiguration Object
        /// </summary>
        public DeviceConfiguration()
        {
            // A new configuration carries the running software version, so saving it and checking
            // it against the same build gives 0.
            SoftwareVersion = RunningSoftwareVersion();
            FirmwareVersion = new byte[4];
            // Zero-filled buffers of fixed size for the firmware version and serial number.
            SerialNumber = new byte[14];

            Source = 0;
            Preset = 0;
            Channel = 0;
            EncoderPosition = 0;
            MasterVolume = 1.0f;
            SubwooferVolume = 1.0f;
            WorkingMode = (byte)WorkingModes.MANUAL;
            LimiterBassboostStatus = 0;
            // One 0xFF entry for each of three sources; the deserializing constructor uses the
            // same default when a file lacks this entry.
            preferential_presets = new byte[] { 0xFF, 0xFF, 0xFF };
            rem_in_enable = 1;
            spk_in_enable = 1;
            sig_in_enable = 0;
            opt_in_enable = 0;
            opt_in_drive_aux = 0;
            mute_time = 5;
            rem_out_time = 2;
            wake_time = 1;
            sleep_time = 0;
            // The deserializing constructor falls back to this same value when a file lacks
            // master_priority.
            master_priority = 0x1B;
            ExternalAmplifiers = (byte)EXTERNAL_AMPLIFIERS.EXT_NONE;

            // The output layout starts as whatever IOSettings builds; SetDeviceOutput fills it for
            // a model.
            DeviceIO = new IOSettings();

            Sensitivity = new byte[N_INPUTS]; // default sensitivity value - same for APF3.4 & APF3.8
            for (int j = 0; j < N_INPUTS; j++)
                Sensitivity[j] = DEFAULT_SENSITIVITY;

            // The per-preset arrays are indexed [preset, channel], 2 by 9; Mute, Solo and EqBypass
            // are one-dimensional per channel.
            Level = new float[N_PRESETS, N_MAX_CHANNELS];
            Mute = new byte[N_MAX_CHANNELS];
            Solo = new byte[N_MAX_CHANNELS];
            EqBypass = new byte[N_MAX_CHANNELS];
            ChannelEq = new EQSettings[N_PRESETS, N_MAX_CHANNELS];
            ChannelXo = new XOSettings[N_PRESETS, N_MAX_CHANNELS];
            ChannelDl = new DLSettings[N_PRESETS, N_MAX_CHANNELS];
            // Every preset and channel slot gets its own settings objects, so later code can write
            // fields on them without null checks.
            for (int i = 0; i < N_MAX_CHANNELS; i++)
            {
                for (int j = 0; j < N_PRESETS; j++)
                {
                    ChannelEq[j, i] = new EQSettings();
                    ChannelXo[j, i] = new XOSettings();
                    ChannelDl[j, i] = new DLSettings();
                    Level[j, i] = 1.0f;
                }
                Mute[i] = 0;
                Solo[i] = 0;
                EqBypass[i] = 0;
            }
            ChannelBb = new BBSettings[N_PRESETS];

            // Exactly two entries, one per preset, matching N_PRESETS.
            ChannelBb[0] = new BBSettings();
            ChannelBb[1] = new BBSettings();

            // Both presets start with the delay reference at POSITION_FL.
            DelayReferencePosition = new byte[N_PRESETS];
            DelayReferencePosition[0] = (byte)DELAYREFERENCEPOSITION.POSITION_FL;
            DelayReferencePosition[1] = (byte)DELAYREFERENCEPOSITION.POSITION_FL;

            // DEEQ settings exist only for the 8 front channels, not for all 9 outputs.
            FrontDeeq = new DESettings[N_FRONTS];
            for (int j = 0; j < N_FRONTS; j++)
                FrontDeeq[j] = new DESettings();

            FlattenerStatus = 0xff;

            // Same placeholders as the deserializing constructor, so both paths start with no
            // known hardware preset.
            HardwarePresets = new HardwarePreset[HardwarePreset.N_HW_PRESETS];
            for (int i = 0; i < HardwarePreset.N_HW_PRESETS; i++)
            {
                HardwarePresets[i] = new HardwarePreset();
                HardwarePresets[i].PresetIndex = -1;
                HardwarePresets[i].PresetName = "UNAVAILABLE";
            }

            curr_control_enable = 0;
            curr_average_time = 2000;
            curr_current_threshold = 5;

            volt_control_enable = 0;
            volt_average_time = 200;
            volt_current_threshold = 7;
            volt_voltage_threshold = 9;
        }

        /// <summary>
        /// Method for Device I/O config setting
        /// </summary>
        /// <param name="device_model">Device Model</param>
        /// <param name="external_amplifier">Selection for additional external power amplifiers</param>
        public void SetDeviceOutput(byte device_model, byte external_amplifier)
        {
            // Forwards to IOSettings, which builds the output layout for the model and amplifier
            // option; later lookups here read that layout.
            DeviceIO.SetIOConfig(device_model, external_amplifier);
        }

        /// <summary>
        /// Method for obtaining channel index of the related couple
        /// for Left/Right output channels.
        /// </summary>
        /// <param name="index">Channel index of which to find the coupled channel</param>
        /// <returns>Returns the device_configuration's channel index of the couple or -1 if the channel is not Stereo</returns>
        public int Get_LR_ChannelIndex(int index)
        {
            // Bits 3 and 4 of ChannelType (MASK_LR, 0x18) mark mono (0), left (0x08) or right
            // (0x10); the partner has the same bits except that left and right are swapped. For a
            // channel type of 0x28 (CH_FL) the related type is (0x28 & ~0x18) | 0x10 = 0x30, which
            // is CH_FR. A mono channel or one with no partner returns -1.
            int channel_index = -1;
            // If the designed channel is Left/Right, search the related channel index
            if ((DeviceIO.OutChannels[index].ChannelType & (int)CHANNEL_MASK_LR.MASK_LR) != 0)
            {
                int related_type;
                if ((DeviceIO.OutChannels[index].ChannelType & (int)CHANNEL_MASK_LR.MASK_LR) == (int)CHANNEL_MASK_LR.VALUE_LEFT)
                    related_type = ((DeviceIO.OutChannels[index].ChannelType) & ~(int)CHANNEL_MASK_LR.MASK_LR) | (int)CHANNEL_MASK_LR.VALUE_RIGHT;
                else
                    related_type = ((DeviceIO.OutChannels[index].ChannelType) & ~(int)CHANNEL_MASK_LR.MASK_LR) | (int)CHANNEL_MASK_LR.VALUE_LEFT;

                // For a bridged channel the partner must also carry the same CanBridge value, so
                // the matching member of the other bridged pair is found; otherwise the first
                // channel with the related type wins.
                int bridged;
                if (DeviceIO.OutChannels[index].Bridged)
                    bridged = DeviceIO.OutChannels[index].CanBridge;
                else
                    bridged = 0;

                // The search starts at channel 0 and stops at the first match, so with duplicate
                // types the lowest index is returned.
                for (int ii = 0; ii < N_MAX_CHANNELS; ii++)
                {
                    if (DeviceIO.OutChannels[ii].ChannelType == related_type)
                    {
                        if (bridged == 0)
                        {
                            channel_index = ii;
                            break;
                        }
                        else
                        {
                            if (DeviceIO.OutChannels[ii].CanBridge == bridged)
                            {
                                channel_index = ii;
                                break;
                            }
                        }
                    }
                }
            }
            return channel_index;
        }

        /// <summary>
        /// Predicate for RemoveAll in Get_Front_ChannelsIndexes: -1 marks an unfilled slot.
        /// </summary>
        private static bool IsEmpty(int value)
        {
            return value == -1;
        }

        /// <summary>
        /// Method for obtaining the device channels indexes
        /// sharing the output position of the designed channel, sorted by bandwidth as FR, WF, MD, MH, TW - if exists.
        /// </summary>
        /// <param name="index">Output channel index of the APF device</param>
        /// <returns>Array of the indexes of the channels on the designed device</returns>
        public int[] Get_Front_ChannelsIndexes(int index)
        {
            // The result has one slot per bandwidth in the order FR, WF, MD, MH, TW; unfilled
            // slots are removed, so the array has 0 to 5 entries and positions don't map to fixed
            // bandwidths.
            List<int> indexes = new List<int>();
            // The bits above the low three (0xF8) give the output position, left/right bits
            // included; the low three give the bandwidth. For a type of 0x2B (CH_FL_TW), msk is
            // 0x28 and the bandwidth is 3, LB_TW.
            int msk = DeviceIO.OutChannels[index].ChannelType & 0xF8;
            // Five placeholders, one per bandwidth slot, so the switch below can assign by
            // position.
            indexes.Add(-1);
            indexes.Add(-1);
            indexes.Add(-1);
            indexes.Add(-1);
            indexes.Add(-1);
            for (int i = 0; i < N_MAX_CHANNELS; i++)
            {
                // Skip secondary bridged channels
                if ((DeviceIO.OutChannels[i].Bridged) && (DeviceIO.OutChannels[i].CanBridge != 1))
                    continue;

                // Example: channel 0 of type 0x2C (CH_FL_WF) and channel 1 of type 0x2B (CH_FL_TW)
                // fill slots 1 and 4, giving [-1, 0, -1, -1, 1], which becomes [0, 1] after the
                // removal.
                if ((DeviceIO.OutChannels[i].ChannelType & 0xF8) == msk)
                {
                    // ~0xF8 leaves the low three bits for values up to 0xFF; bandwidth values 5 to
                    // 7 match no case and are skipped.
                    switch (DeviceIO.OutChannels[i].ChannelType & ~0xF8)
                    {
                        case (int)LOUDSPEAKER_BANDWIDTH.LB_FR:
                            indexes[0] = i;
                            // continue goes on to the next channel; if two channels share a
                            // bandwidth at this position, the later one overwrites the slot.
                            continue;
                        case (int)LOUDSPEAKER_BANDWIDTH.LB_WF:
                            indexes[1] = i;
                            continue;
                        case (int)LOUDSPEAKER_BANDWIDTH.LB_MD:
                            indexes[2] = i;
                            continue;
                        case (int)LOUDSPEAKER_BANDWIDTH.LB_MH:
                            indexes[3] = i;
                            continue;
                        case (int)LOUDSPEAKER_BANDWIDTH.LB_TW:
                            indexes[4] = i;
                            continue;
                    }
                }
            }
            // RemoveAll keeps the order of the remaining slots.
            indexes.RemoveAll(IsEmpty);
            return indexes.ToArray();
        }

        #region ISerializable Members

        /// <summary>
        /// Fields written here are the only ones that survive CreateCopyFrom, Equals and setup
        /// files; MasterVolume, SubwooferVolume, Channel, EncoderPosition, Mute, Solo, EqBypass and
        /// HardwarePresets are not written. Entry names must match the strings read in the
        /// serialization constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("DeviceModel", DeviceModel, typeof(byte));
            info.AddValue("SoftwareVersion", SoftwareVersion, typeof(int[]));
            info.AddValue("FirmwareVersion", FirmwareVersion, typeof(byte[]));
            info.AddValue("SerialNumber", SerialNumber, typeof(byte[]));
            info.AddValue("Source", Source, typeof(byte));
            info.AddValue("Preset", Preset, typeof(byte));
            info.AddValue("WorkingMode", WorkingMode, typeof(byte));
            info.AddValue("ExternalAmplifiers", ExternalAmplifiers, typeof(byte));
            info.AddValue("rem_in_enable", rem_in_enable, typeof(byte));
            info.AddValue("spk_in_enable", spk_in_enable, typeof(byte));
            info.AddValue("sig_in_enable", sig_in_enable, typeof(byte));
            info.AddValue("opt_in_enable", opt_in_enable, typeof(byte));
            info.AddValue("opt_in_drive_aux", opt_in_drive_aux, typeof(byte));
            info.AddValue("rem_out_time", rem_out_time, typeof(byte));
            info.AddValue("mute_time", mute_time, typeof(byte));
            info.AddValue("wake_time", wake_time, typeof(byte));
            info.AddValue("sleep_time", sleep_time, typeof(byte));
            info.AddValue("master_priority", master_priority, typeof(byte));
            info.AddValue("preferential_presets", preferential_presets, typeof(byte[]));
            info.AddValue("LimiterBassboostStatus", LimiterBassboostStatus, typeof(byte));
            info.AddValue("FlattenerStatus", FlattenerStatus, typeof(byte));

            // Nested settings objects are stored as whole objects, so their types must be
            // serializable for saving and copying to work.
            info.AddValue("DeviceIO", DeviceIO, typeof(IOSettings));
            info.AddValue("Level", Level, typeof(float[,]));
            info.AddValue("DelayReferencePosition", DelayReferencePosition, typeof(byte[]));
            info.AddValue("ChannelEq", ChannelEq, typeof(EQSettings[,]));
            info.AddValue("ChannelXo", ChannelXo, typeof(XOSettings[,]));
            info.AddValue("ChannelDl", ChannelDl, typeof(DLSettings[,]));
            info.AddValue("ChannelBb", ChannelBb, typeof(BBSettings[]));
            info.AddValue("FrontDeeq", FrontDeeq, typeof(DESettings[]));
            info.AddValue("Sensitivity", Sensitivity, typeof(byte[]));


            info.AddValue("curr_control_enable", curr_control_enable, typeof(byte));
            info.AddValue("curr_average_time", curr_average_time, typeof(int));
            info.AddValue("curr_current_threshold", curr_current_threshold, typeof(int));

            info.AddValue("volt_control_enable", volt_control_enable, typeof(byte));
            info.AddValue("volt_average_time", volt_average_time, typeof(int));
            info.AddValue("volt_current_threshold", volt_current_threshold, typeof(int));
            info.AddValue("volt_voltage_threshold", volt_voltage_threshold, typeof(int));
        }

        /// <summary>
        /// Reads back the entries written by GetObjectData. Entries wrapped in try/catch are
        /// optional, so files that lack them still load with defaults; any other missing entry
        /// throws, which makes LoadFromFile return null.
        /// </summary>
        public DeviceConfiguration(SerializationInfo info, StreamingContext context)
        {
            DeviceModel = (byte)(info.GetValue("DeviceModel", typeof(byte)));
            SoftwareVersion = (int[])info.GetValue("SoftwareVersion", typeof(int[]));
            FirmwareVersion = (byte[])info.GetValue("FirmwareVersion", typeof(byte[]));
            SerialNumber = (byte[])info.GetValue("SerialNumber", typeof(byte[]));
            Source = (byte)info.GetValue("Source", typeof(byte));
            Preset = (byte)info.GetValue("Preset", typeof(byte));
            WorkingMode = (byte)info.GetValue("WorkingMode", typeof(byte));
            ExternalAmplifiers = (byte)info.GetValue("ExternalAmplifiers", typeof(byte));
            rem_in_enable = (byte)info.GetValue("rem_in_enable", typeof(byte));
            spk_in_enable = (byte)info.GetValue("spk_in_enable", typeof(byte));
            sig_in_enable = (byte)info.GetValue("sig_in_enable", typeof(byte));
            opt_in_enable = (byte)info.GetValue("opt_in_enable", typeof(byte));
            opt_in_drive_aux = (byte)info.GetValue("opt_in_drive_aux", typeof(byte));
            rem_out_time = (byte)info.GetValue("rem_out_time", typeof(byte));
            mute_time = (byte)info.GetValue("mute_time", typeof(byte));
            wake_time = (byte)info.GetValue("wake_time", typeof(byte));
            sleep_time = (byte)info.GetValue("sleep_time", typeof(byte));
            // A missing master_priority entry throws, and the catch applies the same default as
            // the normal constructor.
            try
            {
                master_priority = (byte)info.GetValue("master_priority", typeof(byte));
            }
            catch
            {
                master_priority = 0x1B;
            }
            try
            {
                preferential_presets = (byte[])info.GetValue("preferential_presets", typeof(byte[]));
            }
            catch
            {
                preferential_presets = new byte[] { 0xFF, 0xFF, 0xFF };
            }
            // If the entry is missing, the field keeps its default of 0.
            try
            {
                LimiterBassboostStatus = (byte)info.GetValue("LimiterBassboostStatus", typeof(byte));
            }
            catch
            {
            }
            FlattenerStatus = (byte)info.GetValue("FlattenerStatus", typeof(byte));

            DeviceIO = (IOSettings)info.GetValue("DeviceIO", typeof(IOSettings));
            Level = (float[,])info.GetValue("Level", typeof(float[,]));
            DelayReferencePosition = (byte[])info.GetValue("DelayReferencePosition", typeof(byte[]));
            ChannelEq = (EQSettings[,])info.GetValue("ChannelEq", typeof(EQSettings[,]));
            ChannelXo = (XOSettings[,])info.GetValue("ChannelXo", typeof(XOSettings[,]));
            ChannelDl = (DLSettings[,])info.GetValue("ChannelDl", typeof(DLSettings[,]));
            // Files without bassboost data get two default entries, one per preset.
            try
            {
                ChannelBb = (BBSettings[])info.GetValue("ChannelBb", typeof(BBSettings[]));
            }
            catch
            {
                ChannelBb = new BBSettings[] { new BBSettings(), new BBSettings() };
            }
            FrontDeeq = (DESettings[])info.GetValue("FrontDeeq", typeof(DESettings[]));
            Sensitivity = (byte[])info.GetValue("Sensitivity", typeof(byte[]));

            curr_control_enable = (byte)info.GetValue("curr_control_enable", typeof(byte));
            curr_average_time = (int)info.GetValue("curr_average_time", typeof(int));
            curr_current_threshold = (int)info.GetValue("curr_current_threshold", typeof(int));

            volt_control_enable = (byte)info.GetValue("volt_control_enable", typeof(byte));
            volt_average_time = (int)info.GetValue("volt_average_time", typeof(int));
            volt_current_threshold = (int)info.GetValue("volt_current_threshold", typeof(int));
            volt_voltage_threshold = (int)info.GetValue("volt_voltage_threshold", typeof(int));

            // Channel and EncoderPosition are not stored, so a loaded or copied configuration
            // starts at channel 0 and encoder position 0.
            Channel = 0;
            EncoderPosition = 0;

            // Hardware presets are not stored, so the same placeholders as in the normal
            // constructor are rebuilt here.
            HardwarePresets = new HardwarePreset[HardwarePreset.N_HW_PRESETS];
            for (int i = 0; i < HardwarePreset.N_HW_PRESETS; i++)
            {
                HardwarePresets[i] = new HardwarePreset();
                HardwarePresets[i].PresetIndex = -1;
                HardwarePresets[i].PresetName = "UNAVAILABLE";
            }

            // Mute, Solo and EqBypass are not stored; loading or copying clears them for all 9
            // channels.
            Mute = new byte[N_MAX_CHANNELS];
            Solo = new byte[N_MAX_CHANNELS];
            EqBypass = new byte[N_MAX_CHANNELS];
            for (int i = 0; i < N_MAX_CHANNELS; i++)
            {
                Mute[i] = 0;
                Solo[i] = 0;
                EqBypass[i] = 0;
            }
        }

        #endregion
    }
    /// <summary>
    /// Fixed-point helpers: a float is scaled by 2^fracBits and its two's-complement bits are
    /// carried in an unsigned word, and the reverse conversions reinterpret those bits as signed
    /// before dividing.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Method for float to int conversion
        /// </summary>
        /// <param name="fval">float value</param>
        /// <returns>Integer (fast) representation of the value</returns>
        static public UInt32 Float2UInt_32(int intBits, int fracBits, float fval)
        {
            UInt32 new_val;

            // With intBits 0 the value is only truncated toward zero, not scaled, so calls with
            // fracBits 32, as in ResetCurrentPreset, never compute the scale.
            if (intBits != 0)
            {
                float scale = (uint)Math.Pow(2, fracBits);
                // Going through BitConverter reinterprets the int's two's-complement bits as
                // unsigned: 0.5 with fracBits 31 gives 1073741824 (0x40000000), and -0.25 gives
                // -536870912, stored as 0xE0000000.
                new_val = BitConverter.ToUInt32(BitConverter.GetBytes((int)(fval * scale)), 0);
            }
            else
                new_val = BitConverter.ToUInt32(BitConverter.GetBytes((int)fval), 0);

            return (new_val);
        }
        /// <summary>
        /// Method for int to float conversion
        /// </summary>
        /// <param name="uival">int value</param>
        /// <returns>Real (slow) representation of the value</returns>
        static public float UInt2Float_32(int intBits, int fracBits, UInt32 uival)
        {
            double scale = Math.Pow(2, fracBits);

            // The cast to int restores the sign before scaling down: 0xE0000000 with fracBits 31
            // becomes -536870912 / 2^31 = -0.25.
            return (float)((int)uival / scale);
        }
        /// <summary>
        /// Method for float to int conversion
        /// </summary>
        /// <param name="fval">float value</param>
        /// <returns>Integer (fast) representation of the value</returns>
        static public UInt16 Float2UInt_16(int intBits, int fracBits, float fval)
        {
            UInt32 new_val;
            UInt16 new_val16;

            // Scaling goes through a uint, so fracBits must be small enough for 2^fracBits to fit
            // in 32 bits.
            float scale = (uint)Math.Pow(2, fracBits);

            new_val = BitConverter.ToUInt32(BitConverter.GetBytes((int)(fval * scale)), 0);

            // The 16-bit result is the upper half of the 32-bit fixed-point word and the lower 16
            // bits are dropped: 0.5 with fracBits 31 gives 0x40000000, then 0x4000.
            new_val16 = (UInt16)(new_val >> 16);

            return new_val16;
        }
        /// <summary>
        /// Method for int to float conversion
        /// </summary>
        /// <param name="uival">int value</param>
        /// <returns>Real (slow) representation of the value</returns>
        static public float UInt2Float_16(int intBits, int fracBits, UInt16 uival)
        {
            // Shifting the 16 bits back into the top of an int brings back the sign: 0x4000 gives
            // 0x40000000, and 0xC000 gives 0xC0000000, which as an int is -1073741824.
            int value32 = uival << 16;

            double scale = Math.Pow(2, fracBits);

            // With fracBits 31 the examples above become 0.5 and -0.5; the bits dropped by
            // Float2UInt_16 come back as zeros.
            return (float)(value32 / scale);
        }
    }
}
