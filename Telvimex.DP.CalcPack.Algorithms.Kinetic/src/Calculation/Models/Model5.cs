/*
 * Model5 evaluates a double-sigmoid growth curve on a linear baseline, scaled by P1, plus an
 * exponential term P8*exp(P9*(x - 50)) and a step term P11 times StepValue(x). The other value
 * methods drop the step term, or both extra terms, and BaselineSubstractedValue keeps only |P1|
 * times the sigmoid part. Derivatives supplies the per-parameter row that the Marquardt fit uses,
 * Initialize derives starting values from the data, and Projection keeps the parameters within
 * limits after each step.
 */
#region Using Directives

using System;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;

#endregion

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models
{
	public class Model5 : ModelBase
	{
		/// <summary>
		/// Value of x at which the exponential term equals P8.
		/// </summary>
		private const double CometTailTurningPoint = 50;

		private const double P8SignedLowerLimit = 1e-8;

		public Model5(Input input, Output output, ModelList container) : base(input, output, container)
		{
			NumberOfParameters += 9;
			Id = 5;
		}

		/// <summary>Yil = log(Fi) = log(P1) + log(1 + Sign(P1)*(P2*x + P3/((1 + exp(P4*(P5 - x)))*(1 + exp(P6*(P7 - x)))) + P8*exp(P9*(x - CometTailTurningPoint)) - P11*Si))</summary>
		public override double Value(double x)
		{
			return P1*
			       (1 +
			        Math.Sign(P1)*
			        (P2*x + P3/
			         ((1 + Misc.Exp(P4*(P5 - x)))*(1 + Misc.Exp(P6*(P7 - x)))) + P8*Misc.Exp(P9*(x - CometTailTurningPoint)) -
			          P11*StepValue(x)));
		}

		/// <summary>
		/// hf = P1 * (1 + Sign(P1) * (P2 * x + P3 / ((1 + exp(P4 * (P5 - x))) * (1 + exp(P6 * (P7 - x))))));
		/// </summary>
		public override double SideEffectCorrectedValue(double x)
		{
			return P1*(1 + Math.Sign(P1)*(P2*x + P3/((1 + Misc.Exp(P4*(P5 - x)))*(1 + Misc.Exp(P6*(P7 - x))))));
		}

		/// <summary>
		/// hf = P1 * (1 + Sign(P1) * (P2 * x + P3 / ((1 + exp(P4 * (P5 - x))) * (1 + exp(P6 * (P7 - x)))) + P8 * exp(P9 * (x - CometTailTurningPoint))));
		/// </summary>
		public override double StepCorrectedValue(double x)
		{
			double p1 = P1;
			double p2 = P2;
			double p3 = Parameters[3];
			double p4 = Parameters[4];
			double p5 = Parameters[5];
			double p6 = Parameters[6];
			double p7 = Parameters[7];
			double p8 = Parameters[8];
			double p9 = Parameters[9];

			return p1 *
				   (1 + Math.Sign(p1) * (p2 * x + p3 /
											((1 + Misc.Exp(p4 * (p5 - x))) * (1 + Misc.Exp(p6 * (p7 - x)))) +
											p8 * Misc.Exp(p9 * (x - CometTailTurningPoint))));
		}

		/// <summary>Jw</summary>
		public override double SimpleDerivativeX(double x)
		{
			double p4 = P4;
			double p5 = P5;
			double p6 = P6;
			double p7 = P7;
			double exp1 = Math.Exp(p4*(x - p5));
			double exp2 = Math.Exp(p6*(x - p7));

			// Derivative in x of |P1|*P3/((1+exp(P4(P5-x)))(1+exp(P6(P7-x)))), written with exp1 =
			// exp(P4(x-P5)) so that each sigmoid is exp1/(1+exp1); the baseline, exponential and
			// step terms are not included.
			return Math.Abs(P1)*exp1*exp2*P3*(p4*(1 + exp2) + p6*(1 + exp1))/Misc.Square((1 + exp1)*(1 + exp2));
		}

		/// <summary>Jw + Abs(H1)*P2</summary>
		public override double DerivativeX(double x)
		{
			return SimpleDerivativeX(x) + Math.Abs(P1)*P2;
		}

		public override double SecondDerivativeX(double x)
		{
			double p1 = P1;
			double p3 = Parameters[3];
			double p4 = Parameters[4];
			double p5 = Parameters[5];
			double p6 = Parameters[6];
			double p7 = Parameters[7];
			// ReSharper disable once RedundantAssignment
			double p8 = 0;
			double p9 = Parameters[9];
			double p10 = Parameters[10];

			double exp1 = Math.Exp(p4 * (p5 - x));
			double exp2 = Math.Exp(p6 * (p7 - x));
			double expm1 = 1 + exp1;
			double expm2 = 1 + exp2;

			double wow = exp1 * p3 * p4 * p4 / expm1;
			double wow2 = wow * 2 * exp1 / expm1;
			double wow3 = 2 * exp1 * exp2 * p3 * p4 * p6 / (expm1 * expm2);

			double wow4 = exp2 * p3 * p6 * p6 / expm2;
			double wow5 = wow4 * 2 * exp2 / expm2;

			// Second Derivative of Model 4 Function.
			double secondDerivative = (wow2 - wow + wow3 + wow5 - wow4) / (expm1 * expm2);

			double secondDerivativeHigherOrder = Math.Exp(p10 * p9);
			double secondDerivativeHigherOrderP8 = secondDerivativeHigherOrder + Math.Exp(p9 * x);

			// p8 is 0, so wow6 and wow7 are zero and, while the exponentials stay finite, only the
			// double-sigmoid part reaches the result.
			double wow6 = Math.Exp(p9 * (p10 + x)) * p8 * p9 * p9;
			double wow7 = wow6 * 2 * secondDerivativeHigherOrder / secondDerivativeHigherOrderP8;

			// Second Derivative of Higher Order Part.
			double secondDerivative2 = (-wow7 + wow6) / (secondDerivativeHigherOrderP8 * secondDerivativeHigherOrderP8);

			return Math.Abs(p1) * (secondDerivative + secondDerivative2);
		}

		/// <summary>
		/// Entry j is the derivative with respect to parameter j+1; f[0] for P1 equals Value/P1
		/// because Value is P1 times a factor that does not change with P1 while its sign stays
		/// fixed.
		/// </summary>
		public override double[] Derivatives(double x)
		{
			double[] f = new double[11];

			double p1 = P1;
			double p3 = Parameters[3];
			double p4 = Parameters[4];
			double p5 = Parameters[5];
			double p6 = Parameters[6];
			double p7 = Parameters[7];
			double p8 = Parameters[8];
			double p9 = Parameters[9];
			double p1Abs = Math.Abs(P1);

			double exp1 = Math.Exp(p4 * (p5 - x));
			double exp2 = Math.Exp(p6 * (p7 - x));
			double denominator = (1 + exp1) * (1 + exp2);
			double k9Exp = Math.Exp(p9 * (x - CometTailTurningPoint));

			f[0] = Value(x) / p1;
			f[1] = p1Abs * x;
			f[2] = p1Abs / denominator;
			f[3] = -p1Abs * p3 * exp1 * (p5 - x) / denominator / (1 + exp1);
			f[4] = -p1Abs * p3 * exp1 * p4 / denominator / (1 + exp1);
			f[5] = -p1Abs * p3 * exp2 * (p7 - x) / denominator / (1 + exp2);
			f[6] = -p1Abs * p3 * exp2 * p6 / denominator / (1 + exp2);
			f[7] = p1Abs * k9Exp;
			f[8] = p1Abs * k9Exp * (x - CometTailTurningPoint) * p8;
			// P10 does not appear in Value, so its derivative is 0.
			f[9] = 0;

			// If these derivatives reach CalculateMarquardtMatrix unchanged, a zero P11 entry at
			// every point yields an all-zero row and column that get a diagonal of 1 and a zero
			// right-hand side, so P11 is not moved.
			if (Input.GlobalParameters.StepCycle == 0 && Input.GlobalParameters.ReverseStepCycle == 0)
				f[10] = 0;
			else
				f[10] = -p1Abs * StepValue(x);

			return f;
		}

		public override void Initialize()
		{
			base.Initialize();

			double xMin = Input.X[0];
			double xMax = Input.X[Input.X.Length - 1];
			double hlp;
			double[] left, middle, right;

			// An InitP5 result outside the range from the first to the last X is replaced by the
			// midpoint; P7 takes that value and P5 moves 3 below it, e.g. X from 1 to 40 with P5
			// out of range gives P7 = 20.5 and P5 = 17.5.
			InitP5(3);
			if (P5 < xMin || P5 > xMax)
				P5 = (xMin + xMax) / 2;
			P7 = Parameters[5];

			P5 -= 3;

			InitP1P2(out left, out middle, out right);
			Misc.Outstrict(ref Parameters[1], P8SignedLowerLimit, P8SignedLowerLimit);

			// P3 is estimated at the point halfway between P7 and the last X, 30.25 in the example
			// above.
			hlp = 0.5 * (Parameters[7] + xMax);
			InitP3(hlp, xMax, left, middle, right, 0.22);
			Misc.Restrict(ref Parameters[3], 1.0E-06, double.NaN);

			P4 = 0.41;
			P6 = 0.22;
			P8 = P3 * 0.1;
			P9 = 0.22;

			// Value multiplies P3, P8 and P11 by |P1|, so dividing here makes them relative to the
			// baseline level; P8 stays a tenth of P3.
			double absP1 = Math.Abs(P1);
			P3 = P3 / absP1;
			P8 = P8 / absP1;
			P11 = InitialEstimatedStepSize/absP1;
		}

		public override void Projection()
		{
			ApplyRule1();
			ApplyRule2();
			ApplyRule3();
			ApplyRule4();
			ApplyRule5(true, false);
			ApplyRule6(ProjectionLimits.Rule6.MaxS, ProjectionLimits.Rule6.MinS);
			ApplyRule7(ProjectionLimits.Rule7.MinGrowthAtZero, ProjectionLimits.Rule7.P4High);
			ApplyRule8();

            // Parameters[8] is restricted using P1 as the sign reference, with bounds
            // P8SignedLowerLimit and 0.25*(P1 + P3).
            Misc.RestrictWithSign(ref Parameters[8], P1, P8SignedLowerLimit, 0.25 * (P1 + Parameters[3]));
		}

		/// <summary>
		/// Since P1*Sign(P1) is |P1|, this leaves |P1| times the double-sigmoid term.
		/// </summary>
		public override double BaselineSubstractedValue(double x)
		{
			return SideEffectCorrectedValue(x) - P1*(1 + Math.Sign(P1)*P2*x);
		}
	}
}
