/*
 * Complex number held as two doubles, with arithmetic operators for complex and real operands,
 * conjugate, modulus, phase and the imaginary unit. Every operator returns a new value and leaves
 * its operands unchanged. Division multiplies by the conjugate of the divisor and divides by its
 * squared modulus.
 */
using System;

namespace FilterSynthesis
{
    public struct DCplx
    {
        #region Fields
        /// <summary>
        /// The fields are public and writable, and a new DCplx starts at 0 + 0i.
        /// </summary>
        public double re, im;
        #endregion

        #region Constructors
        public DCplx(double Re, double Im)
        {
            re = Re;
            im = Im;
        }

        public DCplx(DCplx c)
        {
            re = c.re;
            im = c.im;
        }
        #endregion

        #region Operators
        public static DCplx operator +(DCplx c1, DCplx c2)
        {
            return new DCplx(c1.re + c2.re, c1.im + c2.im);
        }

        public static DCplx operator +(double d, DCplx c2)
        {
            return new DCplx(d + c2.re, c2.im);
        }

        public static DCplx operator +(DCplx c1, double d)
        {
            return new DCplx(c1.re + d, c1.im);
        }

        public static DCplx operator -(DCplx c1, DCplx c2)
        {
            return new DCplx(c1.re - c2.re, c1.im - c2.im);
        }

        public static DCplx operator -(double d, DCplx c2)
        {
            return new DCplx(d - c2.re, -c2.im);
        }

        public static DCplx operator -(DCplx c1, double d)
        {
            return new DCplx(c1.re - d, c1.im);
        }

        public static DCplx operator -(DCplx c)
        {
            return new DCplx(-c.re, -c.im);
        }

        /// <summary>
        /// (a+bi)(c+di) = (ac-bd) + (bc+ad)i.
        /// </summary>
        public static DCplx operator *(DCplx c1, DCplx c2)
        {
            return new DCplx(
				c1.re*c2.re-c1.im*c2.im,
				c1.im*c2.re+c1.re*c2.im
				);
        }

        public static DCplx operator *(double d1, DCplx c2)
        {
            return new DCplx(d1 * c2.re, d1 * c2.im);
        }

        public static DCplx operator *(DCplx c1, double d2)
        {
            return new DCplx(c1.re * d2, c1.im * d2);
        }

        /// <summary>
        /// Example: (1+2i)/(1+1i) gives a denominator of 2, a real part of 3/2 and an imaginary
        /// part of 1/2, so the result is 1.5+0.5i. A zero divisor gives NaN or Infinity parts, not
        /// an exception.
        /// </summary>
        public static DCplx operator /(DCplx c1, DCplx c2)
        {
            return new DCplx(
                (c1.re * c2.re + c1.im * c2.im) / (c2.re * c2.re + c2.im * c2.im),
                (c1.im * c2.re - c1.re * c2.im) / (c2.re * c2.re + c2.im * c2.im)
                );
        }

        /// <summary>
        /// Real divided by complex is d times the conjugate of c2, divided by the squared modulus
        /// of c2.
        /// </summary>
        public static DCplx operator /(double d1, DCplx c2)
        {
            return new DCplx(d1 * c2.re / (c2.re * c2.re + c2.im * c2.im), -d1 * c2.im / (c2.re * c2.re + c2.im * c2.im));
        }

        public static DCplx operator /(DCplx c1, double d2)
        {
            return new DCplx(c1.re / d2, c1.im / d2);
        }
        #endregion

        #region Functions
        public static DCplx Conj(DCplx c)
        {
            return new DCplx(c.re, -c.im);
        }

        public static double Abs(DCplx c)
        {
            return Math.Sqrt(c.re * c.re + c.im * c.im);
        }

        /// <summary>
        /// Phase in radians from Math.Atan2, in the range -π to π.
        /// </summary>
        public static double Atan2(DCplx c)
        {
            return Math.Atan2(c.im, c.re);
        }
        #endregion

        #region Properties
        public static DCplx I
        {
            get { return new DCplx(0.0, 1.0); }
        }
        #endregion

        #region Standard Methods
        /// <summary>
        /// The sign of im is printed as it is, so 1-2i shows as "1 + -2i".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} + {1}i", re, im);
        }
        #endregion
    }
}
