/*
 * Models one curve shape: P1 plus, scaled by |P1|, a linear drift P2·x, a logistic rise of height
 * Parameters[3], rate Parameters[4] and midpoint Parameters[5], and a step term weighted by
 * Parameters[11]. Value, its x-derivatives and the parameter gradient from Derivatives describe
 * the curve. Initialize seeds the parameters from the data, and Projection pulls them back into
 * allowed ranges. The remaining methods return the midpoint, or functions of ct that are zero
 * where the rise reaches a threshold.
 */
using System;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models
{
    public class Model1 : ModelBase
    {
        public Model1(Input input, Output output, ModelList container)
            : base(input, output, container)
        {
            // The count is added to what the base constructor set rather than assigned.
            NumberOfParameters += 5;

            Id = 1;
        }

        /// <summary>
        /// Since p1·Sign(p1) equals |p1|, the result is p1 + |p1|·(p2·x + logistic −
        /// par11·StepValue(x)), so drift, rise and step are measured relative to the size of p1; p1
        /// = 0 gives 0.
        /// </summary>
        public override double Value(double x)
        {
            var p1 = P1;
            var p2 = P2;
            var par3 = Parameters[3];
            var par4 = Parameters[4];
            var par5 = Parameters[5];
            var par11 = Parameters[11];
            return p1*(1 + Math.Sign(p1)*(p2*x + par3/(1 + Math.Exp(par4*(par5 - x))) - par11*StepValue(x)));
        }

        public override double StepCorrectedValue(double x)
        {
            var p1 = P1;
            var p2 = P2;
            var par3 = Parameters[3];
            var par4 = Parameters[4];
            var par5 = Parameters[5];
            return p1*(1 + Math.Sign(p1)*(p2*x + par3/(1 + Math.Exp(par4*(par5 - x)))));
        }

        public override double SimpleDerivativeX(double x)
        {
            var p1 = P1;
            var par3 = Parameters[3];
            var par4 = Parameters[4];
            var par5 = Parameters[5];
            // Written as exp(P4*P5)+exp(P4*x) so that the derivative of the logistic term equals
            // P3*P4*e^(P4(P5+x))/expSum^2, which is the same as P3*P4*s*(1-s).
            var expSum = Math.Exp(par4*par5) + Math.Exp(par4*x);
            return Math.Abs(p1)*(par3*par4*Math.Exp(par4*(par5 + x))/(expSum*expSum));
        }

        /// <summary>
        /// Slope of StepCorrectedValue: the logistic slope plus the constant |P1|·P2 from the
        /// linear term, with no step contribution.
        /// </summary>
        public override double DerivativeX(double x)
        {
            return SimpleDerivativeX(x) + Math.Abs(P1)*P2;
        }

        public override double SecondDerivativeX(double x)
        {
            var expProduct = Math.Exp(P4*(P5 + x));
            var expCenter = Math.Exp(P4*P5);
            var expX = Math.Exp(P4*x);
            var expSum = expCenter + expX;
            // Zero at x = P5 where expCenter equals expX, so the slope is largest at the midpoint; the
            // sign changes there.
            return Math.Abs(P1)*expProduct*(expCenter - expX)*P3*P4*P4/(expSum*expSum*expSum);
        }

        /// <summary>
        /// Entry k is the partial derivative of Value with respect to parameter k+1. Entry 0 is
        /// Value/p because Value = p + |p|·g has derivative 1 + Sign(p)·g. Entries 1–4 and 10 come
        /// from the drift, logistic and step terms, and entries 5–9 are zero because Value does not
        /// use those parameters. A p of zero makes entry 0 non-finite.
        /// </summary>
        public override double[] Derivatives(double x)
        {
            var derivatives = new double[11];
            var p = P1;
            var p1Abs = Math.Abs(p);
            var exp1 = Math.Exp(Parameters[4]*(Parameters[5] - x));
            var e1 = 1/(1 + exp1);
            derivatives[0] = Value(x)/p;
            derivatives[1] = p1Abs*x;
            derivatives[2] = p1Abs*e1;
            derivatives[3] = -p1Abs*Parameters[3]*(Parameters[5] - x)*exp1*e1*e1; 
            derivatives[4] = -p1Abs*Parameters[3]*Parameters[4]*exp1*e1*e1;          
            derivatives[5] = 0.0;                                         
            derivatives[6] = 0.0;
            derivatives[7] = 0.0;
            derivatives[8] = 0.0;
            derivatives[9] = 0.0;
            // With both step cycle settings zero the step parameter gets a zero gradient.
            if (Input.GlobalParameters.StepCycle == 0 && Input.GlobalParameters.ReverseStepCycle == 0)
            {
                derivatives[10] = 0.0;
            }
            else
            {
                derivatives[10] = -p1Abs*StepValue(x);
            }
            return derivatives;
        }

        public override void Initialize()
        {
            base.Initialize();
            var xmax = Input.X[Input.NumberOfData - 1];
            InitP5(3);
            // A midpoint estimate outside the measured x range is reset to its centre; for
            // example, X from 1 to 40 gives 20.5.
            if (P5 < Input.X[0] || P5 > xmax)
            {
                P5 = (Input.X[0] + xmax)/2.0;
            }
            double[] slopes;
            double[] secants;
            double[] chords;
            InitP1P2(out slopes, out secants, out chords);
            Misc.Outstrict(ref Parameters[1], 1E-08, 1E-08);
            Misc.Restrict(ref Parameters[2], -0.005, 0.02);
            // The rise height is estimated halfway between the midpoint and the last x using the
            // same rate 0.69 that P4 is then given, so estimate and rate agree.
            InitP3(0.5*(P5 + xmax), xmax, slopes, secants, chords, 0.69);
            Misc.Restrict(ref Parameters[3], 1E-06, double.NaN);
            P4 = 0.69;
            // Value multiplies rise and step by |P1|, so both are stored relative to it; for
            // example, P1 = −200 and an estimated step of 10 give P11 = 0.05. This has to follow
            // InitP3 and the bound on Parameters[3].
            var p1Abs = Math.Abs(P1);
            P3 /= p1Abs;
            P11 = InitialEstimatedStepSize/p1Abs;
        }

        public override void Projection()
        {
            ApplyRule1();
            ApplyRule2();
            ApplyRule4();
            Misc.Restrict(ref Parameters[5], Xmin, Xmax);
            const double minGrowthAtZero = ProjectionLimits.Rule7.MinGrowthAtZero;
            const double upperLimitP4 = ProjectionLimits.Rule7.P4High;
            // 1/(1+exp(P4·P5)) is the logistic fraction at x = 0. When it exceeds the limit,
            // multiplying P4 and P5 by stretch turns their product into L = ln(1/limit − 1), which
            // makes that fraction exactly the limit. For example, P4 = 0.5, P5 = 4 and L = 8 give
            // stretch 2, P4 = 1 and P5 = 8.
            if (1.0/(1.0 + Misc.Exp(P4*P5)) > minGrowthAtZero && Math.Log(1.0/minGrowthAtZero - 1.0)/(P4*P5) >= 0.0)
            {
                var stretch = Math.Sqrt(Math.Log(1.0/minGrowthAtZero - 1.0)/(P4*P5));
                // If the stretched rate would pass its bound, the rate becomes the bound and P5
                // becomes L divided by it, so the product stays L.
                if (P4*stretch > upperLimitP4)
                {
                    P5 = P4*P5*Misc.Square(stretch)/upperLimitP4;
                    P4 = upperLimitP4;
                }
                else
                {
                    P4 *= stretch;
                    P5 *= stretch;
                }
            }
        }

        public override double MaximalSlopeLocation()
        {
            return P5;
        }

        /// <summary>
        /// Each Ct function writes the rising logistic as 1/(1+exp(−P4·(ct − P5))), the same curve
        /// as in Value, minus a threshold. This one uses the rise height relative to |P1|.
        /// </summary>
        protected override double CtRelativeInterceptIncreaseFunction(double ct)
        {
            return P3/(1 + Misc.Exp(-P4*(ct - P5))) - Input.CtThreshold;
        }

        /// <summary>
        /// Fraction of the full rise, 0 to 1; a threshold of 0.5 puts the zero at P5.
        /// </summary>
        protected override double CtPartialGrowthThresholdFunction(double ct)
        {
            return 1/(1 + Misc.Exp(-P4*(ct - P5))) - Input.CtThreshold;
        }

        /// <summary>
        /// Exponential form of the early rise, close to the logistic for ct well below P5.
        /// </summary>
        protected override double CtRelativeExponentialIncreaseFunction(double ct)
        {
            return P3*Misc.Exp(P4*(ct - P5)) - Input.CtThreshold;
        }

        protected override double CtPartialExponentialGrowthFunction(double ct)
        {
            return Math.Exp(P4*(ct - P5)) - Input.CtThreshold;
        }


        /// <summary>
        /// Closed-form peak of the logistic's second derivative; for example, P5 = 25 and P4 = 0.5
        /// give 25 − 1.317/0.5 ≈ 22.37.
        /// </summary>
        public override void CtMethodSecondDerivativeMaximum()
        {
            Output.Ct1 = P5 - Math.Log(2.0 + Math.Sqrt(3.0))/P4;
        }

        /// <summary>
        /// The rise in signal units, P3·|P1|, is divided by the fit's standard error, so the
        /// threshold counts multiples of that error.
        /// </summary>
        protected override double CtBaselineNoiseIncreaseFunction(double ct)
        {
            return P3*Math.Abs(P1)/Output.StandardErrorModelFit/(1 + Misc.Exp(-P4*(ct - P5))) - Input.CtThreshold;
        }

        /// <summary>
        /// Log-scaled fraction of the rise: 0 with no rise, 1 at the full height P3.
        /// </summary>
        protected override double CtLogScaleGrowthThresholdFunction(double ct)
        {
            return Math.Log(1.0 + P3/(1.0 + Math.Exp(-P4*(ct - P5))))/Math.Log(1.0 + P3) - Input.CtThreshold;
        }

        /// <summary>
        /// The target moves linearly with ct/NumberOfData, from the absolute threshold at ct = 0 to
        /// CtThreshold2 times P3 at ct = NumberOfData.
        /// </summary>
        protected override double CtTransitionMeasureRiiToPgtFunction(double ct)
        {
            var ctThreshold = Input.CtThreshold;
            var ctThreshold2 = Input.CtThreshold2;
            var numberOfData = Input.NumberOfData;
            var target = (1.0 - ct/numberOfData)*ctThreshold + ct/numberOfData*ctThreshold2*P3;
            var growth = P3/(1.0 + Math.Exp(-P4*(ct - P5)));
            return growth - target;
        }

        /// <summary>
        /// Reverse blend: the P3-relative threshold at ct = 0, the absolute one at ct =
        /// NumberOfData.
        /// </summary>
        protected override double CtTransitionMeasurePgtToRiiFunction(double ct)
        {
            var ctThreshold = Input.CtThreshold;
            var ctThreshold2 = Input.CtThreshold2;
            var numberOfData = Input.NumberOfData;
            var target = ct/numberOfData*ctThreshold + (1.0 - ct/numberOfData)*ctThreshold2*P3;
            var growth = P3/(1.0 + Math.Exp(-P4*(ct - P5)));
            return growth - target;
        }

        /// <summary>
        /// Both threshold terms grow with ct, so the target is 0 at ct = 0.
        /// </summary>
        protected override double CtTransitionMeasureIncreasingCtFunction(double ct)
        {
            var ctThreshold = Input.CtThreshold;
            var ctThreshold2 = Input.CtThreshold2;
            var numberOfData = Input.NumberOfData;
            var target = ct/numberOfData*ctThreshold + ct/numberOfData*ctThreshold2*P3;
            var growth = P3/(1.0 + Math.Exp(-P4*(ct - P5)));
            return growth - target;
        }

        /// <summary>
        /// Both terms shrink with ct and reach 0 at ct = NumberOfData.
        /// </summary>
        protected override double CtTransitionMeasureDecreasingCtFunction(double ct)
        {
            var ctThreshold = Input.CtThreshold;
            var ctThreshold2 = Input.CtThreshold2;
            var numberOfData = Input.NumberOfData;
            var target = (1.0 - ct/numberOfData)*ctThreshold + (1.0 - ct/numberOfData)*ctThreshold2*P3;
            var growth = P3/(1.0 + Math.Exp(-P4*(ct - P5)));
            return growth - target;
        }

        protected override double CtAdaptiveGrowthThresholdFunction(double ct)
        {
            return 1.0/(1.0 + Math.Exp(-P4*(ct - P5))) - P3*Input.CtThreshold;
        }

        /// <summary>
        /// With InterceptGrowthMixTau = 0 this equals the relative intercept function; larger
        /// values add a P3-proportional part to the threshold.
        /// </summary>
        protected override double CtCtMixedInterceptGrowthThresholdFunction(double ct)
        {
            return P3/(1 + Math.Exp(-P4*(ct - P5))) - Input.CtThreshold*(1 + Input.InterceptGrowthMixTau*P3);
        }
    }
}
