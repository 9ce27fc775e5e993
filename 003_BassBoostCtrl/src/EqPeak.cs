/*
 * Peaking equalizer section. FilterSynthesis stores the centre frequency, bandwidth, gain and
 * sampling rate, then writes normalized coefficients into the base fields. GetFilterParameters
 * later derives a three-value set from those same stored values. SetAsFlat resets both the
 * coefficients and the stored values, so the parameters stay consistent with a 0 dB response.
 */
using System;

namespace BassBoostCtrl
{
    /// <summary> Equalization peak filter.</summary>
    public class EqPeak : EqFilter
    {
        protected double f0;
        protected double bw;
        protected double g;
        //////////////////////////////////////////////////////
        public EqPeak() : base(48000.0)
        {
            fs = 48000.0;
            SetAsFlat();
        }
        //////////////////////////////////////////////////////
        public override float[] GetFilterParameters()
        {
            double w = 2.0 * Math.PI * f0 / fs;
            double s = Math.Sin(w);
            double c = Math.Cos(w);
            // Linear gain: g = 6 dB gives about 2.0.
            double A = Math.Pow(10.0, g / 20.0);
            double R = Math.Pow(2.0, bw / 2.0);
            // With bw = 1, R becomes √2/(2 − 1) ≈ 1.414.
            R /= R * R - 1.0;
            double alf = w * (Math.Sqrt(4.0*R*R + 1.0) - 1.0) / (R + R);
            R = Math.Sin(alf) * s / (2 * (Math.Cos(alf) - c));
            // Cuts (negative gain) scale R by the linear gain A, which is below 1.
            if (g < 0.0)
                R *= A;
            double P0 = (2 * R - s) / (2 * R + s);
            double P1 = c;
            return new float[] { (float)P0, (float)P1, (float)A };
        }
        //////////////////////////////////////////////////////
        public override void SetAsFlat()
        {
            base.SetAsFlat();
            f0 = 1000.0;
            bw = 1.0;
            g = 0.0;
        }
        //////////////////////////////////////////////////////
        public override int GetFilterType()
        {
            return 0;
        }
        //////////////////////////////////////////////////////
        public override int FilterSynthesis(double Fs, double F0, double BW, double G)
        {
            f0 = F0;
            fs = Fs;
            bw = BW;
            g = G;

            double w0 = 2.0 * Math.PI * F0 / Fs;
            double c = Math.Cos(w0);
            double s = Math.Sin(w0);
            double a = s * Math.Sinh(0.34657359027997264 * BW * w0 / s);
            // u is the square root of the linear gain; at G = 0, u = 1 and the numerator matches
            // the denominator, giving 0 dB.
            double u = Math.Pow(10, G / 40);

            // a0 is needed unnormalized while the other five coefficients are divided by it, and
            // is then set to 1 because EvaluateTransferFunction treats it as 1.
            a0 = 1 + a / u;
            a1 = -2 * c / a0;
            a2 = (1 - (a / u)) / a0;

            b0 = (1 + (a * u)) / a0;
            b1 = -2 * c / a0;
            b2 = (1 - (a * u)) / a0;

            a0 = 1.0;

            return 0;
        }
    }
}
