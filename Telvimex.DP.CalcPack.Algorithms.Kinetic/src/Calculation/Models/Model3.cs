/*
 * Models a two-phase curve: a linear baseline P1 + |P1|·P2·x plus two logistic rises scaled by
 * |P1|, the first with amplitude P3, rate P4 and center P5, the second with amplitude P8, rate P6
 * and center P7, minus a step term P11·StepValue(x). Initialize seeds the two centers from
 * weighted center-of-gravity sums and the two amplitudes from regressions on the residual left
 * after the baseline. It then turns amplitudes and step size into fractions of |P1|, and
 * Projection keeps the parameters in range after that. Value, its x-derivatives and the parameter
 * gradient in Derivatives all evaluate this one formula. Each CtMethod override writes two cycle
 * values, Ct1 for the P3/P4/P5 phase and Ct2 for the P8/P6/P7 phase, most of them found by
 * OptimumSearch over the valid cycle range.
 */
using System;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models
{
    /// <summary>
    /// Model3 
    /// </summary>
    public class Model3 : ModelBase
    {
        /// <summary>
        /// Adds eight parameters to the count the base constructor sets up; the formulas below use
        /// P1 to P8 and P11.
        /// </summary>
        public Model3(Interface.Input input, Interface.Output output, ModelList container) : base(input, output, container)
        {
            NumberOfParameters += 8;
            Id = 3;
        }
        /// <summary>
        /// Generic Value method updated for Model 3
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double Value(double x)
        {
            // P1 times (1 + sign(P1)·S) equals P1 + |P1|·S, so all growth terms are relative to
            // the baseline level. Example with P1 = 100, P2 = 0, P3 = 0.5, P8 = 0.3 and no step:
            // far past both centers both logistics reach 1, so the value is 100·(1 + 0.8) = 180.
            return P1 * (1 + Math.Sign(P1) * (P2 * x + P3 / (1 + Math.Exp(P4 * (P5 - x))) +
                                              P8 / (1 + Math.Exp(P6 * (P7 - x))) - P11 * StepValue(x)));
        }
        /// <summary>
        ///  Generic StepCorrectedValue method updated for Model 3
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double StepCorrectedValue(double x)
        {
            // Same as Value without the P11 step term, so it shows the curve as if no step had
            // been applied.
            return P1 * (1 + Math.Sign(P1) * (P2 * x + P3 / (1 + Math.Exp(P4 * (P5 - x))) +
                                              P8 / (1 + Math.Exp(P6 * (P7 - x)))));
        }
        /// <summary>
        ///  Generic SideEffectCorrectedValue method updated for Model 3
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double SideEffectCorrectedValue(double x)
        {
            // Keeps only the baseline and the first logistic phase; both the second phase (P8) and
            // the step term are dropped.
            return P1 * (1 + Math.Sign(P1) * (P2 * x + P3 / (1 + Math.Exp(P4 * (P5 - x)))));
        }
        /// <summary>
        ///  SimpleDerivativeX
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double SimpleDerivativeX(double x)
        {
            double p1 = P1;
            double p3 = P3;
            double p4 = P4;
            double p5 = P5;
            double p6 = P6;
            double p7 = P7;
            double p8 = P8;

            // Derivative of P3/(1+exp(P4(P5−x))) with numerator and denominator multiplied by
            // exp(2·P4·x), giving P3·P4·exp(P4(P5+x))/(exp(P4·P5)+exp(P4·x))².
            double simplefirst1 =
                p3 * p4 * Math.Exp(p4 * (p5 + x)) / (Misc.Square(Math.Exp(p4 * p5) + Math.Exp(p4 * x)));
            double simplefirst2 =
                p6 * p8 * Math.Exp(p6 * (p7 + x)) / (Misc.Square(Math.Exp(p6 * p7) + Math.Exp(p6 * x)));
            // Sum of the two logistic slopes scaled by |P1|; the baseline slope and the step are
            // left out here and DerivativeX adds the baseline slope.
            return Math.Abs(p1) * (simplefirst1 + simplefirst2);
        }
        /// <summary>
        ///  DerivativeX
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double DerivativeX(double x)
        {
            double p1 = P1;
            double p2 = P2;
            double simple1 = SimpleDerivativeX(x);
            // The full x-slope: both logistic slopes plus the constant baseline slope |P1|·P2. The
            // step term contributes nothing.
            return simple1 + Math.Abs(p1) * p2;
        }
        /// <summary>
        ///  SecondDerivativeX
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double SecondDerivativeX(double x)
        {

            double p1 = P1;
            double p3 = Parameters[3];
            double p4 = Parameters[4];
            double p5 = P5;
            double p6 = Parameters[6];
            double p7 = P7;
            double p8 = Parameters[8];
            // With E = exp(P4·P5) and X = exp(P4·x), the first logistic's slope is
            // P3·P4·E·X/(E+X)², and its second derivative works out to that slope·P4 times
            // (E−X)/(E+X).
            double esp1 = Math.Exp(p4 * p5);
            double esp2 = Math.Exp(p6 * p7);
            double exc1 = Math.Exp(p4 * x);
            double exc2 = Math.Exp(p6 * x);
            double rec1 = 1 / (esp1 + exc1);
            double rec2 = 1 / (esp2 + exc2);
            double second1 = esp1 * exc1 * p3 * p4 * p4 * rec1 * rec1;
            // Writing (E−X)/(E+X) as 2E/(E+X) − 1 splits each phase into first − second. The
            // result is zero at the center, where E = X, and changes sign there.
            double first1 = 2 * second1 * esp1 * rec1;
            double second2 = esp2 * exc2 * p8 * p6 * p6 * rec2 * rec2;
            double first2 = 2 * second2 * esp2 * rec2;
            return Math.Abs(p1) * (first1 - second1 + first2 - second2);
        }
        /// <summary>
        ///  Derivatives
        /// </summary>
        /// <param name="x">Actual cycle number.</param>
        /// <returns>Vector of derivatives as G(X).</returns>
        public override double[] Derivatives(double x)
        {
            double p1 = P1;
            double p3 = Parameters[3];
            double p4 = Parameters[4];
            double p5 = P5;
            double p6 = Parameters[6];
            double p7 = P7;
            double p8 = Parameters[8];
            // Gradient with respect to the fit parameters: vector[k−1] holds the partial
            // derivative by Pk. For example vector[1] = |P1|·x is the derivative by the baseline
            // slope P2.
            double[] vector = new double[11];
            double p1Abs = Math.Abs(p1);
            double exp1P45 = Math.Exp(p4 * p5);
            double exp7P67 = Math.Exp(p6 * p7);
            double exp1P4X = Math.Exp(p4 * x);
            double exp7P6X = Math.Exp(p6 * x);
            double squareExp1 = 1 / Misc.Square(exp1P45 + exp1P4X);
            double squareExp2 = 1 / Misc.Square(exp7P67 + exp7P6X);

            // The model is P1·(1 + sign(P1)·S), so its derivative by P1 is 1 + sign(P1)·S, which
            // equals Value/P1 for a nonzero P1.
            vector[0] = Value(x) / p1;
            vector[1] = p1Abs * x;
            // exp1P45/exp1P4X equals exp(P4(P5−x)), so this is |P1| times the first logistic, the
            // derivative by P3.
            vector[2] = p1Abs * 1 / (1 + (exp1P45 / exp1P4X));
            // Derivative by P4: the first logistic's derivative in its exponent, times (P5−x). The
            // E·X/(E+X)² factor is the same squared-logistic term used in SimpleDerivativeX.
            vector[3] = -p1Abs * p3 * (p5 - x) * exp1P45 * exp1P4X * squareExp1;
            vector[4] = -p1Abs * p3 * p4 * exp1P45 * exp1P4X * squareExp1;
            vector[5] = -p1Abs * p8 * (p7 - x) * exp7P67 * exp7P6X * squareExp2;
            vector[6] = -p1Abs * p8 * p6 * exp7P67 * exp7P6X * squareExp2;
            // Derivative by P8, the second phase's amplitude, which is the second logistic scaled
            // by |P1|.
            vector[7] = p1Abs * 1 / (1 + (exp7P67 / exp7P6X));
            // Slots for P9 and P10 stay zero because those parameters do not appear in this
            // model's formula.
            vector[8] = 0;
            vector[9] = 0;
            // With neither a step cycle nor a reverse step cycle set, the step parameter gets no
            // gradient, so the fit cannot move P11.
            if (Input.GlobalParameters.StepCycle == 0 && Input.GlobalParameters.ReverseStepCycle == 0)
            {
                vector[10] = 0;
            }
            else
            {
                vector[10] = -p1Abs * StepValue(x);
            }
            return vector;
        }

        public override void Initialize()
        {
            double[] b, l, m;
            double center1 = 0;
            double center2 = 0;

            // Initialize initiation parameters
            base.Initialize();
            // The first and last x values are truncated to integers and used as bounds for the
            // centers below.
            int xmin = (int)Input.X[0];
            int xmax = (int)Input.X[Input.NumberOfData - 1];
            int p = 1;
            double wnm1 = 0, wnm2 = 0, wnp1 = 0, wnp2 = 0;

            // Determine values for Center1 and Center2.
            int nup = 2 * xmax / 3;
            // Both windows use integer division and overlap in the middle. With xmax = 40, the
            // lower window takes x ≤ 26 and the upper window takes x ≥ 20.
            int nlow = xmax / 2;
            // The loop visits every data point by index.
            for (int i = 0; i < Input.NumberOfData; ++i)
            {
                if (Input.X[i] <= nup)
                {
                    CentralGravitySumIncrement(p, i, ref wnm1, ref wnm2);
                }
                if (Input.X[i] >= nlow)
                {
                    CentralGravitySumIncrement(p, i, ref wnp1, ref wnp2);
                }
            }

            // Set center1 and center2, adjust borderline cases.
            if (!wnm2.Equals(0))
            {
                center1 = wnm1 / wnm2;
            }
            // Fallback works in integer arithmetic on the point count. With NumberOfData = 40,
            // 2·40/3 = 26, so center1 becomes 25/2 = 12.
            if (wnm2.Equals(0) || center1 < Input.X[0] || center1 > Input.X[2 * Input.NumberOfData / 3 - 1])
            {
                center1 = (2 * Input.NumberOfData / 3 - 1) / 2;
            }
            if (!wnp2.Equals(0))
            {
                center2 = wnp1 / wnp2;
            }
            // The upper window's valid range is from the x at index N/3−1 to the last x. Its
            // integer fallback for N = 40 is (12 + 39)/2 = 25.
            if (wnp2.Equals(0) || center2 < Input.X[Input.NumberOfData / 3 - 1] ||
                center2 > Input.X[Input.NumberOfData - 1])
            {
                center2 = (Input.NumberOfData / 3 - 1 + Input.NumberOfData - 1) / 2;
            }

            // Now determine the center parameter P5
            p = 3;
            double wm = 0;
            double wn = 0;
            int j = 0;
            // Weighted sums with exponent 3 over the points left of the midpoint between center1
            // and center2 give the first phase's center.
            while (j < Input.NumberOfData - 1 && Input.X[j] < (center1 + center2) / 2.0)
            {
                CentralGravitySumIncrement(p, j, ref wm, ref wn);
                j++;
            }
            // The ratio is only trusted when the weight sum is nonzero and at least
            // sqrt(N)·(0.3·OutlierCriterion·YMean)³. Otherwise the center falls back to half the
            // midpoint, (center1+center2)/4.
            if (Math.Abs(wn) >= Math.Sqrt(Input.NumberOfData) * Math.Pow(Input.OutlierCriterion * Input.YMean() * 0.3, p) && wn != 0)
            {
                P5 = wm / wn;
                if (P5 < xmin || P5 > xmax)
                {
                    P5 = (center1 + center2) / 4.0;
                }
            }
            else
            {
                P5 = (center1 + center2) / 4.0;
            }
            // Determine the center parameter P7
            wm = wn = 0;
            // Mirrors the P5 search from the right end, starting at the second-to-last point and
            // going down while x stays right of the midpoint. Its fallback is three quarters of
            // center1+center2.
            for (int i = (Input.NumberOfData - 2); i >= 0 && Input.X[i] > (center1 + center2) / 2.0; i--)
                CentralGravitySumIncrement(p, i, ref wm, ref wn);
            if (!wn.Equals(0))
            {
                P7 = wm / wn;
            }
            if (wn.Equals(0) || P7 < xmin || P7 > xmax)
            {
                P7 = 3.0 * (center1 + center2) / 4.0;
            }
            // Safeguard the edges
            if (P5 < xmin)
            {
                // A center below the first x is moved to three cycles above it, and a center past
                // the last x is moved to three cycles below that x.
                P5 = xmin + 3;
            }
            if (P7 > xmax)
            {
                P7 = xmax - 3;
            }

            // Determine initial slope and intercept, using a single-variable regression
            InitP1P2(out b, out l, out m);

            // Now determine initial amplitude 2, using the upper part of the curve
            int xHigh = xmax;
            P6 = 0.41;
            // The second amplitude is fitted on the upper part of the curve, from halfway between
            // P7 and the last x up to the last x.
            int xLow = (int)((P7 + xmax) / 2.0);
            Misc.ResizeArrays(ref b, ref l, ref m, Input.NumberOfData);
            int r = 0;
            int ii = Input.NumberOfData - 1;
            while (ii >= 0)
            {
                // Points are taken from the last index down. Any point in the window is used, and
                // the first three visited are always used as long as they are not above xHigh, so
                // the regression gets at least three rows when the data allow.
                if ((Input.X[ii] >= xLow || r < 3) && Input.X[ii] <= xHigh)
                {
                    // The regressor is −exp(−0.22·x). The target is the residual after removing
                    // the baseline P1·(1+P2·x), and every row has weight 1.
                    b[r] = -Misc.Exp(-0.22 * Input.X[ii]);
                    l[r] = Input.Y[ii] - P1 * (1 + P2 * Input.X[ii]);
                    m[r] = 1;
                    r++;
                }
                ii--;
            }
            // The arrays are cut to the r rows actually filled before the regression reads them.
            Misc.ResizeArrays(ref b, ref l, ref m, r);

            double A;
            // Determine initial stepsize and intercept, using a single-variable regression, but only if steps
            // were applied. 
            double intercept, coefC1, coefC2;
            // Step and reverse-step cycles and the estimated step size go into the regression, and
            // only the first coefficient is kept, as the raw second amplitude.
            LinearRegression.DoRegression(b, l, m,
                                          Input.GlobalParameters.StepCycle, Input.GlobalParameters.ReverseStepCycle, InitialEstimatedStepSize,
                                          out intercept, out coefC1, out coefC2);
            P4 = 0.69;
            P8 = coefC1;

            // Determine initial amplitude 1, using a single-variable regression
            xLow = (int)P5;
            xHigh = (int)((P5 + P7) / 2.0);
            Misc.ResizeArrays(ref b, ref l, ref m, Input.NumberOfData);
            r = 0;
            ii = Input.NumberOfData - 1;
            while (ii >= 0)
            {
                // Same row selection as above, but over the first phase's rise from P5 to the
                // midpoint of the two centers, with x itself as the regressor.
                if ((Input.X[ii] >= xLow || r < 3) && Input.X[ii] <= xHigh)
                {
                    b[r] = Input.X[ii];
                    l[r] = Input.Y[ii] - P1 * (1 + P2 * Input.X[ii]);
                    m[r] = 1;
                    r++;
                }
                ii--;
            }
            Misc.ResizeArrays(ref b, ref l, ref m, r);

            A = Math.Abs(P1);
            // InitP3 gets the first phase's range and rate 0.41. The division by |P1| on the next
            // line turns the result into a fraction of the baseline.
            InitP3(P5, (P5 + P7) / 2.0, b, l, m, 0.41);
            P3 /= A; // transform to relative increase
            // P8 becomes relative and excludes the first amplitude. Example: P1 = 100, raw P3 =
            // 50, raw P8 = 80 gives P3 = 0.5 and P8 = 0.8 − 0.5 = 0.3.
            P8 = P8 / A - P3; // transform to relative increase
            P11 = InitialEstimatedStepSize / Math.Abs(P1);    //Transform to a relative stepsize
        }

        public override void Projection()
        {
            ApplyRule1();
            ApplyRule2();
            // When ApplyRule3 returns true, the two amplitudes P3 and P8 are swapped before the
            // later rules run.
            if (ApplyRule3())
                Misc.Swap(ref Parameters[3], ref Parameters[8]);
            ApplyRule4();
            ApplyRule5(true, false);
            // For weighting methods 4 and 8 both centers are restricted with a lower bound of 5 or
            // 10 and no upper bound.
            if (Input.WeightingMethod == 4)
            {
                Misc.Restrict(ref Parameters[5], 5, Double.PositiveInfinity);
                Misc.Restrict(ref Parameters[7], 5, Double.PositiveInfinity);
            }
            if (Input.WeightingMethod == 8)
            {
                Misc.Restrict(ref Parameters[5], 10, Double.PositiveInfinity);
                Misc.Restrict(ref Parameters[7], 10, Double.PositiveInfinity);
            }
            // 1/(1+exp(P4·P5)) is how far the first phase has already grown at x = 0. Scaling P4
            // and P5 by xshift multiplies P4·P5 by xshift², which makes that product
            // ln(1/MinGrowthAtZero − 1). The growth at zero then becomes exactly MinGrowthAtZero.
            if (1 / (1 + Misc.Exp(P4 * P5)) > ProjectionLimits.Rule7.MinGrowthAtZero && Math.Log(1 / ProjectionLimits.Rule7.MinGrowthAtZero - 1) / (P4 * P5) >= 0)
            {
                double xshift = Math.Sqrt(Math.Log(1 / ProjectionLimits.Rule7.MinGrowthAtZero - 1) / (Parameters[4] * P5));
                // If the scaled rate would exceed P4High, P4 is capped instead. P5 is then chosen
                // so that P4·P5 still equals the target product, which keeps the growth at zero
                // the same.
                if (P4 * xshift > ProjectionLimits.Rule7.P4High)
                {
                    P5 = P4 * P5 * Misc.Square(xshift) / ProjectionLimits.Rule7.P4High;
                    P4 = ProjectionLimits.Rule7.P4High;
                }
                else
                {
                    P4 *= xshift;
                    P5 *= xshift;
                }
            }
            // The centers must be at least 3/min(P4,P6) apart. Example: P4 = 0.5, P6 = 0.4, P5 =
            // 20, P7 = 25; the gap 5 is below 7.5, so P7 moves to 27.5 if that stays under Xmax.
            if (Math.Abs(P7 - P5) < 3 / Math.Min(P4, P6))
            {
                if (P6 < P4)
                {
                    if (P5 + 3 / P6 < Xmax)
                    {
                        P7 = P5 + 3 / P6;
                    }
                    else
                    {
                        P5 = P7 - 3 / P6;
                    }
                }
                else
                {
                    P5 = P7 - 3 / P4;
                }
            }
            // c) Limit relative difference of amplitudes
            double limit = 0.05;
            // Both branches keep P3+P8 unchanged and set the smaller amplitude to 5% of the
            // larger. Example: P3 = 1, P8 = 0.01 gives P3 ≈ 0.962 and P8 ≈ 0.048.
            if (P8 < limit * P3) // the first amplitude is much higher than the second
            {
                P3 = (P3 + P8) / (1 + limit);
                P8 = P3 * limit;
            }
            else if (P3 < limit * P8)  // the second amplitude is much higher than the first
            {
                P8 = (P3 + P8) / (1 + limit);
                P3 = P8 * limit;
            }
        }

        public override double MaximalSlopeLocation()
        {
            // Returns the center whose logistic slope, without the baseline, is steeper. On a tie
            // it returns P7.
            return SimpleDerivativeX(P5) > SimpleDerivativeX(P7) ? P5 : P7;
        }

        public override double RelativeFluorescenceIncrease()
        {
            double dF = 1;
            // If P1 is not above 1e-6 the result is 1. Otherwise Math.Sign(P1) is 1 and the result
            // is 1 + P3 + P8, the total relative rise.
            if (P1 > 0.000001)
            {
                dF = 1 + Math.Sign(P1) * (P3 + P8);
            }
            return dF;
        }

        public override void CtMethodPartialGrowthThreshold()
        {
            // Each phase gets its own function, searched separately over the valid cycle range.
            Output.Ct1 = RootFinding.OptimumSearch(CtPartialGrowthThresholdFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
            Output.Ct2 = RootFinding.OptimumSearch(CtPartialGrowthThresholdFunction2, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }
        protected override double CtPartialGrowthThresholdFunction(double ct1)
        {
            // The summed relative growth of both phases is compared with the CtThreshold fraction
            // of the total amplitude P3+P8.
            return P3 / (1 + Misc.Exp(-P4 * (ct1 - P5))) + P8 / (1 + Misc.Exp(-P6 * (ct1 - P7))) - Input.CtThreshold * (P3 + P8);
        }
        protected double CtPartialGrowthThresholdFunction2(double ct2)
        {
            // The target is shifted up by P3, the first phase's full height, so Ct2 is measured
            // above the first plateau.
            return P3 / (1 + Misc.Exp(-P4 * (ct2 - P5))) + P8 / (1 + Misc.Exp(-P6 * (ct2 - P7))) - P3 - Input.CtThreshold * (P3 + P8);
        }

        public override void CtMethodRelativeInterceptIncrease()
        {
            Output.Ct1 = RootFinding.OptimumSearch(CtRelativeInterceptIncreaseFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
            Output.Ct2 = RootFinding.OptimumSearch(CtRelativeInterceptIncreaseFunction2, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);

        }
        protected override double CtRelativeInterceptIncreaseFunction(double ct1)
        {
            // Here the threshold is absolute on the relative scale and is not scaled by P3+P8.
            return P3 / (1 + Misc.Exp(-P4 * (ct1 - P5))) + P8 / (1 + Misc.Exp(-P6 * (ct1 - P7))) - Input.CtThreshold;
        }
        protected double CtRelativeInterceptIncreaseFunction2(double ct2)
        {
            return P3 / (1 + Misc.Exp(-P4 * (ct2 - P5))) + P8 / (1 + Misc.Exp(-P6 * (ct2 - P7))) - P3 - Input.CtThreshold;
        }
        public override void CtMethodRelativeExponentialIncrease()
        {
            Output.Ct1 = RootFinding.OptimumSearch(CtRelativeExponentialIncreaseFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
            Output.Ct2 = RootFinding.OptimumSearch(CtRelativeExponentialIncreaseFunction2, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);

        }
        protected override double CtRelativeExponentialIncreaseFunction(double ct1)
        {
            // This uses only the exponential onset of each phase, not the full logistic; each
            // phase scales by its own amplitude, P3 for Ct1 and P8 for Ct2.
            return P3 * Misc.Exp(P4 * (ct1 - P5)) - Input.CtThreshold;
        }
        protected double CtRelativeExponentialIncreaseFunction2(double ct2)
        {
            return P8 * Misc.Exp(P6 * (ct2 - P7)) - Input.CtThreshold;
        }

        public override void CtMethodPartialExponentialGrowth()
        {
            Output.Ct1 = RootFinding.OptimumSearch(CtPartialExponentialGrowthFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
            Output.Ct2 = RootFinding.OptimumSearch(CtPartialExponentialGrowthFunction2, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);

        }
        protected override double CtPartialExponentialGrowthFunction(double ct1)
        {
            // 1/(1+P8/P3) is P3/(P3+P8), the first phase's share of the total. This share
            // multiplies that phase's exponential onset exp(P4·(ct−P5)).
            return (1 / (1 + Parameters[8] / Parameters[3])) * Misc.Exp((Parameters[4] * ct1)) / Misc.Exp((Parameters[4] * P5)) - Input.CtThreshold;
        }
        protected double CtPartialExponentialGrowthFunction2(double ct2)
        {
            // The second phase's onset is weighted by its share P8/(P3+P8), and the first phase's
            // share is subtracted as an offset.
            return (1 / (1 + Parameters[3] / Parameters[8])) * Misc.Exp(Parameters[6] * ct2) / Misc.Exp((Parameters[6] * P7)) - 1 / (1 + Parameters[8] / Parameters[3]) - Input.CtThreshold;
        }
        public override void CtMethodSecondDerivativeMaximum()
        {
            // For a logistic with rate k, the second derivative peaks ln(2+√3)/k before the
            // center. With P4 = 0.5 that is about 1.317/0.5 ≈ 2.63 cycles before P5. Each phase is
            // handled on its own.
            Output.Ct1 = P5 - Math.Log(2.0 + Math.Sqrt(3.0)) / P4;
            Output.Ct2 = P7 - Math.Log(2.0 + Math.Sqrt(3.0)) / P6;
        }

        public override void CtMethodBaselineNoiseIncrease()
        {
            Output.Ct1 = RootFinding.OptimumSearch(CtBaselineNoiseIncreaseFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
            Output.Ct2 = RootFinding.OptimumSearch(CtBaselineNoiseIncreaseFunction2, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }
        protected override double CtBaselineNoiseIncreaseFunction(double ct1)
        {
            // P3·|P1|/(1+P8/P3) equals |P1|·P3²/(P3+P8). The threshold is a multiple of
            // Output.StandardErrorModelFit, so that value must already be set when this runs.
            return P3 * Math.Abs(P1) / (1 + P8 / P3) / (1 + Misc.Exp(-P4 * (ct1 - P5))) - Input.CtThreshold * Output.StandardErrorModelFit;
        }
        protected double CtBaselineNoiseIncreaseFunction2(double ct2)
        {
            return P8 * Math.Abs(P1) / (1 + P3 / P8) / (1 + Misc.Exp(-P6 * (ct2 - P7))) - Input.CtThreshold * Output.StandardErrorModelFit;
        }

        public override void CtMethodLogScaleGrowthThreshold()
        {
            Output.Ct1 = RootFinding.OptimumSearch(CtLogScaleGrowthThresholdFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
            Output.Ct2 = RootFinding.OptimumSearch(CtLogScaleGrowthThresholdFunction2, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }
        protected override double CtLogScaleGrowthThresholdFunction(double ct1)
        {
            // Both phase functions divide by ln(1+P3) and use the total amplitude P3+P8 in the
            // numerator. They differ only in which rate and center drive the logistic.
            return Math.Log(1 + (P3 + P8) / (1 + Math.Exp(-P4 * (ct1 - P5)))) / Math.Log(1 + P3) - Input.CtThreshold;
        }
        protected double CtLogScaleGrowthThresholdFunction2(double ct2)
        {
            return Math.Log(1 + (P3 + P8) / (1 + Math.Exp(-P6 * (ct2 - P7)))) / Math.Log(1 + P3) - Input.CtThreshold;
        }

        public override void CtMethodCy0()
        {
            // Each Ct is where the tangent to the full model at that phase's center crosses zero:
            // a single Newton step from P5 or P7.
            Output.Ct1 = P5 - Value(P5) / DerivativeX(P5);
            Output.Ct2 = P7 - Value(P7) / DerivativeX(P7);
        }

        public override void CtMethodFractionalCycleNumber()
        {
            // The three start points are 0.75, 1.0 and 1.1 times each center. The search is
            // bounded by the first and last x.
            Output.Ct1 = RootFinding.ParabolicSearch(0.75 * P5, P5, 1.1 * P5, 1, CtFractionalCycleNumberFunction, Input.X[0], Input.X[Input.NumberOfData - 1]);
            Output.Ct2 = RootFinding.ParabolicSearch(0.75 * P7, P7, 1.1 * P7, 1, CtFractionalCycleNumberFunction, Input.X[0], Input.X[Input.NumberOfData - 1]);
        }

        public override void CtMethodAdjustedFractionalCycleNumber()
        {
            CtMethodFractionalCycleNumber();

            // Subtracts log2 of the fitted value at each Ct, which is only finite while that value
            // is positive.
            Output.Ct1 -= Math.Log(Value(Output.Ct1)) / Math.Log(2); // == log_2
            Output.Ct2 -= Math.Log(Value(Output.Ct2)) / Math.Log(2); // == log_2
        }

        public override void CtMethodTransitionMeasureRiiToPgt()
        {
            Output.Ct1 = RootFinding.OptimumSearch(CtTransitionMeasureRiiToPgtFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
            Output.Ct2 = RootFinding.OptimumSearch(CtTransitionMeasureRiiToPgtFunction2, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }

        public override void CtMethodTransitionMeasurePgtToRii()
        {
            Output.Ct1 = RootFinding.OptimumSearch(CtTransitionMeasurePgtToRiiFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
            Output.Ct2 = RootFinding.OptimumSearch(CtTransitionMeasurePgtToRiiFunction2, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }

        public override void CtMethodTransitionMeasureIncreasingCt()
        {
            Output.Ct1 = RootFinding.OptimumSearch(CtTransitionMeasureIncreasingCtFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
            Output.Ct2 = RootFinding.OptimumSearch(CtTransitionMeasureIncreasingCtFunction2, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }

        public override void CtMethodTransitionMeasureDecreasingCt()
        {
            Output.Ct1 = RootFinding.OptimumSearch(CtTransitionMeasureDecreasingCtFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
            Output.Ct2 = RootFinding.OptimumSearch(CtTransitionMeasureDecreasingCtFunction2, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }

        protected override double CtTransitionMeasureRiiToPgtFunction(double ct)
        {
            double threshold = Input.CtThreshold;
            double threshold2 = Input.CtThreshold2;
            int N = Input.NumberOfData;
            // ct/N runs from 0 toward 1 along the run and shifts the target from CtThreshold
            // toward CtThreshold2·P3. Example: ct = 20, N = 40 gives a 50/50 mix.
            double target = (1 - ct / N) * threshold + ct / N * threshold2 * P3;
            return CtUtilityRightSide(ct) - target;
        }
        protected double CtTransitionMeasureRiiToPgtFunction2(double ct)
        {
            double threshold = Input.CtThreshold;
            double threshold2 = Input.CtThreshold2;
            int N = Input.NumberOfData;
            // The second-phase variant scales CtThreshold2 by the total amplitude and adds P3, so
            // the target lies above the first plateau.
            double target = (1 - ct / N) * threshold + ct / N * threshold2 * (P3 + P8) + P3;
            return CtUtilityRightSide(ct) - target;
        }
        protected override double CtTransitionMeasurePgtToRiiFunction(double ct)
        {
            double threshold = Input.CtThreshold;
            double threshold2 = Input.CtThreshold2;
            int N = Input.NumberOfData;
            // The weights are reversed compared with RiiToPgt: CtThreshold gains weight as ct
            // grows and CtThreshold2·P3 loses it.
            double target = ct / N * threshold + (1 - ct / N) * threshold2 * P3;
            return CtUtilityRightSide(ct) - target;
        }
        protected double CtTransitionMeasurePgtToRiiFunction2(double ct)
        {
            double threshold = Input.CtThreshold;
            double threshold2 = Input.CtThreshold2;
            int N = Input.NumberOfData;
            double target = ct / N * threshold + (1 - ct / N) * threshold2 * (P3 + P8) + P3;
            return CtUtilityRightSide(ct) - target;
        }
        protected override double CtTransitionMeasureIncreasingCtFunction(double ct)
        {
            double threshold = Input.CtThreshold;
            double threshold2 = Input.CtThreshold2;
            int N = Input.NumberOfData;
            // Both terms grow with ct/N, so the target rises along the run.
            double target = ct / N * threshold + ct / N * threshold2 * P3;
            return CtUtilityRightSide(ct) - target;
        }
        protected double CtTransitionMeasureIncreasingCtFunction2(double ct)
        {
            double threshold = Input.CtThreshold;
            double threshold2 = Input.CtThreshold2;
            int N = Input.NumberOfData;
            double target = ct / N * threshold + ct / N * threshold2 * (P3 + P8) + P3;
            return CtUtilityRightSide(ct) - target;
        }
        protected override double CtTransitionMeasureDecreasingCtFunction(double ct)
        {
            double threshold = Input.CtThreshold;
            double threshold2 = Input.CtThreshold2;
            int N = Input.NumberOfData;
            // Both terms shrink as ct/N grows, so the target falls along the run.
            double target = (1 - ct / N) * threshold + (1 - ct / N) * threshold2 * P3;
            return CtUtilityRightSide(ct) - target;
        }
        protected double CtTransitionMeasureDecreasingCtFunction2(double ct)
        {
            double threshold = Input.CtThreshold;
            double threshold2 = Input.CtThreshold2;
            int N = Input.NumberOfData;
            double target = (1 - ct / N) * threshold + (1 - ct / N) * threshold2 * (P3 + P8) + P3;
            return CtUtilityRightSide(ct) - target;
        }

        public override void CtMethodAdaptiveGrowthThreshold()
        {
            Output.Ct1 = RootFinding.OptimumSearch(CtAdaptiveGrowthThresholdFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
            Output.Ct2 = RootFinding.OptimumSearch(CtAdaptiveGrowthThresholdFunction2, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }
        protected override double CtAdaptiveGrowthThresholdFunction(double ct)
        {
            // The same equation as the partial growth threshold, computed through
            // CtUtilityRightSide with Math.Exp.
            return CtUtilityRightSide(ct) - Input.CtThreshold * (P3 + P8);
        }
        protected double CtAdaptiveGrowthThresholdFunction2(double ct)
        {
            return CtUtilityRightSide(ct) - Input.CtThreshold * (P3 + P8) - P3;
        }

        public override void CtMethodMixedInterceptGrowthThreshold()
        {
            Output.Ct1 = RootFinding.OptimumSearch(CtCtMixedInterceptGrowthThresholdFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
            Output.Ct2 = RootFinding.OptimumSearch(CtCtMixedInterceptGrowthThresholdFunction2, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }
        protected override double CtCtMixedInterceptGrowthThresholdFunction(double ct)
        {
            // Each phase's own logistic is compared with a threshold raised by
            // InterceptGrowthMixTau times the total amplitude.
            return P3 / (1 + Math.Exp(P4 * (P5 - ct))) - Input.CtThreshold * (1 + Input.InterceptGrowthMixTau * (P3 + P8));
        }
        protected double CtCtMixedInterceptGrowthThresholdFunction2(double ct)
        {
            return P8 / (1 + Math.Exp(P6 * (P7 - ct))) - Input.CtThreshold * (1 + Input.InterceptGrowthMixTau * (P3 + P8));
        }

        private double CtUtilityRightSide(double ct)
        {
            // The summed relative growth of both phases, without baseline, step or the |P1| scale.
            // All the transition and adaptive functions compare against it.
            return P3 / (1 + Math.Exp(-P4 * (ct - P5))) + P8 / (1 + Math.Exp(-P6 * (ct - P7)));
        }

    }
}
