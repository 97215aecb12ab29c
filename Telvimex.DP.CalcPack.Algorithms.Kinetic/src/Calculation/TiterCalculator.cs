/*
 * Turns a Ct or similar input value into a titer with one of several formulas whose six
 * coefficients A to F come from one column of a quantification parameter matrix.
 * IsValidParameterConfiguration tells whether the loaded coefficients suit a given TiterMethod,
 * and each formula method then evaluates its own curve, most of them as a power of 10. Rcm2
 * differs in that it wraps the coefficients and the Ct in an Rcm2Function, hands it to
 * RootFinding.OptimumSearch and uses the result as the exponent.
 */
using System;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation
{
    public class TiterCalculator
    {
        /// <summary>
        /// Leaves all coefficients at 0.0, which passes the NaN checks for the polynomial, bump and
        /// snake methods but fails every greater-than-zero check.
        /// </summary>
        public TiterCalculator() {}


        /// <summary>
        /// Reads rows 0 to 5 of column columnIndex into A to F, so the matrix needs at least six
        /// rows, each longer than columnIndex.
        /// </summary>
        public TiterCalculator(double[][] quantificationParameterMatrix, int columnIndex)
        {
            this.coefficientA = quantificationParameterMatrix[0][columnIndex];
            this.coefficientB = quantificationParameterMatrix[1][columnIndex];
            this.coefficientC = quantificationParameterMatrix[2][columnIndex];
            this.coefficientD = quantificationParameterMatrix[3][columnIndex];
            this.coefficientE = quantificationParameterMatrix[4][columnIndex];
            this.coefficientF = quantificationParameterMatrix[5][columnIndex];
        }


        /// <summary>
        /// Single and dual channel variants of a method share the same test; None and any value not
        /// listed return false.
        /// </summary>
        public bool IsValidParameterConfiguration(GlobalParameters.TiterMethod method)
        {
            switch (method)
            {
                    case GlobalParameters.TiterMethod.SingleChannelPolynomial:
                    case GlobalParameters.TiterMethod.DualChannelPolynomial:
                    case GlobalParameters.TiterMethod.SingleChannelBump:
                    case GlobalParameters.TiterMethod.DualChannelBump:
                    case GlobalParameters.TiterMethod.SingleChannelSnake:
                    case GlobalParameters.TiterMethod.DualChannelSnake:
                        // These formulas use all six coefficients, so each must be a number; zero
                        // is allowed.
                        return !double.IsNaN(this.coefficientA) && !double.IsNaN(this.coefficientB) && !double.IsNaN(this.coefficientC)
                               && !double.IsNaN(this.coefficientD) && !double.IsNaN(this.coefficientE) && !double.IsNaN(this.coefficientF);

                    case GlobalParameters.TiterMethod.SingleChannelOneParameter:
                    case GlobalParameters.TiterMethod.DualChannelOneParameter:
                    case GlobalParameters.TiterMethod.SingleChannelDirect:
                    case GlobalParameters.TiterMethod.DualChannelDirect:
                        return this.coefficientA > 0;

                    case GlobalParameters.TiterMethod.SingleChannelTwoParameter:
                    case GlobalParameters.TiterMethod.DualChannelTwoParameter:
                        return this.coefficientB > 0;

                    case GlobalParameters.TiterMethod.SingleChannelRcm2:
                    case GlobalParameters.TiterMethod.DualChannelRcm2:
                        return this.coefficientC > 0 && this.coefficientD > 0;
            }

            return false;
        }


        /// <summary>
        /// Halves A for each cycle: with A = 1e6 and ct = 20 the result is 1e6 / 1048576, about
        /// 0.954.
        /// </summary>
        public double OneParameterFunction(double ct)
        {
            return this.coefficientA*Math.Pow(2.0, -ct);
        }


        /// <summary>
        /// Same form as OneParameterFunction with a growth factor of 1 + B per cycle; B = 1 gives
        /// the same result.
        /// </summary>
        public double TwoParameter(double ct)
        {
            return this.coefficientA*Math.Pow(1.0 + this.coefficientB, -ct);
        }


        public double NegativePolynomial(double ct)
        {
            // Fifth-degree polynomial in ct written out term by term; the titer is 10 to its
            // negated value, so A = -6 with all other coefficients 0 gives 1e6.
            double exponent = -(this.coefficientA + this.coefficientB*ct + this.coefficientC*ct*ct
                                + this.coefficientD*ct*ct*ct
                                + this.coefficientE*ct*ct*ct*ct
                                + this.coefficientF*ct*ct*ct*ct*ct);
            return Math.Pow(10.0, exponent);
        }


        public double PositivePolynomial(double ct)
        {
            // Same polynomial without the negation; A = 6 with the rest 0 also gives 1e6.
            double exponent = this.coefficientA + this.coefficientB*ct + this.coefficientC*ct*ct
                              + this.coefficientD*ct*ct*ct
                              + this.coefficientE*ct*ct*ct*ct
                              + this.coefficientF*ct*ct*ct*ct*ct;
            return Math.Pow(10.0, exponent);
        }


        public double Rcm2(double ct)
        {
            Rcm2Function function = new Rcm2Function
                {
                    A = this.coefficientA,
                    B = this.coefficientB,
                    C = this.coefficientC,
                    D = this.coefficientD,
                    Ct = ct
                };

            // The search range is fixed at 0 to 15, and the returned value is used as a base-10
            // exponent.
            var exponent = RootFinding.OptimumSearch(function, 0, 15);
            return Math.Pow(10, exponent);
        }


        /// <summary>
        /// Takes an exponent rather than a cycle number, matching the Direct methods, and scales e
        /// to that power by A.
        /// </summary>
        public double DirectExponential(double exponent)
        {
            return this.coefficientA * Math.Exp(exponent);
        }


        public double BumpFunction(double x)
        {
            // The exponent is a quadratic in x plus a Gaussian bump of height D centred at E with
            // width F; far from E the bump term fades and only the quadratic remains.
            double exponent = this.coefficientA + this.coefficientB*x + this.coefficientC*x*x
                              + this.coefficientD*Math.Exp(-Math.Pow((x - this.coefficientE)/this.coefficientF, 2));
            return Math.Pow(10.0, exponent);
        }


        public double SnakeFunction(double x)
        {
            // As in BumpFunction, but the Gaussian term is multiplied by (x - E), so it is zero at
            // E and has opposite signs on either side.
            double exponent = this.coefficientA + this.coefficientB*x + this.coefficientC*x*x
                              + this.coefficientD*(x - this.coefficientE)*Math.Exp(-Math.Pow((x - this.coefficientE)/this.coefficientF, 2));
            return Math.Pow(10.0, exponent);
        }

        #region members

        private readonly double coefficientA;
        private readonly double coefficientB;
        private readonly double coefficientC;
        private readonly double coefficientD;
        private readonly double coefficientE;
        private readonly double coefficientF;

        #endregion
    }

    /// <summary>
    /// Minimal base for a function of one variable, through which Rcm2Function is passed to the
    /// search.
    /// </summary>
    public abstract class ParametrizedFunction
    {
        public abstract double Value(double x);
    }

    internal class Rcm2Function : ParametrizedFunction
    {
        internal double A { get; set; }
        internal double B { get; set; }
        internal double C { get; set; }
        internal double D { get; set; }
        internal double Ct { get; set; }

        public override double Value(double x)
        {
            // factor is sinh(C * x + D), written out with Math.Exp, divided by 1 plus Misc.Square
            // of the same argument.
            var factor = (Math.Exp(this.C * x + this.D) - Math.Exp(-(this.C * x + this.D))) / 2.0 / (1.0 + Misc.Square(this.C * x + this.D));

            // Subtracting Ct makes the value zero exactly where A + B * factor equals Ct.
            return this.A + this.B*factor - this.Ct;
        }
    }
}
