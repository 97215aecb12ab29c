/*
 * Represents complex numbers as a pair of doubles and provides arithmetic operators and elementary
 * functions on them. Every operator and function builds a new Complex from the real and imaginary
 * parts of its inputs, using System.Math on doubles, and does not modify its inputs. Pow is built
 * from Log and Exp, and Sqrt uses Abs. The implicit conversion from double lets real results, such
 * as those of Arg, be returned as Complex values. ToString formats the parts with the invariant
 * culture and picks its format by the sign of the imaginary part.
 */
using System;
using System.Globalization;

namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
    /// <summary>
    /// A complex number with real and imaginary part.
    /// </summary>
    public partial class Complex
    {
        private double re;
        private double im;

        public static readonly Complex ZERO = new Complex(0d, 0d);
        public static readonly Complex ONE = new Complex(1d, 0d);
        public static readonly Complex I = new Complex(0d, 1d);

        /// <summary>
        /// Lets a double be used wherever a Complex is expected; for example, 2.5 becomes (2.5, 0).
        /// </summary>
        public static implicit operator Complex(double re)
        {
            return new Complex(re, 0d);
        }

        public double Real()
        {
            return re;
        }

        public double Imag()
        {
            return im;
        }

        public static double Real(Complex c)
        {
            return c.re;
        }

        public static double Imag(Complex c)
        {
            return c.im;
        }

        /// <summary>
        /// Adds one to the real part only, so (3, 2) becomes (4, 2); decrement mirrors this.
        /// </summary>
        public static Complex operator ++(Complex c)
        {
            return new Complex(c.re + 1d, c.im);
        }

        public static Complex operator --(Complex c)
        {
            return new Complex(c.re - 1d, c.im);
        }

        public static Complex operator +(Complex c1, Complex c2)
        {
            return new Complex(c1.re + c2.re, c1.im + c2.im);
        }

        public static Complex operator -(Complex c1, Complex c2)
        {
            return new Complex(c1.re - c2.re, c1.im - c2.im);
        }

        public static Complex operator *(double d, Complex c)
        {
            return new Complex(d * c.re, d * c.im);
        }

        public static Complex operator *(Complex c, double d)
        {
            return new Complex(c.re * d, c.im * d);
        }

        public static Complex operator *(Complex c1, Complex c2)
        {
            return new Complex(c1.re * c2.re - c1.im * c2.im, c1.re * c2.im + c1.im * c2.re);
        }

        public static Complex operator /(Complex c, double d)
        {
            return new Complex(c.re / d, c.im / d);
        }

        /// <summary>
        /// Multiplies by the conjugate of c2 and divides by |c2|^2. For example, (1,2)/(3,4) has
        /// denominator 25 and gives (11/25, 2/25). A zero c2 makes the denominator zero, so the
        /// parts come out as NaN or infinity rather than raising an exception.
        /// </summary>
        public static Complex operator /(Complex c1, Complex c2)
        {
            double denominator = c2.re * c2.re + c2.im * c2.im;
            return new Complex((c1.re * c2.re + c1.im * c2.im) / denominator, (c2.re * c1.im - c1.re * c2.im) / denominator);
        }

        public static Complex Conj(Complex z)
        {
            return new Complex(z.re, -z.im);
        }

        /// <summary>
        /// The angle from Math.Atan2 lies in [-π, π] and becomes a Complex with zero imaginary part
        /// through the implicit conversion.
        /// </summary>
        public static Complex Arg(Complex z)
        {
            return Math.Atan2(z.im, z.re);
        }

        public static double Abs(Complex z)
        {
            return Math.Sqrt(z.re * z.re + z.im * z.im);
        }

        public static Complex Exp(Complex z)
        {
            double factor = Math.Exp(z.re);
            return new Complex(factor * Math.Cos(z.im), factor * Math.Sin(z.im));
        }

        /// <summary>
        /// Gives the principal logarithm. The real part, ln|z|, is computed as half the log of
        /// |z|^2, which avoids a square root, and the imaginary part is the Atan2 angle. A zero
        /// input gives a real part of negative infinity.
        /// </summary>
        public static Complex Log(Complex z)
        {
            return new Complex(0.5 * Math.Log(z.re * z.re + z.im * z.im), Math.Atan2(z.im, z.re));
        }

        /// <summary>
        /// Computes a^x as exp(x·log a), so the result follows the principal branch of Log.
        /// </summary>
        public static Complex Pow(Complex a, double x)
        {
            return Exp(Log(a) * x);
        }

        public static Complex Pow(Complex a, Complex z)
        {
            return Exp(Log(a) * z);
        }

        /// <summary>
        /// A non-real z gets a real part of sqrt((|z|+re)/2) and an imaginary part of im/(2·real);
        /// for example, (3,4) gives |z|=5 and the root (2,1). Real inputs are split by sign, so -4
        /// gives (0, 2).
        /// </summary>
        public static Complex Sqrt(Complex z)
        {
            if (z.im != 0d)
            {
                double real = Math.Sqrt(0.5 * (Abs(z) + z.re));
                return new Complex(real, 0.5 * z.im / real);
            }
            if (z.re >= 0d)
                return new Complex(Math.Sqrt(z.re), 0d);
            return new Complex(0d, Math.Sqrt(-z.re));
        }

        public static Complex Sin(Complex z)
        {
            return new Complex(Math.Sin(z.re) * Math.Cosh(z.im), Math.Cos(z.re) * Math.Sinh(z.im));
        }

        public static Complex Cos(Complex z)
        {
            return new Complex(Math.Cos(z.re) * Math.Cosh(z.im), -Math.Sin(z.re) * Math.Sinh(z.im));
        }

        /// <summary>
        /// Uses tan z = (sin 2x + i·sinh 2y)/(cos 2x + cosh 2y), where x and y are the real and
        /// imaginary parts.
        /// </summary>
        public static Complex Tan(Complex z)
        {
            double twiceRe = 2d * z.re;
            double twiceIm = 2d * z.im;
            double denominator = Math.Cos(twiceRe) + Math.Cosh(twiceIm);
            return new Complex(Math.Sin(twiceRe) / denominator, Math.Sinh(twiceIm) / denominator);
        }

        public static Complex Sinh(Complex z)
        {
            return new Complex(Math.Sinh(z.re) * Math.Cos(z.im), Math.Cosh(z.re) * Math.Sin(z.im));
        }

        public static Complex Cosh(Complex z)
        {
            return new Complex(Math.Cosh(z.re) * Math.Cos(z.im), Math.Sinh(z.re) * Math.Sin(z.im));
        }

        /// <summary>
        /// Uses tanh z = (sinh 2x + i·sin 2y)/(cosh 2x + cos 2y).
        /// </summary>
        public static Complex Tanh(Complex z)
        {
            double twiceRe = 2d * z.re;
            double twiceIm = 2d * z.im;
            double denominator = Math.Cosh(twiceRe) + Math.Cos(twiceIm);
            return new Complex(Math.Sinh(twiceRe) / denominator, Math.Sin(twiceIm) / denominator);
        }

        public override string ToString()
        {
            // Because the test is negated, a NaN imaginary part also takes this branch. The branch
            // passes -im, so a non-negative magnitude is formatted.
            if (!(im >= 0d))
            {
                return string.Format(CultureInfo.InvariantCulture, "KAB7ADAAfQAgAC0AIAB7ADEAfQBpACkA", re, -im);
            }
            return string.Format(CultureInfo.InvariantCulture, "", re, im);
        }
    }
}
