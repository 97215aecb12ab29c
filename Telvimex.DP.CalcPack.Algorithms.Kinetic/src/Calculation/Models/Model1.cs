using System;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models
{
    /// <summary>
    /// Sigmoid growth model on a linear baseline: y = P1*(1 + sign(P1)*(P2*x +
    /// P3/(1+exp(P4*(P5-x)))) - P11*step(x)), so P3 is relative to the baseline level |P1|.
    /// </summary>
    public class Model1 : ModelBase
    {
        public Model1(Input input, Output output, ModelList container)
            : base(input, output, container)
        {
            // Adds five parameters to whatever count the base class already holds, so the base
            // constructor must run first.
            NumberOfParameters += 5;

            Id = 1;
        }

        public override double Value(double x)
        {
            var p1 = P1;
            var p2 = P2;
            var par3 = Parameters[3];
            var par4 = Parameters[4];
            var par5 = Parameters[5];
            // Index 11 is the step height (P11), not parameter 10; the step term is scaled the
            // same way as the sigmoid term.
            var parameter10 = Parameters[11];
            return p1*(1 + Math.Sign(p1)*(p2*x + par3/(1 + Math.Exp(par4*(par5 - x))) - parameter10*StepValue(x)));
        }

        /// <summary>
        /// Same curve as Value without the step term, giving the signal as if no step had occurred.
        /// </summary>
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
            // P3*P4*e^(P4(P5+x))/num^2, which is the same as P3*P4*s*(1-s).
            var num = Math.Exp(par4*par5) + Math.Exp(par4*x);
            return Math.Abs(p1)*(par3*par4*Math.Exp(par4*(par5 + x))/(num*num));
        }

        public override double DerivativeX(double x)
        {
            // Adds the constant baseline slope |P1|*P2 to the sigmoid slope.
            return SimpleDerivativeX(x) + Math.Abs(P1)*P2;
        }

        public override double SecondDerivativeX(double x)
        {
            var num = Math.Exp(P4*(P5 + x));
            var num2 = Math.Exp(P4*P5);
            var num3 = Math.Exp(P4*x);
            var num4 = num2 + num3;
            // Zero at x = P5 where num2 equals num3, so the slope is largest at the midpoint; the
            // sign changes there.
            return Math.Abs(P1)*num*(num2 - num3)*P3*P4*P4/(num4*num4*num4);
        }

        public override double[] Derivatives(double x)
        {
            // Index k holds the derivative with respect to parameter k+1; indices 5 to 9 are zero
            // because this model does not use those parameters.
            var array = new double[11];
            var p = P1;
            var num = Math.Abs(p);
            var num2 = Math.Exp(Parameters[4]*(Parameters[5] - x));
            var num3 = 1/(1 + num2);
            // Value is linear in P1 apart from sign(P1), so Value/P1 is its partial derivative
            // with P1's sign held fixed.
            array[0] = Value(x)/p;
            array[1] = num*x;
            array[2] = num*num3;
            array[3] = -num*Parameters[3]*(Parameters[5] - x)*num2*num3*num3; 
            array[4] = -num*Parameters[3]*Parameters[4]*num2*num3*num3;          
            array[5] = 0.0;                                         
            array[6] = 0.0;
            array[7] = 0.0;
            array[8] = 0.0;
            array[9] = 0.0;
            // With no step cycle configured the step column is zero so the fit leaves P11
            // unchanged.
            if (Input.GlobalParameters.StepCycle == 0 && Input.GlobalParameters.ReverseStepCycle == 0)
            {
                array[10] = 0.0;
            }
            else
            {
                array[10] = -num*StepValue(x);
            }
            return array;
        }

        public override void Initialize()
        {
            base.Initialize();
            var num = Input.X[Input.NumberOfData - 1];
            // P5 may fall outside the measured cycles; it is then reset to their midpoint, for
            // example to 25.5 for cycles 1 to 50.
            InitP5(3);
            if (P5 < Input.X[0] || P5 > num)
            {
                P5 = (Input.X[0] + num)/2.0;
            }
            double[] slopes;
            double[] secants;
            double[] chords;
            InitP1P2(out slopes, out secants, out chords);
            // P1 is kept at least 1e-8 away from zero because later steps divide by |P1|.
            Misc.Outstrict(ref Parameters[1], 1E-08, 1E-08);
            Misc.Restrict(ref Parameters[2], -0.005, 0.02);
            // P4 starts at 0.69, about ln 2, which is one doubling per cycle.
            InitP3(0.5*(P5 + num), num, slopes, secants, chords, 0.69);
            Misc.Restrict(ref Parameters[3], 1E-06, double.NaN);
            P4 = 0.69;
            var num2 = Math.Abs(P1);
            // The initial estimates are absolute signal heights; dividing by |P1| makes them
            // relative to the baseline as Value expects.
            P3 /= num2;
            P11 = InitialEstimatedStepSize/num2;
        }

        public override void Projection()
        {
            ApplyRule1();
            ApplyRule2();
            ApplyRule4();
            Misc.Restrict(ref Parameters[5], Xmin, Xmax);
            const double num = 0.05;
            const double num2 = 1.1;
            // If the logistic value at x = 0 is still above 5%, P4 and P5 are scaled by the same
            // factor so it falls to 5%, since 1/(1+e^(-P4*P5)) is then 0.05 when P4*P5 = ln 19.
            if (1.0/(1.0 + Misc.Exp(P4*P5)) > num && Math.Log(1.0/num - 1.0)/(P4*P5) >= 0.0)
            {
                var num3 = Math.Sqrt(Math.Log(1.0/num - 1.0)/(P4*P5));
                // The slope P4 is capped at 1.1, and P5 is chosen so that the product P4*P5 still
                // equals ln 19.
                if (P4*num3 > num2)
                {
                    P5 = P4*P5*Misc.Square(num3)/num2;
                    P4 = num2;
                }
                else
                {
                    P4 *= num3;
                    P5 *= num3;
                }
            }
        }

        public override double MaximalSlopeLocation()
        {
            return P5;
        }

        protected override double CtRelativeInterceptIncreaseFunction(double ct)
        {
            return P3/(1 + Misc.Exp(-P4*(ct - P5))) - Input.CtThreshold;
        }

        protected override double CtPartialGrowthThresholdFunction(double ct)
        {
            return 1/(1 + Misc.Exp(-P4*(ct - P5))) - Input.CtThreshold;
        }

        protected override double CtRelativeExponentialIncreaseFunction(double ct)
        {
            return P3*Misc.Exp(P4*(ct - P5)) - Input.CtThreshold;
        }

        protected override double CtPartialExponentialGrowthFunction(double ct)
        {
            return Math.Exp(P4*(ct - P5)) - Input.CtThreshold;
        }


        public override void CtMethodSecondDerivativeMaximum()
        {
            // The third derivative of the logistic is zero at P5 - ln(2+sqrt 3)/P4, which is where
            // the second derivative is largest; for P4 = 0.69 that is about 1.91 cycles before P5.
            Output.Ct1 = P5 - Math.Log(2.0 + Math.Sqrt(3.0))/P4;
        }

        protected override double CtBaselineNoiseIncreaseFunction(double ct)
        {
            return P3*Math.Abs(P1)/Output.StandardErrorModelFit/(1 + Misc.Exp(-P4*(ct - P5))) - Input.CtThreshold;
        }

        protected override double CtLogScaleGrowthThresholdFunction(double ct)
        {
            return Math.Log(1.0 + P3/(1.0 + Math.Exp(-P4*(ct - P5))))/Math.Log(1.0 + P3) - Input.CtThreshold;
        }

        protected override double CtTransitionMeasureRiiToPgtFunction(double ct)
        {
            var ctThreshold = Input.CtThreshold;
            var ctThreshold2 = Input.CtThreshold2;
            var numberOfData = Input.NumberOfData;
            // The threshold blends linearly from CtThreshold at ct = 0 to CtThreshold2*P3 at ct =
            // NumberOfData.
            var num = (1.0 - ct/numberOfData)*ctThreshold + ct/numberOfData*ctThreshold2*P3;
            var num2 = P3/(1.0 + Math.Exp(-P4*(ct - P5)));
            return num2 - num;
        }

        protected override double CtTransitionMeasurePgtToRiiFunction(double ct)
        {
            var ctThreshold = Input.CtThreshold;
            var ctThreshold2 = Input.CtThreshold2;
            var numberOfData = Input.NumberOfData;
            var num = ct/numberOfData*ctThreshold + (1.0 - ct/numberOfData)*ctThreshold2*P3;
            var num2 = P3/(1.0 + Math.Exp(-P4*(ct - P5)));
            return num2 - num;
        }

        protected override double CtTransitionMeasureIncreasingCtFunction(double ct)
        {
            var ctThreshold = Input.CtThreshold;
            var ctThreshold2 = Input.CtThreshold2;
            var numberOfData = Input.NumberOfData;
            var num = ct/numberOfData*ctThreshold + ct/numberOfData*ctThreshold2*P3;
            var num2 = P3/(1.0 + Math.Exp(-P4*(ct - P5)));
            return num2 - num;
        }

        protected override double CtTransitionMeasureDecreasingCtFunction(double ct)
        {
            var ctThreshold = Input.CtThreshold;
            var ctThreshold2 = Input.CtThreshold2;
            var numberOfData = Input.NumberOfData;
            var num = (1.0 - ct/numberOfData)*ctThreshold + (1.0 - ct/numberOfData)*ctThreshold2*P3;
            var num2 = P3/(1.0 + Math.Exp(-P4*(ct - P5)));
            return num2 - num;
        }

        protected override double CtAdaptiveGrowthThresholdFunction(double ct)
        {
            return 1.0/(1.0 + Math.Exp(-P4*(ct - P5))) - P3*Input.CtThreshold;
        }

        protected override double CtCtMixedInterceptGrowthThresholdFunction(double ct)
        {
            return P3/(1 + Math.Exp(-P4*(ct - P5))) - Input.CtThreshold*(1 + Input.InterceptGrowthMixTau*P3);
        }
    }
}
