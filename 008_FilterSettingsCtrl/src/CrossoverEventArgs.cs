/*
 * Carries a crossover change and, in its constructor, builds low-pass and high-pass coefficient
 * arrays from the filter type, model, cutoff indexes and slopes. The settings are stored as SByte.
 * The model selects Butterworth or Linkwitz-Riley synthesis. Each branch is bypassed when the
 * filter type excludes it. Cutoff indexes pick frequencies from FilterSettings.filter_frequencies,
 * and both arrays are synthesized for 48000 Hz.
 */
namespace FilterSettingsCtrl
{
    using System;
    using FilterPassTrasposedDirect2;
    public class CrossoverEventArgs : System.EventArgs
    {
        public int MessageType;
        public int Preset;
        public int Channel;
        public SByte FilterType;
        public SByte FilterModel;
        public SByte LPFc;
        public SByte HPFc;
        public SByte LPSl;
        public SByte HPSl;
        public bool InvertPhase;
        public SByte XOLinkLR;
        public float[] LpAbc;
        public float[] HpAbc;
        public CrossoverEventArgs(
            int message_type,
            int type,
            int model,
            int lpfc,
            int hpfc,
            int lpsl,
            int hpsl,
            bool invert_phase,
            int xo_link_lr)
        {
            MessageType = message_type;
            FilterType = (SByte)type;
            FilterModel = (SByte)model;
            LPFc = (SByte)lpfc;
            HPFc = (SByte)hpfc;
            LPSl = (SByte)lpsl;
            HPSl = (SByte)hpsl;
            InvertPhase = invert_phase;
            XOLinkLR = (SByte)xo_link_lr;

            int synth_type, order;
            bool bypass;
            double frequency;

            // Calculate coefficients
            synth_type = (model == (int)FilterSettings.Model.MODEL_BUTTERWORTH) ? (int)filter_type_e.butterworth : (int)filter_type_e.linkwitz_riley;

            // The order is the slope index plus one, so LPSl 0 gives a first-order filter and LPSl
            // 1 gives a second-order one.
            order = LPSl + 1;
            // The low pass is bypassed for the NONE and HPF types, with frequency 0 passed as a
            // placeholder.
            if ((type == (int)FilterSettings.FilterType.NONE) || (type == (int)FilterSettings.FilterType.HPF))
            {
                // Bypass low pass
                bypass = true;
                frequency = 0;
            }
            else
            {
                bypass = false;
                // LPFc must be a valid index into filter_frequencies, or the lookup throws.
                frequency = FilterSettings.filter_frequencies[LPFc];
            }
            // Phase inversion goes only into the low-pass synthesis; the high-pass call below
            // always passes false.
            LpAbc = FilterSynth.CalculateIntermediateVariables(synth_type, true, order, frequency, 48000, bypass, invert_phase, false, 0, 0.707);

            // The high-pass branch mirrors the low-pass one, using HPSl and HPFc and bypassing for
            // the NONE and LPF types.
            order = HPSl + 1;
            if ((type == (int)FilterSettings.FilterType.NONE) || (type == (int)FilterSettings.FilterType.LPF))
            {
                // Bypass high pass
                bypass = true;
                frequency = 0;
            }
            else
            {
                bypass = false;
                frequency = FilterSettings.filter_frequencies[HPFc];
            }
            HpAbc = FilterSynth.CalculateIntermediateVariables(synth_type, false, order, frequency, 48000, bypass, false, false, 0, 0.707);
        }
    }
}
