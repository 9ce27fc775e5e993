/*
 * Builds a peaking equalizer at a fixed 48 kHz from centre frequency, bandwidth in octaves and
 * gain in dB. FilterSynthesis stores those settings and fills the inherited biquad coefficients
 * for plotting. GetFilterParameters turns the same stored settings into three device values.
 */
using System;

namespace DspAmp
{
    public class DeeqPeak : DeeqFilter
    {
        protected int type;
        protected double f0;
        protected double bw;
        protected double g;

        public DeeqPeak(int filter_type)
            : base(48000.0)
        {
            type = filter_type;
            fs = 48000.0;
            SetAsFlat();
        }

        public override  float[] GetFilterParameters()
        {
            // Reads the fields from the last FilterSynthesis or SetAsFlat call; bw must be
            // positive, or the next lines divide by zero.
            double tmpArg = 2 * Math.PI * f0/fs;
            double sn = Math.Sin(tmpArg);
            double cn = Math.Cos(tmpArg);
            double t_A = Math.Pow(10, g / 20);
            double t_shape = Math.Pow(2, bw/2);
            // For bw = 1 this gives 1.414/(2 − 1) ≈ 1.414.
            t_shape = t_shape/(t_shape*t_shape - 1);
            double t_alpha = tmpArg*(Math.Sqrt(4*t_shape*t_shape + 1) - 1)/(2*t_shape);
            t_shape = Math.Sin(t_alpha)*sn/(2 * (Math.Cos(t_alpha) - cn));
            // Cuts scale the shape term by the linear gain, which is below 1 when g is negative.
            if (g < 0)
                t_shape *= t_A;
            double t_c = (2 * t_shape - sn) / (2 * t_shape + sn);
            double t_a = cn;
            // Returned order is t_c, cos w0, then the linear gain 10^(g/20).
            return new float[] { (float)t_c, (float)t_a, (float)t_A };
        }

        public override void SetAsFlat()
        {
            base.SetAsFlat();
            f0 = 1000.0;
            bw = 1.0;
            g = 0.0;
        }

        public override int GetFilterType()
        {
            return type;
        }

        public override int FilterSynthesis(double Fs, double F0, double BW, double G)
        {
            f0 = F0;
            fs = Fs;
            bw = BW;
            g = G;
            double w0 = 2 * Math.PI * F0 / Fs;
            double cos_w0 = Math.Cos(w0);
            double sin_w0 = Math.Sin(w0);
            // Bandwidth term for BW octaves; amplitude uses G/40, the square root of the linear
            // gain.
            double alpha_bw = sin_w0*Math.Sinh(Math.Log(2) * BW * w0/sin_w0/2);
        	double ampl = Math.Pow(10, G/40);

            // Peaking filter
            a0 = 1 + alpha_bw / ampl;
            // These divide by the unnormalized a0 set just above, so a0 may only be reset to 1
            // afterwards.
            a1 = -2 * cos_w0 / a0;
            a2 = (1 - alpha_bw / ampl) / a0;
            b0 = (1 + alpha_bw * ampl) / a0;
            b1 = -2 * cos_w0 / a0;
            b2 = (1 - alpha_bw * ampl) / a0;
            a0 = 1.0;

            return 0;
        }
    }
}
