/*
 * Computes the complex frequency responses of analog Butterworth and Linkwitz-Riley low-pass and
 * high-pass filters, giving one value for each entry of the caller's frequency array. Each method
 * maps a frequency to a normalized complex variable s. It then builds the denominator as a product
 * of a first-order factor (odd order only) and one quadratic factor per conjugate pole pair, and
 * stores the reciprocal. The Linkwitz-Riley methods reuse that product at half the order and
 * square it. A null frequency array yields a null result, and an empty one yields an empty array.
 */
using System;

namespace FilterSynthesis
{
    public static class FilterSynthesis
    {
        /// <summary>
        /// N is the filter order, fc is the cutoff in the same unit as the entries of f, and fr[i]
        /// is the response at f[i].
        /// </summary>
        public static void BW_LP_frequency_response(int N, double fc, bool inv, double[] f, out DCplx[] fr)
        {
            int k;
            int ff;
            double w0;
            double w;
            double theta;
            DCplx s = new DCplx(0, 0);
            DCplx H0 = new DCplx(0, 0);
            DCplx H = new DCplx(0, 0);
            if (f != null)
            {
                fr = new DCplx[f.Length];
                ff = 0;
                foreach (double freq in f)
                {
                    w = 2 * Math.PI * freq;
                    w0 = 2 * Math.PI * fc;
                    // s is j·freq/fc, so at freq = fc the value is exactly j.
                    s = DCplx.I * w / w0;
                    // An odd order has one real pole at s = -1, which contributes the factor 1 +
                    // s.
                    if (N % 2 == 0)  // if N is even
                    {
                        H = new DCplx(1, 0);
                    }
                    else
                    {
                        H = 1 + s;
                    }
                    for (k = 1; k <= N / 2; k++)
                    {
                        // For N = 2 and k = 1, theta is 3π/4, so the factor becomes s² + 1.414s +
                        // 1. Every theta here lies between π/2 and π, so the middle coefficient is
                        // always positive.
                        theta = Math.PI / (2 * N) * (N - 1 + 2 * k);
                        H0 = s * s - 2 * s * Math.Cos(theta) + 1;
                        H *= H0;
                    }
                    // For N = 2 at freq = fc, H = -1 + 1.414j + 1 = 1.414j, so 1/H = -0.707j, a
                    // magnitude of 0.707 (-3 dB).
                    fr[ff] = new DCplx(1 / H);
                    // Negating both parts is a 180° phase inversion with the magnitude unchanged.
                    if (inv)
                    {
                        fr[ff].re = -fr[ff].re;
                        fr[ff].im = -fr[ff].im;
                    }
                    ff++;
                }
                return;
            }
            // The out parameter must be assigned on every path, so a null input gives a null
            // result.
            fr = null;
        }

        public static void BW_HP_frequency_response(int N, double fc, bool inv, double[] f, out DCplx[] fr)
        {
            int k;
            int ff;
            double w;
            double theta;
            DCplx s = new DCplx(0, 0);
            DCplx H0 = new DCplx(0, 0);
            DCplx H = new DCplx(0, 0);
            if (f != null)
            {
                fr = new DCplx[f.Length];
                ff = 0;
                foreach (double freq in f)
                {
                    w = 2 * Math.PI * freq;
                    // Replacing s with fc/(j·freq) turns the low-pass prototype into a high-pass
                    // one. At freq = fc, s = -j, and the magnitude there is still 0.707 for N = 2.
                    s = 2 * Math.PI * fc / (DCplx.I * w);
                    if (N % 2 == 0)  // if N is even
                    {
                        H = new DCplx(1, 0);
                    }
                    else
                    {
                        H = 1 + s;
                    }
                    for (k = 1; k <= N / 2; k++)
                    {
                        theta = Math.PI / (2 * N) * (N - 1 + 2 * k);
                        H0 = s * s - 2 * s * Math.Cos(theta) + 1;
                        H *= H0;
                    }
                    fr[ff] = new DCplx(1 / H);
                    if (inv)
                    {
                        fr[ff].re = -fr[ff].re;
                        fr[ff].im = -fr[ff].im;
                    }
                    ff++;
                }
                return;
            }
            fr = null;
        }

        public static void LR_LP_frequency_response(int N, double fc, bool inv, double[] f, out DCplx[] fr)
        {
            int k;
            int ff;
            int Norder;
            double w0;
            double w;
            double theta;
            DCplx s = new DCplx(0, 0);
            DCplx H0 = new DCplx(0, 0);
            DCplx H = new DCplx(0, 0);
            // Integer division halves the order, so N = 4 gives a second-order Butterworth stage,
            // and an odd N such as 3 gives 1.
            Norder = N / 2;
            if (f != null)
            {
                fr = new DCplx[f.Length];
                ff = 0;
                foreach (double freq in f)
                {
                    w = 2 * Math.PI * freq;
                    w0 = 2 * Math.PI * fc;
                    s = DCplx.I * w / w0;
                    if (Norder % 2 == 0)  // if n is even
                    {
                        H = new DCplx(1, 0);
                    }
                    else
                    {
                        H = 1 + s;
                    }
                    for (k = 1; k <= Norder / 2; k++)
                    {
                        theta = Math.PI / (2 * Norder) * (Norder - 1 + 2 * k);
                        H0 = s * s - 2 * s * Math.Cos(theta) + 1;
                        H *= H0;
                    }
                    // Squaring the Butterworth denominator gives the Linkwitz-Riley response. For
                    // N = 4 at freq = fc, H = 1.414j, so H² = -2 and the value is -0.5 (-6 dB).
                    fr[ff] = new DCplx(1 / (H * H));
                    if (inv)
                    {
                        fr[ff].re = -fr[ff].re;
                        fr[ff].im = -fr[ff].im;
                    }
                    ff++;
                }
                return;
            }
            fr = null;
        }

        public static void LR_HP_frequency_response(int N, double fc, bool inv, double[] f, out DCplx[] fr)
        {
            int k;
            int ff;
            int Norder;
            double w;
            double theta;
            DCplx s = new DCplx(0, 0);
            DCplx H0 = new DCplx(0, 0);
            DCplx H = new DCplx(0, 0);
            // Same halving as the low-pass version: the Butterworth stage built below has order
            // N/2.
            Norder = N / 2;
            if (f != null)
            {
                fr = new DCplx[f.Length];
                ff = 0;
                foreach (double freq in f)
                {
                    w = 2 * Math.PI * freq;
                    s = 2 * Math.PI * fc / (DCplx.I * w);
                    if (Norder % 2 == 0)  // if n is even
                    {
                        H = new DCplx(1, 0);
                    }
                    else
                    {
                        H = 1 + s;
                    }
                    for (k = 1; k <= Norder / 2; k++)
                    {
                        theta = Math.PI / (2 * Norder) * (Norder - 1 + 2 * k);
                        H0 = s * s - 2 * s * Math.Cos(theta) + 1;
                        H *= H0;
                    }
                    // The squared high-pass stage also reaches -0.5 at freq = fc, so matching
                    // low-pass and high-pass outputs are equal there.
                    fr[ff] = new DCplx(1 / (H * H));
                    if (inv)
                    {
                        fr[ff].re = -fr[ff].re;
                        fr[ff].im = -fr[ff].im;
                    }
                    ff++;
                }
                return;
            }
            fr = null;
        }
    }
}
