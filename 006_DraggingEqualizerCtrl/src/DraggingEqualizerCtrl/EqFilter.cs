/*
 * Base biquad filter that holds six coefficients and a sampling rate and evaluates the magnitude
 * response of H(z) = (b0 + b1 z^-1 + b2 z^-2) / (a0 + a1 z^-1 + a2 z^-2) at log-scaled
 * frequencies. Subclasses override FilterSynthesis to fill the protected coefficients and fs, and
 * override SetAsFlat, GetFilterType and GetFilterParameters. The base versions leave the filter
 * flat, report type -1 and return null parameters. EvaluateTransferFunction reads whatever
 * coefficients were last set, so its output reflects the most recent FilterSynthesis or SetAsFlat
 * call.
 */
using System;

namespace DraggingEqualizerCtrl
{
    /// <summary>
    /// フィルタ
    /// </summary>
    public class EqFilter
    {
        /// <summary>
        /// フィルタ係数
        /// </summary>
protected double a0;
        /// <summary>
        /// フィルタ係数
        /// </summary>
protected double a1;
        /// <summary>
        /// フィルタ係数
        /// </summary>
protected double a2;
        /// <summary>
        /// フィルタ係数
        /// </summary>
protected double b0;
        /// <summary>
        /// フィルタ係数
        /// </summary>
protected double b1;
        /// <summary>
        /// フィルタ係数
        /// </summary>
protected double b2;
        /// <summary>
        /// サンプリング周波数
        /// </summary>
protected double fs;

        /// <summary>
        /// 初期化，フラットを設定する
        /// </summary>
public EqFilter(double Fs)
{           
            // Setting b0 = a0 = 1 and every other coefficient to 0 makes H(z) = 1, which is 0 dB
            // at every frequency.
            fs = Fs;
            a0 = b0 = 1.0f;
            a1 = a2 = b1 = b2 = 0.0f;
        }

        /// <summary>
        /// 係数を取得する
        /// </summary>
public float[] GetFilterCoeffs()
{
            // The order is a0, a1, a2, b0, b1, b2, and each value is narrowed from double to
            // float.
            return new float[] { (float)a0, (float)a1, (float)a2, (float)b0, (float)b1, (float)b2 };
        }

        /// <summary>
        /// パラメータを取得する
        /// </summary>
public virtual float[] GetFilterParameters()
{
            return null;
        }

        /// <summary>
        /// フィルタタイプを取得する
        /// </summary>
public virtual int GetFilterType()
{
            return -1;
        }

        /// <summary>
        /// フラットを設定する
        /// </summary>
public virtual void SetAsFlat()
{
            a0 = b0 = 1.0f;
            a1 = a2 = b1 = b2 = 0.0f;
        }

        /// <summary>
        /// フィルタ係数を求める
        /// </summary>
        public virtual int FilterSynthesis(double Fs, double F0, double P, double G)
        {
            // The base version changes no coefficients and returns 0, so a plain EqFilter stays
            // flat.
            return 0;
        }

        /// <summary>
        /// 伝達関数の評価 
        /// </summary>
public double[] EvaluateTransferFunction(double[] x, double qntz)
{
	//dB変換後に行われる量子化の幅を指定できます．
            if (x != null)
            {
                // Each x[i] is log10 of a frequency in Hz. The squares are computed once outside
                // the loop because the coefficients do not change during evaluation.
                int xl = x.Length;
                double b0b0 = b0 * b0;
                double b1b1 = b1 * b1;
                double a1a1 = a1 * a1;
                double b2b2 = b2 * b2;
                double a2a2 = a2 * a2;
                double[] y = new double[xl];

                double w, c1, c2, s1, s2, denom, numer;
                //伝達関数の評価
                for (int i = 0; i < xl; i++)
                {
                    // Normalized angular frequency: for x = 3 (1000 Hz) and fs = 48000, w =
                    // 2π·1000/48000 ≈ 0.131 rad.
                    w = 2 * Math.PI * Math.Pow(10.0f, x[i]) / fs;
                    c1 = Math.Cos(w);
                    c2 = Math.Cos(2.0f * w);
                    s1 = Math.Sin(w);
                    s2 = Math.Sin(2.0f * w);
                    // This is the squared magnitude of the numerator at z = e^jw; c1*c2 + s1*s2
                    // equals cos(w), which is the b1·b2 cross term.
                    numer = b0b0 + b1b1 + b2b2 + 2.0f * (b0 * b1 * c1 + b0 * b2 * c2 + b1 * b2 * (c1 * c2 + s1 * s2));
                    // The denominator has the same form, but its constant is 1 instead of a0², so
                    // the result is exact only while a0 is 1. SetAsFlat and the subclasses'
                    // FilterSynthesis leave a0 at 1.
                    denom = 1.0f + a1a1 + a2a2 + 2.0f * (a0 * a1 * c1 + a0 * a2 * c2 + a1 * a2 * (c1 * c2 + s1 * s2));
                    // The square root gives |H|, and 20·log10 converts that to dB.
                    y[i] = 20.0f * Math.Log10(Math.Sqrt(numer / denom));
                    if (qntz > 0)
                    {
                        // Rounds to the nearest multiple of qntz: y = 3.27 with qntz = 0.5 gives
                        // round(6.54) = 7, which is 3.5 dB. A qntz of zero or less skips this
                        // step.
                        int steps = (int)Math.Round(y[i] / qntz);
                        y[i] = steps * qntz;
                    }
                }
                return y;
            }
            return null;
        }

        /// <summary>
        /// 伝達関数の評価 
        /// </summary>
public double[] EvaluateTransferFunction(double[] x)
{
	//dB変換後に行われる量子化の幅を指定できません．
            if (x != null)
            {
                int xl = x.Length;
                double b0b0 = b0 * b0;
                double b1b1 = b1 * b1;
                double a1a1 = a1 * a1;
                double b2b2 = b2 * b2;
                double a2a2 = a2 * a2;
                double[] y = new double[xl];

                double w, c1, c2, s1, s2, numer, denom, power;
                
		//伝達関数の評価
		for (int i = 0; i < xl; i++)
                {
                    w = 2 * Math.PI * Math.Pow(10.0f, x[i]) / fs;
                    c1 = Math.Cos(w);
                    c2 = Math.Cos(2.0f * w);
                    s1 = Math.Sin(w);
                    s2 = Math.Sin(2.0f * w);
                    numer = b0b0 + b1b1 + b2b2 + 2.0f * (b0 * b1 * c1 + b0 * b2 * c2 + b1 * b2 * (c1 * c2 + s1 * s2));
                    denom = 1.0f + a1a1 + a2a2 + 2.0f * (a0 * a1 * c1 + a0 * a2 * c2 + a1 * a2 * (c1 * c2 + s1 * s2));
                    power = numer / denom;
                    // Power at or below double.Epsilon is reported as 0 dB, so no logarithm of a
                    // near-zero value is taken.
                    if (power > double.Epsilon)
                    {
                        y[i] = 20.0f * Math.Log10(Math.Sqrt(power));
                    }
                    else
                    {
                        y[i] = 0.0f;
                    }
                }
                return y;
            }
            return null;
        }

    }
}
