/*
 * Low-shelf biquad that mirrors the high-shelf design. FilterSynthesis records the rate, corner,
 * slope value and gain, prewarps the corner with tan, and builds boost or cut coefficients in
 * which A scales the x and x² terms rather than the constant. A gain of 0 leaves flat coefficients
 * and keeps the stored parameters. The Q argument is stored in s but does not enter the formulas,
 * and GetFilterParameters reports Q as 1.
 */
using System;

namespace DraggingEqualizerCtrl
{ 
    /// <summary>
    /// ローシェルビングフィルタ
    /// </summary>
    public class EqLoShelving : EqFilter
    {
        /// <summary>
        /// カットオフ周波数
        /// </summary>
protected double f0;
        /// <summary>
        /// シェルビングスロープ
        /// </summary>
protected double s;
        /// <summary>
        /// ゲイン
        /// </summary>
protected double g;

        /// <summary>
        /// 初期化
        /// </summary>
public EqLoShelving()
            : base(48000.0f)
{
            // SetAsFlat dispatches to the override below, so a new instance has a 100 Hz corner,
            // slope 1 and 0 dB.
            fs = 48000.0f;
            SetAsFlat();
        }

        /// <summary>
        /// フィルタのパラメータを取得する
        /// </summary>
public override float[] GetFilterParameters()
{
            double Q = 1.0f;
            return new float[] { (float)g, (float)f0, (float)Q };
        }

        /// <summary>
        /// フラットを設定する
        /// </summary>
public override void SetAsFlat()
{
            base.SetAsFlat();
            f0 = 100.0;
            s = 1.0;
            g = 0.0;
        }

        /// <summary>
        /// フィルタタイプを取得する
        /// </summary>
public override int GetFilterType()
{
            return 1;
        }

        /// <summary>
        /// フィルタ係数を求める
        /// </summary>
        /// <param name="Fs">サンプリング周波数</param>
        /// <param name="Fc">カットオフ周波数</param>
        /// <param name="Q">クオリティファクタ</param>
        /// <param name="G">ゲイン</param>
public override int FilterSynthesis(double Fs, double Fc, double Q, double G)
{
            f0 = Fc;
            fs = Fs;
            s = Q;
            g = G;

            // For 100 Hz at 48000 Hz, wc ≈ 0.00654 and x ≈ 0.00654. At DC the boost branch gives
            // (b0 + b1 + b2)/(1 + a1 + a2) = 4A·x² / 4x² = A, so the gain below the corner is G
            // dB.
            double wc = Math.PI * Fc / Fs;
            double x = Math.Tan(wc);
            double x2 = x * x;
            double A = Math.Pow(10, G / 20);
            double sq = Math.Sqrt(2);
            // A is folded to at least 1, and the cut branch then places A in the denominator so
            // the low-band gain is 1/A. For example, G = -12 gives A ≈ 3.98 and a DC gain of about
            // 0.251.
            if (A < 1) A = 1 / A;
            // A gain of exactly 0 goes to base.SetAsFlat, which resets only the coefficients, so
            // f0, s and g set above are kept.
            if (G > 0)
            {
                b0 = (1 + Math.Sqrt(A) * sq * x + A * x2) / (1 + sq * x + x2);
                b1 = 2 * (A * x2 - 1) / (1 + sq * x + x2);
                b2 = (1 - Math.Sqrt(A) * sq * x + A * x2) / (1 + sq * x + x2);
                a0 = 1;
                a1 = 2 * (x2 - 1) / (1 + sq * x + x2);
                a2 = (1 - sq * x + x2) / (1 + sq * x + x2);
            }
            else if (G < 0)
            {
                b0 = (1 + sq * x + x2) / (1 + sq * Math.Sqrt(A) * x + A * x2);
                b1 = 2 * (x2 - 1) / (1 + sq * Math.Sqrt(A) * x + A * x2);
                b2 = (1 - sq * x + x2) / (1 + sq * Math.Sqrt(A) * x + A * x2);
                a0 = 1;
                a1 = 2 * (A * x2 - 1) / (1 + sq * Math.Sqrt(A) * x + A * x2);
                a2 = (1 - sq * Math.Sqrt(A) * x + A * x2) / (1 + sq * Math.Sqrt(A) * x + A * x2);
            }
            else
                base.SetAsFlat();
            return 0;
        }
    }
}
