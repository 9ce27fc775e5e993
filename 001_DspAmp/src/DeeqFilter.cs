/*
 * Holds one biquad filter's coefficients and sample rate, and turns them into a magnitude response
 * in decibels for plotting. The constructor and SetAsFlat set a unity filter. Subclasses replace
 * the coefficients through FilterSynthesis and supply their own parameters and type.
 * EvaluateTransferFunction reads whatever coefficients are current, so call it after synthesis.
 */
using System;

namespace DspAmp
{
    public class DeeqFilter
    {
        /// <summary>
        /// The a values are the denominator (feedback) terms and the b values are the numerator
        /// terms; the response code assumes a0 stays 1.
        /// </summary>
        protected double a0;
        protected double a1;
        protected double a2;
        protected double b0;
        protected double b1;
        protected double b2;

        /// <summary>
        /// Sample rate in Hz, used to turn each frequency into radians per sample.
        /// </summary>
        protected double fs;

        public DeeqFilter(double Fs)
        {
            fs = Fs;
            b0 = a0 = 1.0;
            b1 = b2 = a1 = a2 = 0.0; 
        }

        /// <summary>
        /// Order is a0, a1, a2, b0, b1, b2, narrowed to float.
        /// </summary>
        public float[] GetFilterCoeffs()
        {
            return new float[] {(float)a0, (float)a1, (float)a2, (float)b0, (float)b1, (float)b2};
        }

        /// <summary>
        /// The base filter has no parameters, type or synthesis, so it returns null, -1 and 0.
        /// </summary>
        public virtual float[] GetFilterParameters()
        {
            return null;
        }

        public virtual int GetFilterType()
        {
            return -1;
        }

        public virtual void SetAsFlat()
        {
            b0 = a0 = 1.0;
            b1 = b2 = a1 = a2 = 0.0; 
        }

        public virtual int FilterSynthesis(double Fs, double F0, double P, double G)
        {
            return 0;
        }

        /// <summary>
        /// Each x is log10 of a frequency in Hz; when qntz is positive, results snap to multiples
        /// of it.
        /// </summary>
        public double[] EvaluateTransferFunction(double[] x, double qntz)
        {
            if (x != null)
            {
                int i;
                int len = x.Length;
                double b0_2 = b0 * b0;
                double b1_2 = b1 * b1;
                double a1_2 = a1 * a1;
                double b2_2 = b2 * b2;
                double a2_2 = a2 * a2;
                double diven, divid;
                double[] y = new double[len];
                double w;
                double cos_w; 
                double cos_2w;
                double sin_w;
                double sin_2w;
                int nqntz;

                for (i = 0; i < len; i++)
                {
                    // For example, x = 3 is 1000 Hz, which at 48000 Hz gives w ≈ 0.1309 rad.
                    w = 2*Math.PI*Math.Pow(10, x[i])/fs;
                    cos_w = Math.Cos(w);
                    cos_2w = Math.Cos(2*w);
                    sin_w = Math.Sin(w);
                    sin_2w = Math.Sin(2*w);
                    // Squared numerator magnitude; the bracketed term equals cos w, since cos(2w −
                    // w) = cos w.
                    divid = b0_2 + b1_2 + b2_2 + 2 * b0 * b1 * cos_w + 2 * b0 * b2 * cos_2w + 2 * b1 * b2 * (cos_w * cos_2w + sin_w * sin_2w);
                    // The literal 1 stands in for a0 squared, so this holds only while a0 is 1.
                    diven = 1 + a1_2 + a2_2 + 2 * a0 * a1 * cos_w + 2 * a0 * a2 * cos_2w + 2 * a1 * a2 * (cos_w * cos_2w + sin_w * sin_2w);

                    // Equals 10·log10 of the ratio; a flat filter gives 1/1, which is 0 dB.
                    y[i] = 20 * Math.Log10(Math.Sqrt(divid / diven));
                    if (qntz > 0)
                    {
                        // Example: qntz 0.5 and 3.26 dB give Round(6.52) = 7, which is 3.5 dB;
                        // exact halves round to even.
                        nqntz = (int)Math.Round(y[i] / qntz);
                        y[i] = nqntz*qntz;
                    }
                }
                return y;
            }
            else
                return null;
        }

        /// <summary>
        /// Same response without quantization.
        /// </summary>
        public double[] EvaluateTransferFunction(double[] x)
        {
            if (x != null)
            {
                int i;
                int len = x.Length;
                double b0_2 = b0 * b0;
                double b1_2 = b1 * b1;
                double a1_2 = a1 * a1;
                double b2_2 = b2 * b2;
                double a2_2 = a2 * a2;
                double diven, divid;
                double[] y = new double[len];
                double w;

                double cos_w; double cos_2w;
                double sin_w; double sin_2w;

                for (i = 0; i < len; i++)
                {
                    w = 2 * Math.PI * Math.Pow(10, x[i]) / fs;
                    cos_w = Math.Cos(w);
                    cos_2w = Math.Cos(2 * w);
                    sin_w = Math.Sin(w);
                    sin_2w = Math.Sin(2 * w);
                    divid = b0_2 + b1_2 + b2_2 + 2 * b0 * b1 * cos_w + 2 * b0 * b2 * cos_2w + 2 * b1 * b2 * (cos_w * cos_2w + sin_w * sin_2w);
                    diven = 1 + a1_2 + a2_2 + 2 * a0 * a1 * cos_w + 2 * a0 * a2 * cos_2w + 2 * a1 * a2 * (cos_w * cos_2w + sin_w * sin_2w);
                    double sr = divid / diven;

                    // A zero or tiny ratio gives 0 dB instead of negative infinity or NaN.
                    if (double.Epsilon < sr)
                        y[i] = 20 * Math.Log10(Math.Sqrt(sr));
                    else
                        y[i] = 0.0;
                }
                return y;
            }
            else
                return null;
        }
    }
}
