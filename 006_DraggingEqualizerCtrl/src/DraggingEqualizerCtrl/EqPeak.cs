/*
 * Peaking biquad. FilterSynthesis turns a centre frequency, a bandwidth in octaves and a dB gain
 * into normalized coefficients. GetFilterParameters recomputes a different parameter set, {a, b,
 * A}, from the stored f0, bw, g and fs. The constructor starts at 1 kHz, one octave and 0 dB with
 * flat coefficients. A gain of 0 needs no special case because A = 1 makes the numerator and
 * denominator coefficients identical.
 */
using System;

namespace DraggingEqualizerCtrl
{
    /// <summary>
    /// ピーキング．
    /// </summary>
    public class EqPeak : EqFilter
    {
        /// <summary>
        /// 中心周波数
        /// </summary>
protected double f0;
        /// <summary>
        /// 帯域幅
        /// </summary>
protected double bw;
        /// <summary>
        /// ゲイン
        /// </summary>
protected double g;

        /// <summary>
        /// 初期化，フラットを設定する
        /// </summary>
public EqPeak()
            : base(48000.0f)
{
            // fs is already 48000 from the base constructor. SetAsFlat dispatches to the override,
            // which gives 1000 Hz, 1 octave and 0 dB.
            fs = 48000.0f;
            SetAsFlat();
        }

        /// <summary>
        /// フィルタのパラメータを取得する
        /// </summary>
public override float[] GetFilterParameters()
{
            //偏角
            double phi = 2 * Math.PI * f0 / fs;
            double sinphi = Math.Sin(phi);
            double cosphi = Math.Cos(phi);
            //振幅
            double A = Math.Pow(10.0f, g / 20.0f);
            //帯域幅をQに変換します．
            double Q = Math.Pow(2.0f, bw / 2.0f);
            // For bw = 1, 2^0.5 ≈ 1.414, and 1.414 / (2 − 1) gives Q ≈ 1.414.
            Q = Q / (Q * Q - 1.0f);
            double alpha = phi * (Math.Sqrt(4.0f * Q * Q + 1.0f) - 1.0f) / (Q + Q);
            // Q is replaced by a value derived from the angle alpha and phi. For negative gain it
            // is then multiplied by A, which is below 1 in that case.
            Q = Math.Sin(alpha) * sinphi / (2 * (Math.Cos(alpha) - cosphi));
            if (g < 0.0f)
            {
                Q *= A;
            }
            //復元
            float a = (float)((2 * Q - sinphi) / (2 * Q + sinphi));
            float b = (float)cosphi;
            // Returns { (2Q − sin phi)/(2Q + sin phi), cos phi, A }. Here A is the linear
            // amplitude 10^(g/20), not the 10^(g/40) used in FilterSynthesis.
            return new float[] { a, b, (float)A };
        }

        /// <summary>
        /// フラットを設定する．
        /// </summary>
public override void SetAsFlat()
{
            base.SetAsFlat();
            f0 = 1000.0f;
            bw = 1.0f;
            g = 0.0f;
        }

        /// <summary>
        /// フィルタタイプを取得する
        /// </summary>
public override int GetFilterType()
{
            return 0;
        }

        /// <summary>
        /// フィルタ係数を求める
        /// </summary>
public override int FilterSynthesis(double Fs, double F0, double BW, double G)
{
            f0 = F0;
            fs = Fs;
            bw = BW;
            g = G;
            double phi = 2 * Math.PI * F0 / Fs;
            double c = Math.Cos(phi);
            double s = Math.Sin(phi);
            // alpha = sin(phi)·sinh(ln2/2 · BW · phi/sin(phi)), the bandwidth form of the peaking
            // biquad with BW in octaves.
            double alpha = s * Math.Sinh(Math.Log(2) / 2 * BW * phi / s);
            // A = 10^(G/40) is the square root of the linear gain, so the response at the centre
            // is A², which is G dB.
            double A = Math.Pow(10, G / 40);
            // a0 is computed first and every other coefficient is divided by it, so it can be
            // reset to 1 only afterwards; resetting it earlier would leave the set unnormalized.
            a0 = (1 + alpha / A);
            a1 = -2 * c / a0;
            a2 = (1 - alpha / A) / a0;
            b0 = (1 + alpha * A) / a0;
            // b1 equals a1, since both are −2cos(phi)/a0.
            b1 = -2 * c / a0;
            b2 = (1 - alpha * A) / a0;
            //a0
            a0 = 1;
            //output
            return 0;
        }
    }
}
