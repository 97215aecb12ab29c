/*
 * Fits a baseline line plus a logistic rise and a gated saturating term, all scaled by P1, with an
 * optional step P11. P2 is the slope, P3 the rise height, P4 its steepness and P5 its midpoint,
 * while P8, P9 and P10 are the size, rate and onset of the extra term. Initialize sets P5 first,
 * then P1 and P2, then the other shape parameters, and finally turns P3, P8 and P11 into multiples
 * of |P1|. Projection pulls parameters back into range, and each Ct function returns a difference
 * that is zero at the Ct it defines.
 */
using System;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models
{
    public class Model4 : ModelBase
    {
        /// <summary>
        /// Id picks this model's entries in ProjectionLimits, as in the Rule 4 lookups in
        /// Projection.
        /// </summary>
        public Model4(Interface.Input input, Interface.Output output, ModelList container) : base(input, output, container)
        {
            NumberOfParameters += 8;
            Id = 4;
        }

        public override double Value(double x)
        {
            // The P8 term is switched on by a steep logistic (rate 10) around P10 and then grows
            // toward P8 at rate P9, so it subtracts almost nothing before P10.
            return P1 * (1.0 + Math.Sign(P1) * (P2 * x + P3 / (1 + Math.Exp(P4 * (P5 - x))) -
                P8 * (1 - Math.Exp(P9 * (P10 - x))) / (1 + Math.Exp(10 * (P10 - x))) - P11 * StepValue(x)));
        }

        public override double StepCorrectedValue(double x)
        {
            return P1 * (1.0 + Math.Sign(P1) * (P2 * x + P3 / (1.0 + Math.Exp(P4 * (P5 - x))) -
                P8 * (1 - Math.Exp(P9 * (P10 - x))) / (1 + Math.Exp(10 * (P10 - x)))));
        }

        /// <summary>
        /// Drops both the P8 term and the step, leaving only the baseline plus the logistic rise.
        /// </summary>
        public override double SideEffectCorrectedValue(double x)
        {
            return P1 * (1.0 + Math.Sign(P1) * (P2 * x + P3 / (1.0 + Math.Exp(P4 * (P5 - x)))));
        }

        public override double SimpleDerivativeX(double x)
        {
            // This is the derivative of |P1|·P3 times the logistic, written with exp(P4·P5) and
            // exp(P4·x); it peaks at x = P5 with the value |P1|·P3·P4/4.
            var tmp1 = Math.Exp(P4 * P5);
            var tmp2 = Math.Exp(P4 * x);
            return Math.Abs(P1) * tmp1 * tmp2 * P3 * P4 / Misc.Square(tmp1 + tmp2);
        }

        public override double DerivativeX(double x)
        {
            // Adds only the baseline slope; the P8 term and the step are left out.
            return SimpleDerivativeX(x) + Math.Abs(P1) * P2;
        }

        public override double SecondDerivativeX(double x)
        {
            var tmp1 = Math.Exp(P4 * P5);
            var tmp2 = Math.Exp(P4 * x);
            // For positive P4, the factor (tmp1 − tmp2) is positive before P5, zero at P5 and
            // negative after it.
            return SimpleDerivativeX(x) * (tmp1 - tmp2) * P4 / (tmp1 + tmp2);
        }

        public override double[] Derivatives(double x)
        {
            // Entry k is the derivative for P(k+1), while Parameters[k] holds Pk; entries 5 and 6
            // stay zero because P6 and P7 are not in the model.
            var result = new double[11];
            var value = P1;
            var p3 = P3;
            var p4 = P4;
            var p5 = P5;
            var p8 = P8;
            var p9 = P9;
            var p10 = P10;

            double tmp1 = Math.Abs(value);
            double tmp2 = Math.Exp(p4 * p5);
            double tmp3 = Math.Exp(p4 * x);
            double tmp4 = 1 / Misc.Square(tmp2 + tmp3);
            double tmp5 = 1 / (1 + Math.Exp(10 * (p10 - x)));
            double tmp6 = Math.Exp(p9 * (p10 - x));
            double tmp7 = Math.Exp(10 * p10) + Math.Exp(10 * x);

            // Value is linear in P1 when its sign is held fixed, so dividing by P1 gives the P1
            // derivative.
            result[0] = Value(x) / value;
            result[1] = tmp1 * x;
            result[2] = tmp1 / (1 + tmp2 / tmp3);
            // Entries 3 and 4 differentiate P3/(1+exp(P4(P5−x))) with respect to P4 and P5.
            // Numerator and denominator are multiplied by exp(2·P4·x) so that tmp2, tmp3 and tmp4
            // can be reused.
            result[3] = -tmp1 * tmp2 * tmp3 * p3 * (p5 - x) * tmp4;
            result[4] = -tmp1 * tmp2 * tmp3 * p3 * p4 * tmp4;
            result[5] = 0;
            result[6] = 0;
            result[7] = tmp1 * (tmp6 - 1) * tmp5;
            result[8] = tmp1 * p8 * (p10 - x) * tmp6 * tmp5;
            // This is the derivative with respect to P10 and covers both the decay factor and its
            // rate-10 gate.
            result[9] = tmp1 * p8 * Math.Exp(x * (10 - p9)) / tmp7 / tmp7 *
                (10 * Math.Exp(10 * p10 + p9 * x) + (p9 - 10) * Math.Exp(p10 * (10 + p9)) + p9 * Math.Exp(p10 * p9 + 10 * x));
            
            if (Input.GlobalParameters.StepCycle == 0 && Input.GlobalParameters.ReverseStepCycle == 0)
            {
                result[10] = 0;
            }
            else
            {
                result[10] = -tmp1 * StepValue(x);
            }

            return result;
        }

        public override void Initialize()
        {
            base.Initialize();

            // P5
            double[] x, y, yPrime;
            var x1 = Input.X[0];
            // x2 lies 5 below the last X. P5 is kept within [x1, x2], falling back to their
            // midpoint, and P10 later starts halfway between P5 and x2.
            var x2 = Input.X[Input.X.Length - 1] - 5;
            InitP5(3);
            if (P5 < x1 || P5 > x2)
            {
                P5 = (x1 + x2) / 2;
            }

            // P1 and P2
            InitP1P2(out x, out y, out yPrime);

            // P3, P4, P8, P9, P10
            Misc.Outstrict(ref Parameters[1], 1E-8, 1E-8);
            // The 0.41 passed here is the same steepness given to P4 below, and the first argument
            // equals P10's start value.
            InitP3(0.5 * (P5 + x2), x2, x, y, yPrime, 0.41);
            Misc.Restrict(ref Parameters[3], 1E-6, double.NaN);

            P3 = P3 / 1.1;
            P4 = 0.41;
            P8 = 0.1 * P3;
            P9 = 0.22;
            P10 = 0.5 * (P5 + x2);

            // P11
            var p1Abs = Math.Abs(P1);
            // The start values are still in data units at this point. For example, P3 = 2200
            // becomes 2000 after the division by 1.1, giving P8 = 200; with |P1| = 1000 these
            // become P3 = 2 and P8 = 0.2, relative to P1 as Value uses them.
            P8 = P8 / p1Abs;
            P3 = P3 / p1Abs;
            P11 = InitialEstimatedStepSize / p1Abs;
        }

        protected override double CtRelativeInterceptIncreaseFunction(double ct)
        {
            // Zero where the rise, relative to the baseline P1, reaches the threshold.
            return P3 / (1.0 + Misc.Exp(-P4*(ct - P5))) - Input.CtThreshold;
        }

        protected override double CtPartialGrowthThresholdFunction(double ct)
        {
            // Compares the rise as a fraction of its full height P3 against the threshold.
            return 1 / (1.0 + Misc.Exp(-P4*(ct - P5))) - Input.CtThreshold;
        }

        protected override double CtRelativeExponentialIncreaseFunction(double ct)
        {
            // Uses the early exponential form P3·exp(P4(ct−P5)), which the logistic approaches
            // well below P5.
            return P3 * Misc.Exp(P4 * (ct - P5)) - Input.CtThreshold;
        }

        protected override double CtPartialExponentialGrowthFunction(double ct)
        {
            return Math.Exp(P4*(ct - P5)) - Input.CtThreshold;
        }

        public override void CtMethodSecondDerivativeMaximum()
        {
            // The logistic's second derivative peaks at P5 − ln(2+√3)/P4; for example, P4 = 0.5
            // and P5 = 25 give Ct1 ≈ 22.37.
            Output.Ct1 = P5 - Math.Log(2 + Math.Sqrt(3)) / P4;
        }

        protected override double CtBaselineNoiseIncreaseFunction(double ct)
        {
            // Measures the rise in data units (P3·|P1|) as a multiple of the fit's standard error.
            return P3*Math.Abs(P1)/Output.StandardErrorModelFit/(1.0 + Misc.Exp(-P4*(ct - P5))) - Input.CtThreshold;
        }

        protected override double CtLogScaleGrowthThresholdFunction(double ct)
        {
            // Gives the fraction of the rise on a log scale, near 0 far before P5 and near 1 far
            // after it.
            return Math.Log(1.0 + P3/(1.0 + Math.Exp(-P4*(ct - P5))))/Math.Log(1.0 + P3) - Input.CtThreshold;
        }

        protected override double CtTransitionMeasureRiiToPgtFunction(double ct)
        {
            var fMax = Input.CtThreshold;
            var f2Max = Input.CtThreshold2;
            var n = Input.NumberOfData;
            
            // The threshold slides linearly with ct/n, from fMax at ct = 0 to f2Max·P3 at ct = n.
            var g1 = (1.0 - ct / n) * fMax + ct / n * f2Max * P3;
            var g2 = P3 / (1.0 + Math.Exp(-P4 * (ct - P5)));
            return g2 - g1;
        }

        protected override double CtTransitionMeasurePgtToRiiFunction(double ct)
        {
            var fMax = Input.CtThreshold;
            var f2Max = Input.CtThreshold2;
            var n = Input.NumberOfData;

            // Reverses the slide above: f2Max·P3 at ct = 0 and fMax at ct = n.
            var g1 = ct / n * fMax + (1.0 - ct / n) * f2Max * P3;
            var g2 = P3 / (1.0 + Math.Exp(-P4 * (ct - P5)));
            return g2 - g1;
        }

        protected override double CtTransitionMeasureIncreasingCtFunction(double ct)
        {
            var fMax = Input.CtThreshold;
            var f2Max = Input.CtThreshold2;
            var n = Input.NumberOfData;

            // Both threshold parts grow from zero with ct/n, adding up to fMax + f2Max·P3 at ct =
            // n.
            var g1 = ct / n * fMax + ct / n * f2Max * P3;
            var g2 = P3 / (1.0 + Math.Exp(-P4 * (ct - P5)));
            return g2 - g1;
        }

        protected override double CtTransitionMeasureDecreasingCtFunction(double ct)
        {
            var fMax = Input.CtThreshold;
            var f2Max = Input.CtThreshold2;
            var n = Input.NumberOfData;

            // Both parts shrink from fMax + f2Max·P3 at ct = 0 to zero at ct = n.
            var g1 = (1.0 - ct / n) * fMax + (1.0 - ct / n) * f2Max * P3;
            var g2 = P3 / (1.0 + Math.Exp(-P4 * (ct - P5)));
            return g2 - g1;
        }

        protected override double CtAdaptiveGrowthThresholdFunction(double ct)
        {
            // Scales the threshold by P3 and compares it with the logistic of unit height.
            return 1.0 / (1.0 + Math.Exp(-P4*(ct - P5))) - P3*Input.CtThreshold;
        }

        protected override double CtCtMixedInterceptGrowthThresholdFunction(double ct)
        {
            // Raises the threshold by InterceptGrowthMixTau·P3 before comparing it with the
            // relative rise.
            return P3 / (1.0 + Math.Exp(-P4 * (ct - P5))) - Input.CtThreshold * (1.0 + Input.InterceptGrowthMixTau * P3);
        }

        public override double MaximalSlopeLocation()
        {
            // The logistic's slope is largest at its midpoint P5.
            return P5;
        }

        public override void Projection()
        {
            ApplyRule1();
            ApplyRule2();
            ApplyRule4();

            // P5 ends at least 12 before Xmax, and P10 lies between P5 and 6 before Xmax.
            Misc.Restrict(ref Parameters[5], Xmin, Xmax - 12);  // p5
            Misc.Restrict(ref Parameters[10], P5, Xmax - 6);     // p10

            // step
            if (P10 < P5 + 3)
            {
                // If P10 trails P5 by less than 3, it moves to P5 + 3 (capped at Xmax − 5), and P8
                // gains the change in Value at P10 between its old and new positions.
                var v1 = -Value(P10);
                P10 = Math.Min(P5 + 3, Xmax - 5);
                v1 += Value(P10);
                P8 += v1;
            }

            // Restrict parameter p9 (0.1, 0.7)
            if (P9 < 0.1)
            {
                // Clamping P9 to [0.1, 0.7] rescales P8 by P9 divided by the limit; for example,
                // P9 = 0.05 halves P8.
                P8 = P9 / 0.1 * P8;
                P9 = 0.1;
            }
            if (P9 > 0.7)
            {
                P8 = P9 / 0.7 * P8;
                P9 = 0.7;
            }

            // Apply Rule 4 limit on p4
            if (1.0 / (1.0 + Misc.Exp(P4 * P5)) > 0.05)
            {
                // zeta is taken only when P4·P5 is positive or zero, so the square root never gets
                // a negative argument.
                if (Math.Log(19.0) / (P4 * P5) >= 0)
                {
                    // Multiplying both P4 and P5 by zeta makes P4·P5 = ln 19, where the fraction
                    // at x = 0 is exactly 0.05. For example, P4 = 0.1 and P5 = 10 give zeta ≈
                    // 1.716, so P4 ≈ 0.172 and P5 ≈ 17.16.
                    var zeta = Math.Sqrt(Math.Log(19.0) / (P4 * P5));
                    if (P4 * zeta > ProjectionLimits.Rule4.GetUpperLimit("p4", Id))
                    {
                        // If the scaled P4 would pass the Rule 4 limit, P4 takes the limit and P5
                        // becomes ln 19 divided by the limit, keeping the product at ln 19.
                        P5 = P4 * P5 * Misc.Square(zeta) / ProjectionLimits.Rule4.GetUpperLimit("p4", Id);
                        P4 = ProjectionLimits.Rule4.GetUpperLimit("p4", Id);
                    }
                    else
                    {
                        P4 = P4 * zeta;
                        P5 = P5 * zeta;
                    }
                }
            }
        }
    }
}
