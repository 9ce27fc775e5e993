/*
 * The wizard's rules that need no WPF: the eleven input layouts, channel captions, the input
 * sensitivity found from a measured level, the de-equalizer analysis and its peak-filter
 * synthesis, and the copy of the wizard's result into a live configuration.
 */
using System;
using Defines;
using DraggingEqualizerCtrl;
using Language;
using TelteZo;

namespace WizardCtrl
{
    public static class WizardSetup
    {
        /// <summary>
        /// Channel types of inputs 1..6 for layouts 1..11 (07/090101..090111), as
        /// WndInputConfiguration recognises them.
        /// </summary>
        public static readonly int[][] InputLayouts =
        {
            new[] { 40, 48, 72, 80, 0, 0 },     new[] { 40, 48, 72, 80, 128, 0 },
            new[] { 40, 48, 72, 80, 136, 144 }, new[] { 40, 48, 72, 80, 96, 128 },
            new[] { 40, 48, 0, 0, 0, 0 },       new[] { 43, 51, 44, 52, 72, 80 },
            new[] { 43, 51, 44, 52, 0, 0 },     new[] { 43, 51, 44, 52, 136, 144 },
            new[] { 43, 51, 44, 52, 128, 0 },   new[] { 43, 51, 44, 52, 96, 128 },
            new[] { 43, 51, 41, 49, 44, 52 }
        };

        /// <summary>Layout 1..11 the inputs match, or 0.</summary>
        public static int FindInputLayout(IOSettings io)
        {
            if (io.AuxInputEnable)
                return 0;
            for (int layout = 0; layout < InputLayouts.Length; layout++)
            {
                int i = 0;
                while (i < IOSettings.NIMAX && io.InChannels[i].ChannelType == InputLayouts[layout][i])
                    i++;
                if (i == IOSettings.NIMAX)
                    return layout + 1;
            }
            return 0;
        }

        /// <summary>
        /// Writes layout 1..11 into the inputs, the SUB source (0 fronts, 1 rears, 2 both) into
        /// bits 7..6 of ExternalAmplifiers and ART (turn on by speaker DC) into spk_in_enable.
        /// </summary>
        public static void ApplyInputLayout(DeviceConfiguration dc, int layout, int sub_from, bool art)
        {
            for (int i = 0; i < IOSettings.NIMAX; i++)
            {
                dc.DeviceIO.InChannels[i].ChannelType = InputLayouts[layout - 1][i];
                dc.DeviceIO.InChannels[i].ChannelIndex = i;
            }
            dc.DeviceIO.AuxInputEnable = false;
            dc.ExternalAmplifiers = (byte)((dc.ExternalAmplifiers & 0x3F) | ((sub_from & 3) << 6));
            dc.spk_in_enable = (byte)(art ? 1 : 0);
        }

        /// <summary>Base types of the eight fronts FL, FR, RL, RR, CN, SB, SL, SR (status 1..8).</summary>
        public static readonly int[] FrontTypes = { (int)CHANNEL_TYPE.CH_FL, (int)CHANNEL_TYPE.CH_FR, (int)CHANNEL_TYPE.CH_RL, (int)CHANNEL_TYPE.CH_RR,
            (int)CHANNEL_TYPE.CH_CN, (int)CHANNEL_TYPE.CH_SB, (int)CHANNEL_TYPE.CH_SL, (int)CHANNEL_TYPE.CH_SR };
        private static readonly string[] FrontKeys = { "1128", "1130", "1148", "1150", "1160", "1180", "1188", "1190" };
        private static readonly string[] BandKeys = { null, "1001", "1002", "1003", "1004" };

        /// <summary>
        /// Caption of a channel type from group 03: position, then band ("front left tweeter");
        /// type 0 is "not connected".
        /// </summary>
        public static string ChannelCaption(LanguagePack lp, int type)
        {
            int front = Array.IndexOf(FrontTypes, type & 0xF8);
            if (type == 0 || front < 0)
                return Label(lp, "03", "1005");
            int band = type & 7;
            string caption = Label(lp, "03", FrontKeys[front]);
            return band < BandKeys.Length && BandKeys[band] != null ? caption + " " + Label(lp, "03", BandKeys[band]) : caption;
        }

        private static string Label(LanguagePack lp, string group, string key)
        {
            LabelItem item = lp.GetItem(group, key);
            return item != null ? item.Label : key;
        }

        /// <summary>True when an input carries front 1..8.</summary>
        public static bool FrontPresent(IOSettings io, int front)
        {
            foreach (InChannelConfig ic in io.InChannels)
                if (ic.ChannelType != 0 && (ic.ChannelType & 0xF8) == FrontTypes[front - 1])
                    return true;
            return false;
        }

        #region input level
        public const double SENS_NO_SIGNAL_RMS = 0.001;  // -60 dBFS: nothing played on this input
        public const double SENS_CLIP_RMS = 1.0;         // full scale: the input clips
        public const double SENS_REFERENCE_DB = -3.0;    // RMS of a full-scale sine (the 0 dB track)
        public const double SENS_MUSICAL_BOOST_DB = 6.0; // extra gain of the musical setup
        public const int SENS_MIN = 0, SENS_MAX = 20;    // steps of about 1 dB, 20 = most sensitive

        /// <summary>
        /// New sensitivity step for an input measured at the average RMS rms (1.0 = full scale)
        /// with step current: the step that brings the 0 dB track to a full-scale sine, 6 dB more
        /// for the musical setup. The result says what the lamp shows: no signal or out of reach
        /// (OFF, step kept or at its top), clipping (RED) or OK (GREEN).
        /// </summary>
        public static byte SensitivityStep(byte current, double rms, bool musical, out InputLevelResult result)
        {
            if (rms < SENS_NO_SIGNAL_RMS)
            {
                result = InputLevelResult.LOW;
                return current;
            }
            double target = SENS_REFERENCE_DB + (musical ? SENS_MUSICAL_BOOST_DB : 0);
            int step = current + (int)Math.Floor(target - 20 * Math.Log10(rms));
            result = rms >= SENS_CLIP_RMS ? InputLevelResult.CLIP : step > SENS_MAX ? InputLevelResult.LOW : InputLevelResult.OK;
            return (byte)Math.Max(SENS_MIN, Math.Min(SENS_MAX, step));
        }
        #endregion

        #region de-equalization
        public const double DEEQ_NO_SIGNAL_DB = -60; // mean band level below which a front is silent
        public const double DEEQ_LOW_SIGNAL_DB = -40; // below this the analysis may be wrong
        public const double DEEQ_MIN_GAIN_DB = 1;     // a smaller deviation needs no filter
        public const double DEEQ_MAX_GAIN_DB = 12;
        public const double DEEQ_BW_OCT = 1;
        public const int DEEQ_FIRST_PEAK = 2;         // stages 0/1 are the shelving filters (types 1/2)

        /// <summary>
        /// Stores one front's averaged meter (61 band levels in dBFS at DESettings.Fc) into
        /// de.Analysis as the deviation from its mean level. Returns the mean level.
        /// </summary>
        public static double AnalyseFront(double[] meter, DESettings de)
        {
            double mean = 0;
            for (int i = 0; i < DESettings.DEEQ_METER_LEN; i++)
                mean += meter[i];
            mean /= DESettings.DEEQ_METER_LEN;
            for (int i = 0; i < DESettings.DEEQ_METER_LEN; i++)
                de.Analysis[i] = meter[i] - mean;
            return mean;
        }

        /// <summary>True when the analysis deviates more than ANALYSIS_THR dB: the head unit equalizes.</summary>
        public static bool IsEqualized(DESettings de)
        {
            foreach (double d in de.Analysis)
                if (Math.Abs(d) > Wizard.ANALYSIS_THR)
                    return true;
            return false;
        }

        /// <summary>
        /// Fits peak filters (stages 2..7) to the inverse of de.Analysis, one at a time at the
        /// band of largest remaining deviation, and stores their device parameters in de.Filters
        /// and their summed response in de.Synthesis.
        /// </summary>
        public static void Synthesize(DESettings de)
        {
            de.ResetFilters();
            double[] rest = new double[DESettings.DEEQ_METER_LEN];
            for (int i = 0; i < rest.Length; i++)
            {
                rest[i] = -de.Analysis[i];
                de.Synthesis[i] = 0;
            }
            for (int s = DEEQ_FIRST_PEAK; s < DESettings.DEEQ_PEAK_STAGES; s++)
            {
                int k = 0;
                for (int i = 1; i < rest.Length; i++)
                    if (Math.Abs(rest[i]) > Math.Abs(rest[k]))
                        k = i;
                if (Math.Abs(rest[k]) < DEEQ_MIN_GAIN_DB)
                    break;
                EqPeak peak = new EqPeak();
                peak.FilterSynthesis(EqDesign.FS, DESettings.Fc[k], DEEQ_BW_OCT, Math.Max(-DEEQ_MAX_GAIN_DB, Math.Min(DEEQ_MAX_GAIN_DB, rest[k])));
                double[] resp = peak.EvaluateTransferFunction(DESettings.Fc_log);
                for (int i = 0; i < rest.Length; i++)
                {
                    de.Synthesis[i] += resp[i];
                    rest[i] -= resp[i];
                }
                float[] p = peak.GetFilterParameters();
                de.Filters[s] = new BiquadParams(peak.GetFilterType(), Utils.Float2UInt_32(1, 31, p[0]), Utils.Float2UInt_32(1, 31, p[1]), Utils.Float2UInt_32(3, 29, p[2]));
            }
        }
        #endregion

        /// <summary>
        /// Copies the wizard's result into the live configuration: the output layout, external
        /// amplifiers and output channels always; with inputs (the full path) also the input
        /// layout, ART and sensitivities, and the de-equalizer when its analysis ran.
        /// </summary>
        public static void CopyResult(DeviceConfiguration wiz, DeviceConfiguration dc, bool inputs)
        {
            dc.DeviceIO.OutChannels = wiz.DeviceIO.OutChannels;
            dc.ExternalAmplifiers = inputs ? wiz.ExternalAmplifiers : (byte)((dc.ExternalAmplifiers & 0xC0) | (wiz.ExternalAmplifiers & 0x3F));
            if (!inputs)
                return;
            dc.DeviceIO.InChannels = wiz.DeviceIO.InChannels;
            dc.DeviceIO.AuxInputEnable = wiz.DeviceIO.AuxInputEnable;
            dc.spk_in_enable = wiz.spk_in_enable;
            Array.Copy(wiz.Sensitivity, dc.Sensitivity, dc.Sensitivity.Length);
            if (wiz.FlattenerStatus != 0xff)
            {
                dc.FlattenerStatus = wiz.FlattenerStatus;
                dc.FrontDeeq = wiz.FrontDeeq;
            }
        }
    }
}
