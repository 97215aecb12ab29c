/*
 * Fits a straight line scaled by P1, with slope P2 taken relative to |P1| and an optional step of
 * size P11 from StepValue. It supplies the value, x-derivatives, parameter gradient, start values
 * and parameter projection that the shared ModelBase machinery works with. Initialize sets P5 for
 * a time, then P11, then P1 and P2, and finally clears P5. Projection restricts P2 to [-0.01,
 * 0.04].
 */
using System;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models
{
    public class Model0 : ModelBase
    {
        public Model0(Interface.Input input, Interface.Output output, ModelList container) : base(input, output, container)
        {
            NumberOfParameters += 2;
            Id = 0;
        }

        public override double Value(double x)
        {
            return P1 * (1.0 + Math.Sign(P1) * P2 * x - P11 * StepValue(x));
        }

        public override double StepCorrectedValue(double x)
        {
            return P1 * (1.0 + Math.Sign(P1) * P2 * x);
        }

        /// <summary>
        /// The model has no sigmoid part, so this is zero, while DerivativeX gives the whole slope
        /// |P1|·P2 with the step left out.
        /// </summary>
        public override double SimpleDerivativeX(double x)
        {
            return 0.0;
        }

        public override double DerivativeX(double x)
        {
            return P1 * Math.Sign(P1) * P2;
        }

        public override double SecondDerivativeX(double x)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override double[] Derivatives(double x)
        {
            // Entry k holds the partial derivative for parameter P(k+1), so entry 10 belongs to
            // P11; entries for parameters this model lacks stay zero.
            var result = new double[11];

            // Partial derivative with respect to P1. Math.Sign is treated as constant.
            result[0] = 1.0 + Math.Sign(P1) * P2 * x - P11 * StepValue(x);

            // The sensitivity |P1|·x is zero for every x when P1 is zero, so a small constant
            // takes its place.
            if (P1 == 0.0) result[1] = 0.000001;
            else result[1] = P1 * Math.Sign(P1) * x;

            if(Input.GlobalParameters.StepCycle == 0 && Input.GlobalParameters.ReverseStepCycle == 0)
            {
                result[10] = 0;
            }
            else
            {
                // The sign of -(x-a)(x-b) is +1 only between the two step cycles, where this gives
                // -P1. Outside it gives 0, and exactly on a half-cycle boundary it gives -0.5*P1.
                result[10] = -P1 * 0.5 * (1 + Math.Sign(-(x - Input.GlobalParameters.StepCycle - 0.5) * (x - Input.GlobalParameters.ReverseStepCycle - 0.5)));
            }

            return result;
        }

        public override void Initialize()
        {
            base.Initialize();

            // P5
            var x1 = (int)Input.X[0];
            var x2 = (int)Input.X[Input.NumberOfData - 1];
            var nCyclesBox = 1;
            InitP5(nCyclesBox);
            // The ends are truncated to int and their midpoint uses integer division, so X from
            // 1.0 to 40.0 gives P5 = 20.
            if (P5 < x1 || P5 > x2)
            {
                P5 = (x1 + x2) / 2;
            }

            // P11
            P11 = EstimateStepSize();

            // Value never reads P5, so once these estimates are made P5 is cleared to NaN.
            double[] x, y, yPrime;
            InitP1P2(out x, out y, out yPrime);

            // Reset P5
            P5 = double.NaN;
        }

        public override void Projection()
        {
            Misc.Outstrict(ref Parameters[1], 1E-8, 1E-8);
            var p2Old = P2;
            // When P2 is clamped, P1 is rescaled so that P1(1 + P2·xMid) stays unchanged at the
            // mid x. For example, with xMid = 20 and P2 going from 0.05 to 0.04, P1 is multiplied
            // by 2/1.8.
            if (Misc.Restrict(ref Parameters[2], -0.01, 0.04))
            {
                var xMid = (Input.X[0] + Input.X[Input.NumberOfData - 1]) / 2;
                P1 *= (1 + p2Old * xMid) / (1 + P2 * xMid);
            }
        }

        public override double StandardErrorX(double x)
        {
            // Divides twice the fit error by the line's slope |P1|·P2 to express it along x.
            return 2 * Output.StandardErrorModelFit / (P1 * Math.Sign(P1) * P2);
        }
    }
}
