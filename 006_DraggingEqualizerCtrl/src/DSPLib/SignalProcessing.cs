/*
 * Static helpers for double arrays that either work in place or write into arrays the caller
 * supplies. They cover element-wise arithmetic, searches for extremes and statistics, peak-width
 * and shelving searches on a response curve, and a tridiagonal solver. Only ModuledB and the
 * solver's scratch array allocate memory, so callers must pass result arrays at least as long as
 * the loop that fills them. Most loops take their length from one argument and do not check the
 * bounds of the others. Search helpers return results through ref parameters and use index -1 to
 * mean nothing was found.
 */
using System;

namespace DSPLib
{
    public class SignalProcessing
    {
        /// <summary>
        /// The private constructor prevents instances; the class only holds static methods.
        /// </summary>
        private SignalProcessing()
        {
        }

		public static void Set(double[] target, double val)
		{
			unsafe
			{
				for(int n=0;n<target.Length;n++)
				{
					target[n] = val;
				}
			}
		}

        /// <summary>
        /// Starts from double.MinValue and uses a strict comparison, so when values tie, the first
        /// index wins. An empty array leaves index at -1 and max at double.MinValue.
        /// </summary>
        public static void Max(double[] array, ref double max, ref int index)
        {
            max = double.MinValue;
            index = -1;
            for (int i = 0; i < array.Length; i++)
                if (max < array[i])
                {
                    max = array[i];
                    index = i;
                }
        }

        /// <summary>
        /// Mirror of Max: starts from double.MaxValue and keeps the first of any tied minima, and
        /// an empty array gives index -1.
        /// </summary>
        public static void Min(double[] array, ref double min, ref int index)
        {
            min = double.MaxValue;
            index = -1;
            for (int i = 0; i < array.Length; i++)
                if (array[i] < min)
                {
                    min = array[i];
                    index = i;
                }
        }

        /// <summary>
        /// Each output is the plain average of src[i-size] to src[i+size], with the window cut at
        /// the array ends; n counts only the samples in range. Example with size 1 and src {1,2,6}:
        /// dst becomes {1.5, 3, 4}. dst must be at least as long as src.
        /// </summary>
        public static void MovingAverage(double[] src, double[] dst, int size)
        {
            unsafe
            {
                for (int i = 0; i < src.Length; i++)
                {
                    int n = 0;
                    dst[i] = 0;
                    for (int j = -size; j <= size; j++)
                    {
                        if (0 <= (i + j) && (i + j) < src.Length)
                        {
                            dst[i] += src[i + j];
                            n++;
                        }
                    }
                    dst[i] /= n;
                }
            }
        }
        /// <summary>
        /// Compares magnitudes but returns the signed value, so {-5, 3} gives max -5 at index 0.
        /// The running magnitude starts at 0, so an empty or all-zero array leaves index at -1 and
        /// leaves max as the caller passed it.
        /// </summary>
        public static void AbsMax(double[] array, ref double max, ref int index)
        {
            double max_ = 0;
            index = -1;
            for (int i = 0; i < array.Length; i++)
                if (max_ < Math.Abs(array[i]))
                {
                    max_ = Math.Abs(array[i]);
                    max = array[i];
                    index = i;
                }
        }

        /// <summary>
        /// Same search over the inclusive range iA to iB; the caller must keep both ends inside the
        /// array.
        /// </summary>
        public static void AbsMax(double[] array, int iA, int iB, ref double max, ref int index)
        {
            double max_ = 0;
            index = -1;
            for (int i = iA; i <= iB; i++)
                if (max_ < Math.Abs(array[i]))
                {
                    max_ = Math.Abs(array[i]);
                    max = array[i];
                    index = i;
                }
        }
        /// <summary>
        /// Compares magnitudes but returns the signed value of the element closest to zero; the
        /// first of any tied elements wins.
        /// </summary>
        public static void AbsMin(double[] array, ref double min, ref int index)
        {
            double min_ = double.MaxValue;
            index = -1;
            for (int i = 0; i < array.Length; i++)
                if (Math.Abs(array[i]) < min_)
                {
                    min_ = Math.Abs(array[i]);
                    min = array[i];
                    index = i;
                }
        }

        public static void AbsMin(double[] array, int iA, int iB, ref double min, ref int index)
        {
            double min_ = double.MaxValue;
            index = -1;
            for (int i = iA; i <= iB; i++)
                if (Math.Abs(array[i]) < min_)
                {
                    min_ = Math.Abs(array[i]);
                    min = array[i];
                    index = i;
                }
        }

        /// <summary>
        /// Walks outward from the peak at imax while the magnitude stays above half the peak
        /// magnitude, stopping at iA or iB at the latest. Example with {1,3,8,5,2}, imax 2, iA 0
        /// and iB 4: the threshold is 4, so i1 is 1 and i2 is 4.
        /// </summary>
        public static void Find_3dB(double[] array, int imax, int iA, int iB, ref int i1, ref int i2)
        {
            // [iA,imax]
            int i = imax;
            while (i > iA && Math.Abs(array[i]) > Math.Abs(array[imax] / 2))
                i--;
            // [imax,iB]
            int j = imax;
            while (j < iB && Math.Abs(array[j]) > Math.Abs(array[imax] / 2))
                j++;
            i1 = i;
            i2 = j;
        }

        /// <summary>
        /// Same outward walk as Find_3dB, but the threshold is the square root of the peak
        /// magnitude; for example, a peak of 16 stops the walk at the first sample whose magnitude
        /// is 4 or less.
        /// </summary>
        public static void Find_Gd2(double[] array, int imax, int iA, int iB, ref int i1, ref int i2)
        {
            // [iA,imax]
            int i = imax;
            while (i > iA && Math.Abs(array[i]) > Math.Sqrt(Math.Abs(array[imax])))
                i--;
            // [imax,iB]
            int j = imax;
            while (j < iB && Math.Abs(array[j]) > Math.Sqrt(Math.Abs(array[imax])))
                j++;
            i1 = i;
            i2 = j;
        }

        /// <summary>
        /// Arrays of different length are never equal; otherwise every pair must differ by no more
        /// than tolerance. Two empty arrays count as equal.
        /// </summary>
        public static bool IsEqual(double[] array1, double[] array2, double tolerance)
        {
            if (array1.Length != array2.Length)
                return false;
            for (int i = 0; i < array1.Length; i++)
                if (Math.Abs(array1[i] - array2[i]) > tolerance)
                    return false;
            return true;
        }

        /// <summary>
        /// Returns true for an empty array and stops at the first element whose magnitude exceeds
        /// the tolerance.
        /// </summary>
        public static bool IsZero(double[] array, double tolerance)
        {
            bool zero = true;
            for (int i = 0; i < array.Length; i++)
                if (Math.Abs(array[i]) > tolerance)
                {
                    zero = false;
                    break;
                }
            return zero;
        }

        public static void Offset(double[] array, double offset)
        {
            int length = array.Length;
            for (int i = 0; i < length; i++)
                array[i] += offset;
        }

        public static void Scale(double[] array, double scale)
        {
            int length = array.Length;
            for (int i = 0; i < length; i++)
                array[i] *= scale;
        }

        /// <summary>
        /// Scales only the elements from start to start+length-1 and does no bounds check.
        /// </summary>
        public static void Scale(double[] array, double scale, int start, int length)
        {
            for (int i = 0; i < length; i++)
                array[i + start] *= scale;
        }
        /// <summary>
        /// The in-place forms take their loop length from target, so array must be at least as long
        /// as target.
        /// </summary>
        public static void Add(double[] target, double[] array)
        {
            unsafe
            {
                for (int i = 0; i < target.Length; i++)
                    target[i] += array[i];
            }
        }

        /// <summary>
        /// The three-array forms take their loop length from res, so a and b must be at least as
        /// long as res.
        /// </summary>
        public static void Add(double[] a, double[] b, double[] res)
        {
            unsafe
            {
                for (int i = 0; i < res.Length; i++)
                    res[i] = a[i] + b[i];
            }
        }

        public static void Subtract(double[] target, double[] array)
        {
            unsafe
            {
                for (int i = 0; i < target.Length; i++)
                    target[i] -= array[i];
            }
        }

        public static void Subtract(double[] a, double[] b, double[] res)
        {
            unsafe
            {
                for (int n = 0; n < res.Length; n++)
                    res[n] = a[n] - b[n];
            }
        }

        public static void Multiply(double[] target, double[] array)
        {
            unsafe
            {
                for (int i = 0; i < target.Length; i++)
                    target[i] *= array[i];
            }
        }

        public static void Multiply(double[] a, double[] b, double[] res)
        {
            unsafe
            {
                for (int n = 0; n < res.Length; n++)
                    res[n] = a[n] * b[n];
            }
        }

        /// <summary>
        /// Dividing by a zero element gives Infinity or NaN, as double arithmetic does, and raises
        /// no exception.
        /// </summary>
        public static void Divide(double[] target, double[] array)
        {
            unsafe
            {
                for (int i = 0; i < target.Length; i++)
                    target[i] /= array[i];
            }
        }

        public static void Divide(double[] a, double[] b, double[] res)
        {
            unsafe
            {
                for (int n = 0; n < res.Length; n++)
                    res[n] = a[n] / b[n];
            }
        }

        /// <summary>
        /// Forward difference: y1[n] is the slope from point n to point n+1, so the last slot of y1
        /// is not written. Two equal neighbouring x values give an infinite or NaN slope.
        /// </summary>
        public static void Derivate(double[] x, double[] y, double[] y1, int length)
        {
            unsafe
            {
                for (int n = 0; n < x.Length - 1; n++)
                    y1[n] = (y[n + 1] - y[n]) / (x[n + 1] - x[n]);
            }
        }

        /// <summary>
        /// Copies dst.Length elements, so src must be at least that long.
        /// </summary>
        public static void Copy(double[] dst, double[] src)
        {
            for (int n = 0; n < dst.Length; n++)
                dst[n] = src[n];
        }

        /// <summary>
        /// Swaps pairs from both ends toward the middle; with an odd length the middle element
        /// stays where it is.
        /// </summary>
        public static void Reverse(double[] array)
        {
            int length = array.Length;
            double t;
            for (int n = 0; n < length / 2; n++)
            {
                t = array[n];
                array[n] = array[length - 1 - n];
                array[length - 1 - n] = t;
            }
        }

        /// <summary>
        /// Converts each sample from i1 to i2 (inclusive) to 20*log10; for example, 10 becomes 20
        /// dB. An invalid range returns null, a zero sample gives -Infinity and a negative one
        /// gives NaN.
        /// </summary>
        public static double[] ModuledB(double[] array, int i1, int i2)
        {
            double[] res = null;
            if (0 <= i1 && i1 <= i2 && i2 < array.Length)
            {
                res = new double[i2 - i1 + 1];
                for (int n = i1; n <= i2; n++)
                    res[n - i1] = 20.0 * Math.Log10(array[n]);
            }

            return res;
        }

        /// <summary>
        /// Population standard deviation: it divides by the count, not by the count minus one.
        /// {2,4} has mean 3, variance 1 and result 1. An invalid range returns 0.
        /// </summary>
        public static double StandardDeviation(double[] array, int i1, int i2)
        {
            double res = 0;
            double mean = 0;
            if (0 <= i1 && i1 <= i2 && i2 < array.Length)
            {
                for (int i = i1; i <= i2; i++)
                    mean += array[i];
                mean /= (i2 - i1 + 1);
                for (int i = i1; i <= i2; i++)
                    res += (array[i] - mean) * (array[i] - mean);
                res /= (i2 - i1 + 1);
                res = Math.Sqrt(res);
            }
            return res;
        }

        /// <summary>
        /// Root mean square over the inclusive range; {3,4} gives sqrt(12.5), about 3.54. An
        /// invalid range returns 0.
        /// </summary>
        public static double RMS(double[] array, int i1, int i2)
        {
            double res = 0;
            if (0 <= i1 && i1 <= i2 && i2 < array.Length)
            {
                for (int n = i1; n <= i2; n++)
                    res += array[n] * array[n];
                res /= (i2 - i1 + 1);
                res = Math.Sqrt(res);
            }
            return res;
        }

        /// <summary>
        /// Splits y[ind1..ind2] into runs where the sign of c - y[i] stays the same, sums y over
        /// each run, and keeps the run whose sum has the largest magnitude. With y {1,2,-3,-4,1}, c
        /// 0 and range 0..4, the run sums are 3, -7 and 1, so it returns -7 and sets ind1 to 2 and
        /// ind2 to 3. If ind1 is not below ind2, both become -1 and the result is +Infinity.
        /// </summary>
        public static double FindMaxSurface(double[] y, double c, ref int ind1, ref int ind2)
        {
            int i1 = ind1;
            int i2 = ind2;

            if (i1 < i2)
            {
                int i_min = i1;
                int i_max = 0;
                int sgn = Math.Sign(c - y[i1]);
                double A = y[i1];
                double M = 0;
                for (int i = i1 + 1; i <= i2; i++)
                    if (sgn != Math.Sign(c - y[i]))
                    {
                        i_max = i - 1;
                        if (Math.Abs(A) > Math.Abs(M))
                        {
                            ind1 = i_min;
                            ind2 = i_max;
                            M = A;
                        }
                        sgn = Math.Sign(c - y[i]);
                        i_min = i;
                        A = y[i];
                    }
                    else
                        A += y[i];
                // The last run has no sign change to close it, so it is checked here against the
                // best run found so far.
                i_max = i2;
                if (Math.Abs(A) > Math.Abs(M))
                {
                    ind1 = i_min;
                    ind2 = i_max;
                    M = A;
                }
                return M;
            }
            else
            {
                ind1 = ind2 = -1;
                return double.PositiveInfinity;
            }
        }

        /// <summary>
        /// Shelving start/stop frequency calculation : first version
        /// </summary>
        public static int FindLoShelvingIndex(double[] y, double thr)
        {
            // Returns 0 when the first value's magnitude is within thr. Otherwise it walks right
            // while the value keeps the first value's sign and stays above half its magnitude, and
            // it stops at Length-1 at the latest. {6,5,4,2,1} with thr 1 returns 3.
            int i = 0;
            if (Math.Abs(y[0]) > thr)
            {
                i = 1;
                while (i < y.Length - 1 &&
                    Math.Abs(y[i]) > Math.Abs(y[0] / 2) &&
                    Math.Sign(y[i]) == Math.Sign(y[0]))
                    i++;
            }
            return i;
        }

        /// <summary>
        /// Mirror of FindLoShelvingIndex from the top end: it returns Length-1 when the last value
        /// is within thr and stops at index 0 at the latest.
        /// </summary>
        public static int FindHiShelvingIndex(double[] y, double thr)
        {
            int i = y.Length - 1;
            if (Math.Abs(y[y.Length - 1]) > thr)
            {
                i = y.Length - 1;
                while (i > 0 &&
                    Math.Abs(y[i]) > Math.Abs(y[y.Length - 1] / 2) &&
                    Math.Sign(y[i]) == Math.Sign(y[y.Length - 1]))
                    i--;
            }
            return i;
        }

        /// <summary>
        /// Thomas algorithm for a tridiagonal system: l[i] and u[i] are the coefficients below and
        /// above d[i] in row i, so l[0] and u[n-1] are not read. k must already have length n. It
        /// returns 1 when the lengths differ, -1 when d[0] is zero, -2 on a zero pivot (with k
        /// partly written) and 0 on success.
        /// </summary>
        public static int Tridiag(double[] l, double[] d, double[] u, double[] r, ref double[] k)
        {
            int n = k.Length;
            if (l.Length != n ||
                d.Length != n ||
                u.Length != n ||
                r.Length != n)
                return 1;

            double bet;
            double[] gam = new double[n];

            if (d[0] == 0)
                return -1;

            // Forward sweep: bet is the current pivot and gam keeps each row's scaled upper
            // coefficient for back substitution.
            k[0] = r[0] / (bet = d[0]);
            for (int i = 1; i < n; i++)
            {
                gam[i] = u[i - 1] / bet;
                bet = d[i] - l[i] * gam[i];
                if (bet == 0)
                    return -2;
                k[i] = (r[i] - l[i] * k[i - 1]) / bet;
            }

            // Back substitution. With d {2,2}, l {0,1}, u {1,0} and r {3,3}, the forward sweep
            // gives k {1.5, 1} and gam[1] 0.5, and this loop gives k {1, 1}.
            for (int i = n - 2; i >= 0; i--)
                k[i] -= gam[i + 1] * k[i + 1];

            return 0;
        }
    }
}
