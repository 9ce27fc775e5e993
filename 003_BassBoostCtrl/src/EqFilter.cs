/*
 * Holds the six coefficients of a second-order section and a sampling rate, and turns them into a
 * magnitude response in dB at log10-frequency points. The base coefficients are a pass-through (b0
 * = a0 = 1, the rest 0), which evaluates to 0 dB at every frequency. Derived classes override
 * FilterSynthesis to fill the coefficients, and SetAsFlat, GetFilterType and GetFilterParameters
 * to describe themselves. EvaluateTransferFunction reads the coefficients as they stand, so it
 * reflects the latest synthesis or flat reset.
 */
using System;

namespace BassBoostCtrl
{
    /// <summary> Equalization filter class. 
    /// Simulates behavior of some basic filter types.</summary>
    public class EqFilter
    {
        /// <summary>
        /// Denominator coefficients; the response code uses 1 in place of a0 squared, so a0 is
        /// expected to stay 1.
        /// </summary>
        protected double a0;
        protected double a1;
        protected double a2;
        protected double b0;
        protected double b1;
        protected double b2;
        /// <summary>
        /// Sampling rate in Hz; evaluation divides by it, so it must be non-zero.
        /// </summary>
        protected double fs;
        //////////////////////////////////////////////////////
        public EqFilter(double Fs)
        {
            fs = Fs;
            a0 = b0 = 1.0;
            a1 = a2 = b1 = b2 = 0.0;
        }
        //////////////////////////////////////////////////////
        public float[] GetFilterCoeffs()
        {
            // The order is a0, a1, a2, b0, b1, b2, each narrowed to float.
            return new float[] { (float)a0, (float)a1, (float)a2, (float)b0, (float)b1, (float)b2 };
        }
        //////////////////////////////////////////////////////
        public virtual float[] GetFilterParameters() { return null; }
        //////////////////////////////////////////////////////
        public virtual int GetFilterType() { return -1; }
        //////////////////////////////////////////////////////
        public virtual void SetAsFlat()
        {
            a0 = b0 = 1.0;
            a1 = a2 = b1 = b2 = 0.0;
        }
        //////////////////////////////////////////////////////
        /// <summary> Generates filter coefficients.
        /// Fs = sampling frequency;
        /// F0 = pole frequency; 
        /// P =  filter parameter (See derived classes).
        /// G = filter gain (See derived classes). </summary>
        public virtual int FilterSynthesis(double Fs, double F0, double P, double G)
        {
            // The base version changes no coefficient and reports 0.
            return 0;
        }
        //////////////////////////////////////////////////////
        /// <summary> Evaluates filter transfer function at specified frequencies. </summary>
        /// <param name="x"> Vector of log-frequencies.</param>
        /// <param name="qntz"> Quantization step in dB for the magnitude response (none if not positive).</param>
        public double[] EvaluateTransferFunction(double[] x, double qntz) 
        {
            // A null frequency vector gives null; an empty one gives an empty array.
            if (x != null)
            {
                int M = x.Length;
                double K00 = b0*b0;
                double K01 = b1*b1;
                double K11 = a1*a1; 
                double K02 = b2*b2;
                double K22 = a2*a2;
                double[] y = new double[M];
                double f;
                double cosf;
                double cos2f;
                double sinf;
                double sin2f;
                double num;
                double den;
                int J;
                for (int I = 0; I < M; I++)
                {
                    // Converts a log10 frequency to radians per sample: x = 3 at fs = 48000 gives
                    // 2π·1000/48000 ≈ 0.131.
                    f = 2.0 * Math.PI * Math.Pow(10, x[I]) / fs;
                    cosf = Math.Cos(f);
                    cos2f = Math.Cos(2 * f);
                    sinf = Math.Sin(f);
                    sin2f = Math.Sin(2 * f);
                    // Squared magnitude of b0 + b1 z^-1 + b2 z^-2 on the unit circle; cos f·cos 2f
                    // + sin f·sin 2f equals cos f, the cross term between taps one sample apart.
                    num = (K00 + K01 + K02 + 2*b0*b1*cosf + 2*b0*b2*cos2f + 2*b1*b2*(cosf*cos2f + sinf*sin2f));
                    den = (1 + K11 + K22 + 2*a0*a1*cosf + 2*a0*a2*cos2f + 2*a1*a2*(cosf*cos2f + sinf*sin2f));
                    // The square root turns the power ratio into a magnitude, then 20·log10 gives
                    // dB; with flat coefficients num = den = 1, so the result is 0 dB.
                    y[I] = 20.0 * Math.Log10(Math.Sqrt(num / den));
                    if (qntz > 0)
                    {
                        // Snaps to the nearest multiple of qntz: 3.7 dB with step 0.5 gives 7.4,
                        // which rounds to 7 and yields 3.5 dB; Math.Round sends exact halves to
                        // the even integer.
                        J = (int)Math.Round(y[I] / qntz);
                        y[I] = J * qntz;
                    }
                }
                return y;
            }
            return null;
        }
        //////////////////////////////////////////////////////
        /// <summary> Evaluates filter transfer function at specified frequencies. </summary>
        /// <param name="x"> Vector of log-frequencies.</param>
        public double[] EvaluateTransferFunction(double[] x) 
        {
            if (x != null)
            {
                int M = x.Length;
                double K00 = b0*b0;
                double K01 = b1*b1;
                double K11 = a1*a1; 
                double K02 = b2*b2;
                double K22 = a2*a2;
                double[] y = new double[M];
                double aux;
                double f;
                double cosf;
                double cos2f;
                double sinf;
                double sin2f;
                double num;
                double den;
                for (int I = 0; I < M; I++)
                {
                    f = 2.0 * Math.PI * Math.Pow(10, x[I]) / fs;
                    cosf = Math.Cos(f);
                    cos2f = Math.Cos(2 * f);
                    sinf = Math.Sin(f);
                    sin2f = Math.Sin(2 * f);
                    num = (K00 + K01 + K02 + 2*b0*b1*cosf + 2*b0*b2*cos2f + 2*b1*b2*(cosf*cos2f + sinf*sin2f));
                    den = (1 + K11 + K22 + 2*a0*a1*cosf + 2*a0*a2*cos2f + 2*a1*a2*(cosf*cos2f + sinf*sin2f));
                    aux = num / den;
                    // Ratios at or below double.Epsilon, including zero, give 0.0 instead of the
                    // logarithm of zero; this overload never quantizes.
                    if(double.Epsilon < aux)
                        y[I] = 20.0 * Math.Log10(Math.Sqrt(aux));
                    else
                        y[I] = 0.0;
                }
                return y;
            }
            return null;
        }
    }
}
