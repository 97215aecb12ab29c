using System;

namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
    /// <summary>
    /// Evaluates a curve made of a linear baseline and the product of two logistic steps.
    /// </summary>
    public class DoubleSigmoidFunction
    {
        /// <summary>
        /// Evaluates a function containing an ordered array of coefficients. They
        /// are, in order: a, b, c, d, e, f, g, where a is the lower baseline; b is
        /// the slope, normally positive; c, sign determines the direction, though
        /// normally positive to indicate an ELK; d affects the sharpness of the 
        /// transition; e is the curve's halfway point; f affects the sharpness of the
        /// transition and g is the curve's halfway point.
        /// 
        /// Equation: a + b * x + c / ((1 + exp(-d(x - e)))*(1 + exp(-f(x - g))))
        /// </summary>
        /// <param name="coefficients">Array of coefficients, exactly 7 elements long.</param>
        /// <param name="jacobian">Receives the partial derivatives when not null.</param>
        /// <param name="miscData">The measured values, taken at x = 1, 2, 3, ...</param>
        /// <returns>The curve minus the measured values.</returns>
        public double[] DoubleSigmoid(
            ref double[] coefficients,
            ref double[][] jacobian, object miscData)
        {
            double[] yvals = (double[])miscData;
            int length = yvals.Length;
            double a, b, c, d, e, f, g;
            double exp1OfParameters;
            double exp2OfParameters;
            double denominator;
            double xValue;

            // The clamps write back into the caller's array through ref, so the solver's next step
            // continues from the clamped values, not the values it proposed.
            if (coefficients[2] < 0)
            {
                // Holding c at zero or above keeps the step amplitude non-negative, so the curve
                // can only rise through the transitions.
                coefficients[2] = 0;
            }
            // Capping both steepness values at magnitude 9 stops a single step becoming a
            // near-vertical jump between two neighbouring integer x values.
            if (coefficients[3] < -9)
            {
                coefficients[3] = -9;
            }
            if (coefficients[3] > 9)
            {
                coefficients[3] = 9;
            }
            // The midpoints e and g are kept within ±100, a range that covers the x values
            // 1..length this method uses.
            if (coefficients[4] < -100)
            {
                coefficients[4] = -100;
            }
            if (coefficients[4] > 100)
            {
                coefficients[4] = 100;
            }
            if (coefficients[5] < -9)
            {
                coefficients[5] = -9;
            }
            if (coefficients[5] > 9)
            {
                coefficients[5] = 9;
            }
            if (coefficients[6] < -100)
            {
                coefficients[6] = -100;
            }
            if (coefficients[6] > 100)
            {
                coefficients[6] = 100;
            }
            a = coefficients[0];
            b = coefficients[1];
            c = coefficients[2];
            d = coefficients[3];
            e = coefficients[4];
            f = coefficients[5];
            g = coefficients[6];
            double[] returnValues = new double[length];

            for (int i = 0; i < length; i++)
            {
                // x starts at 1, not 0, so the value at index i is the measurement taken at x = i
                // + 1.
                xValue = i + 1;
                exp1OfParameters = SpecialFunction.Exp(-d * (xValue - e));
                exp2OfParameters = SpecialFunction.Exp(-f * (xValue - g));
                denominator = (1 + exp1OfParameters) * (1 + exp2OfParameters);
                returnValues[i] = (a + b * xValue + c / (denominator));
                if (jacobian != null)
                {
                    jacobian[i][0] = 1;
                    jacobian[i][1] = xValue;
                    // Each Jacobian row holds the partial derivative of the curve with respect to
                    // a, b, c, d, e, f, g in that order, matching the coefficient order.
                    jacobian[i][2] = 1 / denominator;
                    // With E1 = exp(-d(x-e)), d/dd of 1/(1+E1) is (x-e)E1/(1+E1)^2. The extra
                    // (1+E1) factor here, combined with the product in the denominator, gives that
                    // square.
                    jacobian[i][3] = c * (xValue - e) * exp1OfParameters / ((1 + exp1OfParameters) * denominator);
                    // The derivative with respect to e has the same shape as the one for d, with
                    // (x-e) replaced by -d.
                    jacobian[i][4] = -c * d * exp1OfParameters / (denominator * (1 + exp1OfParameters));
                    jacobian[i][5] = c * (xValue - g) * exp2OfParameters / (denominator * (1 + exp2OfParameters));
                    jacobian[i][6] = -c * f * exp2OfParameters / (denominator * (1 + exp2OfParameters));
                }
                // The measurement is subtracted only after the Jacobian row is filled, because the
                // Jacobian belongs to the curve alone.
                returnValues[i] -= yvals[i];
            }
            return returnValues;
        }

        /// <summary>
        /// Evaluates a function containing an ordered array of coefficients. They
        /// are, in order: a, b, c, d, e, f, g, where a is the lower baseline; b is
        /// the slope, normally positive; c, sign determines the direction, though
        /// normally positive to indicate an ELK; d affects the sharpness of the
        /// transition; e is the curve's halfway point; f affects the sharpness of the
        /// transition and g is the curve's halfway point.
        /// 
        /// Equation: a + b * x + c / ((1 + exp(-d(x - e)))*(1 + exp(-f(x - g))))
        /// </summary>
        /// <param name="coefficients">Array of coefficients, exactly 7 elements long.</param>
        /// <param name="jacobian">Receives the partial derivatives when not null.</param>
        /// <param name="miscData">The measured values together with their x values.</param>
        /// <returns>The curve minus the measured values.</returns>
        public double[] DoubleSigmoidWithX(
            ref double[] coefficients,
            ref double[][] jacobian, object miscData)
        {
            // fixedVector holds the measured y values and freeVector holds their x values. Both
            // are indexed over the length of the y vector, so xvals must be at least that long.
            VectorPair pairOfValues = (VectorPair)miscData;
            double[] yvals = pairOfValues.fixedVector;
            double[] xvals = pairOfValues.freeVector;
            int length = yvals.Length;
            double a, b, c, d, e, f, g;
            double exp1OfParameters;
            double exp2OfParameters;
            double denominator;
            double xValue;

            if (coefficients[2] < 0)
            {
                coefficients[2] = 0;
            }
            // With arbitrary x values the steepness bounds here are far tighter than in the
            // integer-x overload, [-1, 1.1] instead of [-9, 9], and e and g are not clamped.
            if (coefficients[3] < -1)
            {
                coefficients[3] = -1;
            }
            if (coefficients[3] > 1.1)
            {
                coefficients[3] = 1.1;
            }
            if (coefficients[5] < -1)
            {
                coefficients[5] = -1;
            }
            if (coefficients[5] > 1.1)
            {
                coefficients[5] = 1.1;
            }
            a = coefficients[0];
            b = coefficients[1];
            c = coefficients[2];
            d = coefficients[3];
            e = coefficients[4];
            f = coefficients[5];
            g = coefficients[6];
            double[] returnValues = new double[length];

            for (int i = 0; i < length; i++)
            {
                xValue = xvals[i];
                exp1OfParameters = SpecialFunction.Exp(-d * (xValue - e));
                exp2OfParameters = SpecialFunction.Exp(-f * (xValue - g));
                denominator = (1 + exp1OfParameters) * (1 + exp2OfParameters);
                returnValues[i] = (a + b * xValue + c / (denominator));
                if (jacobian != null)
                {
                    jacobian[i][0] = 1.0d;
                    jacobian[i][1] = xValue;
                    jacobian[i][2] = 1 / denominator;
                    jacobian[i][3] = c * (xValue - e) * exp1OfParameters / ((1.0d + exp1OfParameters) * denominator);
                    jacobian[i][4] = -c * d * exp1OfParameters / (denominator * (1.0d + exp1OfParameters));
                    jacobian[i][5] = c * (xValue - g) * exp2OfParameters / (denominator * (1.0d + exp2OfParameters));
                    jacobian[i][6] = -c * f * exp2OfParameters / (denominator * (1.0d + exp2OfParameters));
                }
                returnValues[i] -= yvals[i];
            }
            return returnValues;
        }
        /// <summary>
        /// Evaluates a function containing an ordered array of coefficients
        /// as demonstrated in the equation below for the x value.</summary>
        /// <param name="x">double value of x</param>
        /// <param name="coefficients">Array of coefficients.</param>
        /// <returns>The value of the curve at x.</returns>
        /// <remarks>a + b * x + (c/((1 + e^-d * (x-e)) * (1 + e^-f * (x-k))))
        /// </remarks>
        public double DoubleSigmoid(double x, double[] coefficients)
        {
            double a, b, c, d, e, f, k;
            a = coefficients[0];
            b = coefficients[1];
            c = coefficients[2];
            d = coefficients[3];
            e = coefficients[4];
            f = coefficients[5];
            k = coefficients[6];
            return a + b * x + (c / ((1 + SpecialFunction.Exp(-d * (x - e))) * (1 + SpecialFunction.Exp(-f * (x - k)))));
        }

        /// <summary>
        /// miscValues is ignored; this overload only matches a callback signature that carries
        /// extra data.
        /// </summary>
        public double DoubleSigmoid(double x, double[] coefficients, object miscValues)
        {
            return DoubleSigmoid(x, coefficients);
        }

        /// <summary>
        /// Evaluates the curve at x = 1, 2, ..., length.
        /// </summary>
        /// <param name="coefficients">Array of coefficients, exactly 7 elements long.</param>
        /// <param name="length">Number of points to evaluate.</param>
        /// <returns>An array of doubles holding the curve evaluated at x = i + 1 for i = [0 -> length).</returns>
        public double[] DoubleSigmoid(double[] coefficients, int length)
        {
            double[] returnvector = new double[length];
            for (int i = 0; i < length; i++)
            {
                // Evaluates the same points as the integer-x residual overload, so the output
                // lines up index for index with its measured array.
                returnvector[i] = DoubleSigmoid(i + 1, coefficients);
            }
            return returnvector;
        }

        /// <summary>
        /// Evaluates the sigmoid part of the curve, c/((1 + e^-d * (x-e)) * (1 + e^-f * (x-g))),
        /// without the linear baseline, and subtracts the optional eighth coefficient minus 1.
        /// </summary>
        public double DoubleSigmoidBaselineSubtraction(double x, object coefficientObject)
        {
            double[] coefficients = (double[])coefficientObject;
            double a, b, c, d, e, f, g = 1;
            a = coefficients[0];
            // Coefficient 1, the slope, is read and discarded. The local names below are shifted
            // by one place, so b holds the amplitude, c and d the first step, and e and f the
            // second.
            _ = coefficients[1];
            b = coefficients[2];
            c = coefficients[3];
            d = coefficients[4];
            e = coefficients[5];
            f = coefficients[6];
            // The optional eighth coefficient defaults to 1, which makes the offset g - 1 zero.
            // For example, 1.2 shifts the result down by 0.2.
            if (coefficients.Length > 7)
                g = coefficients[7];
            double returnValue = b / ((1 + SpecialFunction.Exp(-c * (x - d))) * (1 + SpecialFunction.Exp(-e * (x - f))));
            returnValue -= g - 1;
            return returnValue;
        }

        public static double DoubleSigmoidBaselineDivision(double x, object coefficientObject)
        {
            double[] coefficients = (double[])coefficientObject;
            double a, b, c, d, e, f, g, h;
            a = coefficients[0];
            b = coefficients[1];
            c = coefficients[2];
            d = coefficients[3];
            e = coefficients[4];
            f = coefficients[5];
            g = coefficients[6];
            h = 0;
            if (coefficients.Length > 7)
                h = coefficients[7];
            double returnValue = a + b * x + (c / ((1 + SpecialFunction.Exp(-d * (x - e))) * (1 + SpecialFunction.Exp(-f * (x - g)))));
            // A starting level of 1 or more is divided out, so a curve starting near a = 2 starts
            // near 1. A smaller starting level is shifted up by 1 - a instead; for a = 0.4 that
            // adds 0.6. Either way the lower baseline ends up near 1.
            if (a >= 1)
                returnValue /= a;
            else
                returnValue += (1 - a);
            // Here the optional eighth coefficient defaults to 0 and is subtracted directly,
            // unlike the g - 1 offset in the other baseline methods.
            returnValue -= h;
            return returnValue;
        }
        public double DoubleSigmoidSubtractionWithDivision(double x, object coefficientObject)
        {
            double[] coefficients = (double[])coefficientObject;
            double a, c, d, e, f, g, h = 1;
            a = coefficients[0];
            c = coefficients[2];
            d = coefficients[3];
            e = coefficients[4];
            f = coefficients[5];
            g = coefficients[6];
            if (coefficients.Length > 7)
                h = coefficients[7];
            // Only the amplitude is scaled by a. The baseline terms a and b * x are left out
            // entirely.
            double returnValue = c / ((1 + SpecialFunction.Exp(-d * (x - e))) * (1 + SpecialFunction.Exp(-f * (x - g))));
            // When a is below 1 there is no division and no shift, so the amplitude stays in the
            // original units.
            if (a >= 1)
                returnValue /= a;
            // With no eighth coefficient, h is 1 and this subtracts nothing.
            returnValue -= h - 1;
            return returnValue;
        }

        //First and second derivatives to be used to calculate curvature at all x values.
        //Curvature = g''(x)/(1+g'(x)^2)^1.5.

        /// <summary>
        /// Calculates the curvature at x of the product of the two logistic steps
        /// 1/((1 + e^-d * (x-e)) * (1 + e^-f * (x-g))).
        /// </summary>
        /// <param name="x">The X value at which the curvature is calculated.</param>
        /// <param name="coefficientObject">Array of the 7 coefficients; d, e, f and g are used.</param>
        /// <returns>Returns a double value of the curvature.</returns>
        public double DoubleSigmoidCurvatureCalculation(double x, object coefficientObject)
        {
            double[] coefficients = (double[])coefficientObject;
            double d, e, f, g;
            d = coefficients[3];
            e = coefficients[4];
            f = coefficients[5];
            g = coefficients[6];

            // As exp(-d(x-e)) grows large, each denominator grows with it and the step terms tend
            // to zero rather than dividing by zero.
            double firstExp = SpecialFunction.Exp(-d * (x - e));
            double firstDenominator = firstExp + 1;
            double secondExp = SpecialFunction.Exp(-f * (x - g));
            double secondDenominator = secondExp + 1;

            // This is the product rule applied to the two steps. Each step 1/(1+E) has derivative
            // k*E/(1+E)^2, where k is its steepness.
            double firstDerivative = f * secondExp / (firstDenominator * secondDenominator * secondDenominator)
                + d * firstExp / (firstDenominator * firstDenominator * secondDenominator);
            // The second derivative of each step, 2k²E²/(1+E)³ - k²E/(1+E)², is multiplied by the
            // other step. The middle term is twice the product of the two first derivatives.
            double secondDerivative = (2 * d * d * firstExp * firstExp / (firstDenominator * firstDenominator * firstDenominator) - d * d * firstExp / (firstDenominator * firstDenominator)) / secondDenominator
                + 2 * d * f * firstExp * secondExp / (firstDenominator * firstDenominator * secondDenominator * secondDenominator)
                + (2 * f * f * secondExp * secondExp / (secondDenominator * secondDenominator * secondDenominator) - f * f * secondExp / (secondDenominator * secondDenominator)) / firstDenominator;

            // The curvature is taken of the unit-amplitude step product, without c and without the
            // linear baseline. Its value therefore does not change with the fitted amplitude.
            return secondDerivative / Math.Pow(1 + firstDerivative * firstDerivative, 1.5);
        }

        /// <summary>
        /// Calculates the second derivative at x of the product of the two logistic steps
        /// 1/((1 + e^-d * (x-e)) * (1 + e^-f * (x-g))).
        /// </summary>
        /// <param name="x">The X value at which the derivative is calculated.</param>
        /// <param name="coefficientObject">Array of the 7 coefficients; d, e, f and g are used.</param>
        /// <returns>Returns a double value of g''(x).</returns>
        public static double DoubleSigmoidSecondDerivativeCalculation(double x, object coefficientObject)
        {
            double[] coefficients = (double[])coefficientObject;
            double d, e, f, g;
            d = coefficients[3];
            e = coefficients[4];
            f = coefficients[5];
            g = coefficients[6];

            double firstExp = SpecialFunction.Exp(-d * (x - e));
            double firstDenominator = firstExp + 1;
            double secondExp = SpecialFunction.Exp(-f * (x - g));
            double secondDenominator = secondExp + 1;

            // This is the same expression as the second derivative inside the curvature method and
            // must be kept in step with it.
            return (2 * d * d * firstExp * firstExp / (firstDenominator * firstDenominator * firstDenominator) - d * d * firstExp / (firstDenominator * firstDenominator)) / secondDenominator
                + 2 * d * f * firstExp * secondExp / (firstDenominator * firstDenominator * secondDenominator * secondDenominator)
                + (2 * f * f * secondExp * secondExp / (secondDenominator * secondDenominator * secondDenominator) - f * f * secondExp / (secondDenominator * secondDenominator)) / firstDenominator;
        }

        /// <summary>
        /// Calculates the first derivative at x of the curve without its constant baseline:
        /// b * x + c/((1 + e^-d * (x-e)) * (1 + e^-f * (x-g))).
        /// </summary>
        /// <param name="x">The X value at which the derivative is calculated.</param>
        /// <param name="coefficientObject">Array of the 7 coefficients; b to g are used.</param>
        /// <returns>Returns a double value of g'(x).</returns>
        public static double DoubleSigmoidFirstDerivativeCalculation(double x, object coefficientObject)
        {
            double[] coefficients = (double[])coefficientObject;
            double b, c, d, e, f, g;
            b = coefficients[1];
            c = coefficients[2];
            d = coefficients[3];
            e = coefficients[4];
            f = coefficients[5];
            g = coefficients[6];

            double firstExp = SpecialFunction.Exp(-d * (x - e));
            double firstDenominator = firstExp + 1;
            double secondExp = SpecialFunction.Exp(-f * (x - g));
            double secondDenominator = secondExp + 1;

            // Unlike the curvature and second-derivative methods, this includes the slope b and
            // scales both step terms by the amplitude c.
            return b + firstExp * c * d / (firstDenominator * firstDenominator * secondDenominator)
                + secondExp * c * f / (firstDenominator * secondDenominator * secondDenominator);
        }
    }

    /// <summary>
    /// Exposes the seven-coefficient curve as a single-argument function over a fixed coefficient
    /// array.
    /// </summary>
    public class DSWrapper : FunctionWrapper
    {
        public DSWrapper(double[] coefficients)
            : base(coefficients) { }

        public override double Evaluate(double x)
        {
            // This evaluates the same expression as DoubleSigmoid(x, coefficients), with no
            // clamping of the coefficients.
            return coefficients[0] + coefficients[1] * x + coefficients[2] / ((1 + SpecialFunction.Exp(-coefficients[3] * (x - coefficients[4]))) * (1 + SpecialFunction.Exp(-coefficients[5] * (x - coefficients[6]))));
        }
    }
}
