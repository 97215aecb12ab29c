using System;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models
{
    /// <summary>
    /// Model 2
    /// </summary>
    public class Model2 : ModelBase
    {
        /// <summary>
        /// Initiates Model2
        /// </summary>
        /// <param name="input"></param>
        /// <param name="output"></param>
        /// <param name="container"></param>
        public Model2(Input input, Output output, ModelList container) : base(input, output, container)
        {
            NumberOfParameters += 7;
            Id = 2;
        }


        /// <summary>
        /// True fluorescence generation
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double Value(double x)
        {
            double p1 = P1;
            double p2 = P2;
            double p3 = Parameters[3];
            double p4 = Parameters[4];
            double p5 = Parameters[5];
            double p6 = Parameters[6];
            double p7 = Parameters[7];
            // The local p8 holds step size P11 (Parameters[11]), not a second amplitude.
            double p8 = Parameters[11];
            // Unlike Model3, both logistics multiply, giving a single rise with amplitude P3.
            // P4/P5 and P6/P7 shape its lower and upper ends.
            double logit = p3/((1 + Math.Exp(p4*(p5 - x)))*(1 + (Math.Exp(p6*(p7 - x)))));
            // P1 is added directly here and not multiplied through, so the relative terms scale
            // with |P1|.
            return p1 + Math.Abs(p1)*(p2*x + logit - p8*StepValue(x));
        }

        /// <summary>
        /// Measured change in corrected fluorescence generation
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double StepCorrectedValue(double x)
        {
            double p1 = P1;
            double p2 = P2;
            double p3 = Parameters[3];
            double p4 = Parameters[4];
            double p5 = Parameters[5];
            double p6 = Parameters[6];
            double p7 = Parameters[7];
            double logit = p3/((1 + Math.Exp(p4*(p5 - x)))*(1 + (Math.Exp(p6*(p7 - x)))));
            return p1 + Math.Abs(p1)*(p2*x + logit);
        }

        /// <summary>
        /// simple first derivate of Model2
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double SimpleDerivativeX(double x)
        {
            double p1 = P1;
            double p3 = Parameters[3];
            double p4 = Parameters[4];
            double p5 = Parameters[5];
            double p6 = Parameters[6];
            double p7 = Parameters[7];
            double y1 = Math.Exp(p4*(x - p5));
            double y2 = Math.Exp(p6*(x - p7));
            double numeratorm1 = p3*p4*(1 + y2);
            double numeratorm2 = p3*p6*(1 + y1);
            double numerator = Math.Abs(p1)*y1*y2*(numeratorm1 + numeratorm2);
            // This is the product rule over both logistics. Each numerator term carries the other
            // factor's (1+y), and the combined denominator is squared.
            double denominator = Misc.Square((1 + y1)*(1 + y2));
            return numerator/denominator;
        }

        /// <summary>
        /// First derivate of Model2
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double DerivativeX(double x)
        {
            return SimpleDerivativeX(x) + Math.Abs(P1)*P2;

        }

        /// <summary>
        /// 2nd derivate of Model 2
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double SecondDerivativeX(double x)
        {
            double p1 = P1;
            double p3 = Parameters[3];
            double p4 = Parameters[4];
            double p5 = Parameters[5];
            double p6 = Parameters[6];
            double p7 = Parameters[7];
            double y1 = Math.Exp(p4*(x - p5));
            double y2 = Math.Exp(p6*(x - p7));
            double l1 = (1 + y1)*(1 + y2);
            double a1 = (p4*p4)*(y1 - 1)*Misc.Square(1 + y2);
            double n1 = -2*p4*p6*(1 + y1)*(1 + y2);
            double h1 = (p6*p6)*(y2 - 1)*Misc.Square(1 + y1);
            double zu1 = a1 + n1 + h1;
            double numerator = Math.Abs(p1)*p3*y1*y2*zu1;
            return -numerator/((l1)*(l1)*(l1));
        }

        /// <summary>
        ///  Derivatives
        /// </summary>
        /// <param name="x">Actual cycle number.</param>
        /// <returns>Vector of derivatives as G(X).</returns>
        public override double[] Derivatives(double x)
        {
            double[] vector = new double[11];
            double p1 = P1;
            double p3 = Parameters[3];
            double p4 = Parameters[4];
            double p5 = Parameters[5];
            double p6 = Parameters[6];
            double p7 = Parameters[7];

            double p1Abs = Math.Abs(p1);
            double exp1 = Math.Exp(p4*(p5 - x));
            double exp2 = Math.Exp(p6*(p7 - x));
            double e1 = 1/(1 + exp1);
            double e2 = 1/(1 + exp2);

            vector[0] = Value(x)/p1;
            vector[1] = p1Abs*x;
            vector[2] = p1Abs*e1*e2;
            vector[3] = -p1Abs*p3*(p5 - x)*exp1*e1*e1*e2;
            vector[4] = -p1Abs*p3*p4*exp1*e1*e1*e2;
            // Derivatives for P6 and P7 carry the shared amplitude p3, since one amplitude scales
            // the product. Index 7 is zero.
            vector[5] = -p1Abs*p3*(p7 - x)*exp2*e1*e2*e2;
            vector[6] = -p1Abs*p3*p6*exp2*e1*e2*e2;
            vector[7] = 0;
            vector[8] = 0;
            vector[9] = 0;
            if (Input.GlobalParameters.StepCycle == 0 && Input.GlobalParameters.ReverseStepCycle == 0)
            {
                vector[10] = 0;
            }
            else
            {
                vector[10] = -p1Abs*StepValue(x);
            }
            return vector;
        }

        /// <summary>
        /// Use special initialation for Model 2
        /// </summary>
        public override void Initialize()
        {
            // Initialize initiation parameters
            base.Initialize();
            double xmax = Input.X[Input.NumberOfData - 1];

            // Initialize center
            InitP5(3);

            // check if center calculation succeeded and adjust, if necessary
            if (P5 < Input.X[0] || P5 > xmax)
            {
                P5 = (Input.X[0] + xmax) / 2.0;
            }
            // The centre estimate becomes P7, and P5 sits three cycles earlier, so the first
            // factor starts ahead of the second.
            P7 = P5;
            P5 -= 3.0;

            // Determine initial slope and intercept, using a single-variable regression
            double[] b, l, m;
            InitP1P2(out b, out l, out m);
            // This keeps the intercept P1 away from zero. P3 /= abs and the step scaling below
            // divide by it.
            Misc.Outstrict(ref Parameters[1], 1.0e-08, 1.0e-08);
            InitP3(0.5 * (P7 + xmax), xmax, b, l, m, 0.22);
            // A minimum of 1e-6 keeps the amplitude positive before it is divided by |P1|.
            Misc.Restrict(ref Parameters[3], 0.000001, double.NaN);

            P4 = 0.41;
            P6 = 0.22;

            // transform to a relative stepsize
            double abs = Math.Abs(P1);
            P3 /= abs; 
            P11 = InitialEstimatedStepSize / abs;
        }

        /// <summary>
        /// Transforms parameters to make sure that all parameters are in limits.
        /// </summary>
        public override void Projection()
        {
            // a) Avoid very low asymptotes.
            ApplyRule1();
            // b) Avoid very low stepsize
            ApplyRule2();
            // c) Correct wrong sign of slope
            ApplyRule3();
            // d) Avoid problems caused by very small intercept
            ApplyRule4();
            // e) Right value for center parameter and minimal step distance
            ApplyRule5(true, false);
            // ApplyRule6 has no comment of its own here. Rule letters skip f accordingly.
            ApplyRule6(ProjectionLimits.Rule6.MaxS, ProjectionLimits.Rule6.MinS);
            // g) Avoid mirrored position of center and step center
            ApplyRule7(ProjectionLimits.Rule7.MinGrowthAtZero, ProjectionLimits.Rule7.P4High);
            // h) Correct order of amplitudes
            ApplyRule8();
        }

        /// <summary>
        /// uses 'theoretical' locations of Center and StepCenter for the upper parabola bound
        /// </summary>
        public override void CtMethodFractionalCycleNumber()
        {
            // The parabola points lie 75%, 90% and 110% of the way from P5 toward P7 and slightly
            // past it, so the search starts near the upper centre.
            Output.Ct1 = RootFinding.ParabolicSearch(0.25 * P5 + 0.75 * P7, 0.1 * P5 + .90 * P7, -0.1 * P5 + 1.1 * P7, 1,
                                                     new ScalarFunction( CtFractionalCycleNumberFunction), Input.X[0], Input.X[Input.NumberOfData - 1]);
        }

    }
}
