/*
 * Numeric checks of the filter libraries against closed-form values. The Butterworth and
 * Linkwitz-Riley response functions are read through DCplx magnitude and phase. GainAtFc rebuilds
 * the 1 kHz magnitude from the per-section coefficients FilterSynth.CalculateIntermediateVariables
 * returns. The EQ peak and shelf classes are read through EvaluateTransferFunction, and
 * SignalProcessing's searches and tridiagonal solver are run on small arrays with hand-worked
 * answers.
 */
using System;
using System.Linq;
using DraggingEqualizerCtrl;
using DSPLib;
using FilterPassTrasposedDirect2;
using FilterSynthesis;
using Xunit;
using FS = FilterSynthesis.FilterSynthesis;

namespace DspAmp.Tests
{
    // L8: filter responses and device parameters, checked against the textbook values.
    public class FilterMathTests
    {
        /// <summary>
        /// Magnitude of a complex response in dB.
        /// </summary>
        static double Db(DCplx c) => 20 * Math.Log10(DCplx.Abs(c));
        /// <summary>
        /// EqFilter takes log10 of the frequency and returns dB.
        /// </summary>
        static double Db(EqFilter f, double hz) => f.EvaluateTransferFunction(new[] { Math.Log10(hz) })[0];

        [Fact]
        public void CrossoverResponses()
        {
            double[] f = { 1000, 250, 4000 };
            // These responses are evaluated at 1000, 250 and 4000 Hz with the corner at 1 kHz.
            FS.BW_LP_frequency_response(2, 1000, false, f, out var bw);
            FS.BW_HP_frequency_response(3, 1000, false, f, out var bwh);
            Assert.Equal(-3.0103, Db(bw[0]), 3);                       // Butterworth: -3 dB at fc
            Assert.Equal(-3.0103, Db(bwh[0]), 3);
            Assert.Equal(-36.1, Db(bwh[1]), 1);                        // 18 dB/oct, two octaves down
            // Linkwitz-Riley: -6 dB at fc; LR4 low + high and LR2 low - high sum flat (all-pass).
            FS.LR_LP_frequency_response(4, 1000, false, f, out var lp4);
            FS.LR_HP_frequency_response(4, 1000, false, f, out var hp4);
            FS.LR_LP_frequency_response(2, 1000, false, f, out var lp2);
            // Only hp2 passes true, which gives the low-minus-high LR2 sum named above.
            FS.LR_HP_frequency_response(2, 1000, true, f, out var hp2);
            Assert.Equal(-6.0206, Db(lp4[0]), 3);
            for (int i = 0; i < f.Length; i++)
            {
                // The sums are 0 dB to 6 decimals at every test frequency.
                Assert.Equal(0, Db(lp4[i] + hp4[i]), 6);
                Assert.Equal(0, Db(lp2[i] + hp2[i]), 6);
            }
            Assert.Equal(Math.PI, Math.Abs(DCplx.Atan2(lp4[0])), 6);          // LR4: 180 deg at fc
            var q = new DCplx(1, 2) / new DCplx(1, 1);
            // (1+2i)/(1+i) = (1+2i)(1-i)/2 = (3+i)/2, which checks DCplx division.
            Assert.Equal((1.5, 0.5), (q.re, q.im));
        }

        // FilterSynth's sections (fa1, cos w, a1) read as bilinear biquads: a1 1 = 2nd order with
        // fa1 = (1-alpha)/(1+alpha), a1 0 = 1st order with pole -fa1, fa1 0 = bypass.
        static double GainAtFc(int type, int order, bool bypass = false, bool invert = false)
        {
            // The coefficients come in triples (fa1, cos w, a1), one triple per section, for a 1
            // kHz corner at 48 kHz.
            float[] c = FilterSynth.CalculateIntermediateVariables(type, true, order, 1000, 48000, bypass, invert, false, 0, 0);
            // w is the corner in radians per sample, and g multiplies the section magnitudes.
            double w = 2 * Math.PI * 1000 / 48000, g = 1;
            for (int s = 0; s < c.Length; s += 3)
            {
                Assert.Equal(Math.Cos(w), c[s + 1], 6);
                double f = c[s], p = -f;
                // Second order: alpha = (1-f)/(1+f) from fa1, and substituting gives the magnitude
                // sin w (1+f) / (2(1-f)).
                if (c[s + 2] == 1)
                    g *= Math.Sin(w) * (1 + f) / (2 * (1 - f));      // |H(fc)| = Q = sin w / (2 alpha)
                else if (p != 0)                                     // (1-p)/2 (1+1/z)/(1-p/z)
                    g *= (1 - p) / 2 * Math.Sqrt((2 + 2 * Math.Cos(w)) / (1 - 2 * p * Math.Cos(w) + p * p));
                else
                    Assert.Equal(invert ? 0 : -1, c[s + 2]);
            }
            return 20 * Math.Log10(g);
        }

        [Fact]
        public void CrossoverBiquadsGiveCornerGain()
        {
            // Butterworth orders 1 to 4 are all -3.01 dB at fc.
            foreach (int n in new[] { 1, 2, 3, 4 })
                Assert.Equal(-3.0103, GainAtFc((int)filter_type_e.butterworth, n), 3);
            foreach (int n in new[] { 1, 4 })                     // odd LR orders round up
                Assert.Equal(-6.0206, GainAtFc((int)filter_type_e.linkwitz_riley, n), 3);
            // With every section bypassed, the product stays 1, so the result is 0 dB with or
            // without inversion.
            Assert.Equal(0, GainAtFc(1, 4, bypass: true));
            Assert.Equal(0, GainAtFc(1, 4, bypass: true, invert: true));
        }

        [Fact]
        public void EqBandResponses()
        {
            var peak = new EqPeak();
            peak.FilterSynthesis(48000, 1000, 1, 6);
            Assert.Equal(6, Db(peak, 1000), 6);
            Assert.Equal(3, Db(peak, 1000 * Math.Sqrt(2)), 2);       // bandwidth edges: half the gain
            Assert.Equal(3, Db(peak, 1000 / Math.Sqrt(2)), 2);
            float[] p = peak.GetFilterParameters();
            // p[1] is cos w0, and p[2] is the linear gain 10^(6/20), about 1.995.
            Assert.Equal(Math.Cos(2 * Math.PI * 1000 / 48000), p[1], 6);
            Assert.Equal(Math.Pow(10, 6 / 20.0), p[2], 6);

            // With G = 10^(6/20), G^2 = 10^(12/20), so mid = 10 log10((1+G^2)/2), about 3.96 dB.
            double mid = 10 * Math.Log10((1 + Math.Pow(10, 12 / 20.0)) / 2);    // 2nd-order shelf at fc
            var lo = new EqLoShelving();
            lo.FilterSynthesis(48000, 200, 1, 6);
            // Low shelf: full 6 dB at 1 Hz, mid at the 200 Hz corner, and 0 dB just below Nyquist
            // (24 kHz).
            Assert.Equal(6, Db(lo, 1), 3);
            Assert.Equal(mid, Db(lo, 200), 3);
            Assert.Equal(0, Db(lo, 23999), 3);
            var hi = new EqHiShelving();
            hi.FilterSynthesis(48000, 2000, 1, -6);
            Assert.Equal(0, Db(hi, 1), 3);
            // A high shelf cutting 6 dB is the mirror case: -mid at its corner and -6 dB near
            // Nyquist.
            Assert.Equal(-mid, Db(hi, 2000), 3);
            Assert.Equal(-6, Db(hi, 23999), 2);
            hi.FilterSynthesis(48000, 2000, 1, 0);                       // back to 0 dB: flat
            Assert.Equal(0, Db(hi, 23999), 6);
        }

        [Fact]
        public void SketchAnalysis()
        {
            // Runs of y-c with one sign: the largest |sum| is {-3,-4} at 2..3, also from an offset start.
            double[] y = { 9, 9, -3, -4, 1, 2, 1 };
            int i1 = 2, i2 = 6;
            // Inside 2..6 the one-sign runs are {-3,-4} with sum -7 and {1,2,1} with sum 4. The
            // run {9,9} lies before the start, so -7 wins and i1, i2 become 2, 3.
            Assert.Equal(-7, SignalProcessing.FindMaxSurface(y, 0, ref i1, ref i2));
            Assert.Equal((2, 3), (i1, i2));
            i1 = 4; i2 = 6;
            // Starting at 4, only {1,2,1} is left, so the result is 4 over 4..6.
            Assert.Equal(4, SignalProcessing.FindMaxSurface(y, 0, ref i1, ref i2));
            Assert.Equal((4, 6), (i1, i2));
            double m = 0; int im = 0;
            // Over indices 1..3, the smallest |v| is 0.1 at index 3, which shows the end index is
            // searched.
            SignalProcessing.AbsMin(new[] { 5, 4, 3, 0.1 }, 1, 3, ref m, ref im);   // inclusive range
            Assert.Equal(3, im);
            int a = 0, b = 0;                                                      // half-peak walk
            // Around the 8 at index 2, both returned indices are the first values below half of 8:
            // 3 at index 1 and 2 at index 4.
            SignalProcessing.Find_3dB(new double[] { 1, 3, 8, 5, 2 }, 2, 0, 4, ref a, ref b);
            Assert.Equal((1, 4), (a, b));
            // Tridiagonal solve of [2 1 0; 1 2 1; 0 1 2] k = [4 8 8] gives k = [1 2 3].
            var k = new double[3];
            // Sub-diagonal {0,1,1}, diagonal {2,2,2}, super-diagonal {1,1,0}. Check: 2+2 = 4,
            // 1+4+3 = 8, 2+6 = 8. A return of 0 means solved.
            Assert.Equal(0, SignalProcessing.Tridiag(new double[] { 0, 1, 1 }, new double[] { 2, 2, 2 },
                new double[] { 1, 1, 0 }, new double[] { 4, 8, 8 }, ref k));
            Assert.Equal(new[] { 1.0, 2, 3 }, k.Select(v => Math.Round(v, 9)));
            // An all-zero diagonal gives return code 1.
            Assert.Equal(1, SignalProcessing.Tridiag(new double[2], new double[3], new double[3], new double[3], ref k));
        }
    }
}
