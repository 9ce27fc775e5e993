/*
 * Turns pinpoints (x = log10 Hz, y = dB, bandwidth index, type) into the equalizer filters the
 * device gets, and computes the curves the drawing board shows: the summed equalizer response
 * and the crossover response of a FilterParams. No WPF type is used here.
 * Pinpoint types: -1 unused, 0 peaking, 1 low shelving, 2 high shelving (= BiquadParams.Type).
 */
using System;
using TelteZo;
using FilterSynthesis;

namespace DraggingEqualizerCtrl
{
    public static class EqDesign
    {
        public const double FS = 48000.0;
        // Octaves per unit of DefaultValues.EQ_BANDWIDTH_VALUES: fitted to the device words of
        // the TelteZo BBSettings defaults (index 7 = 0.16 -> 0.70 oct, index 15 = 0.32 -> 1.42 oct).
        public const double BANDWIDTH_OCTAVES_PER_UNIT = 4.4;

        public static double BandwidthOctaves(byte bw)
        {
            if (bw < DefaultValues.DEFAULT_MIN_EQ_BANDWIDTH || bw > DefaultValues.DEFAULT_MAX_EQ_BANDWIDTH)
                bw = DefaultValues.DEFAULT_EQ_BANDWIDTH;
            return DefaultValues.EQ_BANDWIDTH_VALUES[bw] * BANDWIDTH_OCTAVES_PER_UNIT;
        }

        /// <summary>The filter of one pinpoint; an unused type gives a flat peaking filter.</summary>
        public static EqFilter CreateFilter(int type, double x, double y, byte bw)
        {
            EqFilter f;
            if (type == 1) f = new EqLoShelving();
            else if (type == 2) f = new EqHiShelving();
            else f = new EqPeak();
            // A shelf at 0 dB stays flat (SetAsFlat: the flat words of EQSettings.EQSetFlat).
            if (type == 0)
                f.FilterSynthesis(FS, Math.Pow(10, x), BandwidthOctaves(bw), y);
            else if ((type == 1 || type == 2) && y != 0)
                f.FilterSynthesis(FS, Math.Pow(10, x), DefaultValues.SHELVING_S_PARAM, y);
            return f;
        }

        /// <summary>Filters for slots 0..nfilters-1 from the used pinpoints, in order.</summary>
        public static EqFilter[] CreateFilters(Pinpoint[] pps, int nfilters)
        {
            EqFilter[] filters = new EqFilter[nfilters];
            int k = 0;
            if (pps != null)
                foreach (Pinpoint p in pps)
                    if (p != null && p.PinpointType != -1 && k < nfilters)
                        filters[k++] = CreateFilter(p.PinpointType, p.Position.X, p.Position.Y, p.Bandwidth);
            for (; k < nfilters; k++)
                filters[k] = new EqPeak();
            return filters;
        }

        /// <summary>Summed response in dB of the filters at x (log10 Hz).</summary>
        public static double[] EqResponse(EqFilter[] filters, double[] x)
        {
            double[] y = new double[x.Length];
            foreach (EqFilter f in filters)
            {
                double[] r = f.EvaluateTransferFunction(x);
                for (int i = 0; i < y.Length; i++) y[i] += r[i];
            }
            return y;
        }

        /// <summary>Crossover response in dB at x (log10 Hz). FilterType 0 full range, 1 LP,
        /// 2 HP, 3 BP; FilterModel 0 Linkwitz-Riley, 1 Butterworth; an order below 1 is flat.</summary>
        public static double[] XoResponse(FilterParams fp, double[] x)
        {
            double[] f = new double[x.Length];
            double[] y = new double[x.Length];
            for (int i = 0; i < x.Length; i++) f[i] = Math.Pow(10, x[i]);
            DCplx[] lp = null, hp = null;
            bool lr = fp.FilterModel == 0;
            if ((fp.FilterType == 1 || fp.FilterType == 3) && fp.LPOrd > 0 && fp.LPFc > 0)
            {
                if (lr) global::FilterSynthesis.FilterSynthesis.LR_LP_frequency_response(fp.LPOrd, fp.LPFc, false, f, out lp);
                else global::FilterSynthesis.FilterSynthesis.BW_LP_frequency_response(fp.LPOrd, fp.LPFc, false, f, out lp);
            }
            if ((fp.FilterType == 2 || fp.FilterType == 3) && fp.HPOrd > 0 && fp.HPFc > 0)
            {
                if (lr) global::FilterSynthesis.FilterSynthesis.LR_HP_frequency_response(fp.HPOrd, fp.HPFc, false, f, out hp);
                else global::FilterSynthesis.FilterSynthesis.BW_HP_frequency_response(fp.HPOrd, fp.HPFc, false, f, out hp);
            }
            for (int i = 0; i < x.Length; i++)
            {
                double m = 1.0;
                if (lp != null) m *= DCplx.Abs(lp[i]);
                if (hp != null) m *= DCplx.Abs(hp[i]);
                y[i] = 20 * Math.Log10(Math.Max(m, 1e-6));
            }
            return y;
        }
    }
}
