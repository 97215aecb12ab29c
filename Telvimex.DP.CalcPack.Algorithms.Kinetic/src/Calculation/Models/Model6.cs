/*
 * Model6 evaluates the same double-sigmoid curve on a P1-scaled linear baseline as Model5, but its
 * extra term is a falling sigmoid -P8/(1 + exp(P9*(P10 - x))), alongside the step term P11 times
 * StepValue(x). StepCorrectedValue drops the step term, SideEffectCorrectedValue also drops the
 * falling sigmoid, and BaselineSubstractedValue keeps only |P1| times the double sigmoid.
 * Initialize, Derivatives and Projection give the Marquardt fit its starting values, its
 * derivative row and its parameter limits. Projection also moves P10 out of the band around the
 * two sigmoid midpoints.
 */
#region Using Directives

using System;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;

#endregion

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models
{
	public class Model6 : ModelBase
	{
		public Model6(Input input, Output output, ModelList container) : base(input, output, container)
		{
			NumberOfParameters += 10;
			Id = 6;
		}

		/// <summary>Yil = log(Fi) = log(P1) + log(1 + Sign(P1)*(P2*x + P3/((1 + exp(P4*(P5 - x)))*(1 + exp(P6*(P7 - x)))) - P8/(1 + exp(P9*(P10 - x))) - P11*Si))</summary>
		public override double Value(double x)
		{
			return P1*
			       (1 +
			        Math.Sign(P1)*
			        (P2*x + P3/
			         ((1 + Misc.Exp(P4*(P5 - x)))*(1 + Misc.Exp(P6*(P7 - x)))) - P8/(1 + Misc.Exp(P9*(P10 - x))) -
			          P11*StepValue(x)));
		}

		/// <summary>hf = P1 * (1 + Sign(P1) * (P2 * x + P3 / ((1 + exp(P4 * (P5 - x))) * (1 + exp(P6 * (P7 - x)))) - P8 / (1 + exp(P9 * (P10 - x)))));</summary>
		public override double StepCorrectedValue(double x)
		{
			return P1*
			       (1 +
			        Math.Sign(P1)*
			        (P2*x + P3/
			         ((1 + Misc.Exp(P4*(P5 - x)))*(1 + Misc.Exp(P6*(P7 - x)))) - P8/(1 + Misc.Exp(P9*(P10 - x)))));
		}

		/// <summary>
		/// hf = P1 * (1 + Sign(P1) * (P2 * x + P3 / ((1 + exp(P4 * (P5 - x))) * (1 + exp(P6 * (P7 - x))))));
		/// </summary>
		public override double SideEffectCorrectedValue(double x)
		{
			return P1*(1 + Math.Sign(P1)*(P2*x + P3/((1 + Misc.Exp(P4*(P5 - x)))*(1 + Misc.Exp(P6*(P7 - x))))));
		}

		/// <summary>Jw</summary>
		public override double SimpleDerivativeX(double x)
		{
			double p1 = P1;
			double p4 = Parameters[4];
			double p5 = P5;
			double p6 = Parameters[6];
			double p7 = P7;

			double exp1 = Math.Exp(p4*(x - p5));
			double exp2 = Math.Exp(p6*(x - p7));

			// The same x-derivative of the double-sigmoid term as in Model5; the falling sigmoid
			// and the step term are not included.
			return Math.Abs(p1) * exp1 * exp2 * Parameters[3] * (p4 * (1 + exp2) + p6 * (1 + exp1)) / Misc.Square((1 + exp1) * (1 + exp2));
		}

		/// <summary>Jw + Abs(H1)*P2</summary>
		public override double DerivativeX(double x)
		{
			return SimpleDerivativeX(x) + Math.Abs(P1)*P2;
		}

		/// <summary>
		/// p8 is fixed at 0, so the P8-dependent terms vanish while the exponentials stay finite,
		/// and only secondDerivative shapes the result.
		/// </summary>
		public override double SecondDerivativeX(double x)
		{
			double p1 = P1;
			double p3 = P3;
			double p4 = P4;
			double p5 = P5;
			double p6 = P6;
			double p7 = P7;
			// ReSharper disable once RedundantAssignment
			double p8 = 0;
			double p9 = P9;
			double p10 = P10;

			double exp1 = Math.Exp(p4 * (p5 - x));
			double exp2 = Math.Exp(p6 * (p7 - x));
			double expm1 = 1 + exp1;
			double expm2 = 1 + exp2;

			double wow = exp1 * p3 * p4 * p4 / expm1;
			double wow2 = wow * 2 * exp1 / expm1;
			double wow3 = 2 * exp1 * exp2 * p3 * p4 * p6 / (expm1 * expm2);

			double wow4 = exp2 * p3 * p6 * p6 / expm2;
			double wow5 = wow4 * 2 * exp2 / expm2;

			// Second Derivative of Model 6 Function.
			double secondDerivative = (wow2 - wow + wow3 + wow5 - wow4) / (expm1 * expm2);

			double secondDerivativeHigherOrder = Math.Exp(p10 * p9);
			double secondDerivativeHigherOrderP8 = secondDerivativeHigherOrder + Math.Exp(p9 * x);

			double wow6 = Math.Exp(p9 * (p10 + x)) * p8 * p9 * p9;
			double wow7 = wow6 * 2 * secondDerivativeHigherOrder / secondDerivativeHigherOrderP8;

			// Second Derivative of Higher Order Part.
			double secondDerivative2 = (-wow7 + wow6) / (secondDerivativeHigherOrderP8 * secondDerivativeHigherOrderP8);
			
			return Math.Abs(p1)*(secondDerivative + secondDerivative2);
		}


		/// <summary>
		/// Entries are indexed by parameter number minus one; f[0] is Value/P1, as in Model5.
		/// </summary>
		public override double[] Derivatives(double x)
		{
			double[] f = new double[11];

			double p1 = P1;
			double p3 = Parameters[3];
			double p4 = Parameters[4];
			double p5 = P5;
			double p6 = Parameters[6];
			double p7 = P7;
			double p8 = P8;
			double p9 = Parameters[9];
			double p10 = P10;
			double p1Abs = Math.Abs(P1);

			double exp1 = Math.Exp(p4 * (p5 - x));
			double exp2 = Math.Exp(p6 * (p7 - x));
			double denominator = (1 + exp1) * (1 + exp2);
			double kExp = Math.Exp(p9 * (p10 - x));

			f[0] = Value(x) / p1;
			f[1] = p1Abs * x;
			f[2] = p1Abs / denominator;
			f[3] = -p1Abs * p3 * exp1 * (p5 - x) / denominator / (1 + exp1);
			f[4] = -p1Abs * p3 * exp1 * p4 / denominator / (1 + exp1);
			f[5] = -p1Abs * p3 * exp2 * (p7 - x) / denominator / (1 + exp2);
			f[6] = -p1Abs * p3 * exp2 * p6 / denominator / (1 + exp2);
			// f[7] to f[9] differentiate -|P1|*P8/(1 + kExp) with respect to P8, P9 and P10, where
			// kExp = exp(P9*(P10 - x)).
			f[7] = -p1Abs / (1 + kExp);
			f[8] = p1Abs * p8 * (p10 - x) * kExp / Misc.Square(1 + kExp);
			f[9] = p1Abs * p8 * p9 * kExp / Misc.Square(1 + kExp);

			// The P11 entry is zero when neither step cycle is set.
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

			// The sigmoid midpoints start 3 apart: P7 is the in-range InitP5 result and P5 sits 3
			// below it.
			InitP5(3);
			if (P5 < xMin || P5 > xMax)
				P5 = (xMin + xMax)/2;
			P7 = P5;
			P5 -= 3;

			InitP1P2(out left, out middle, out right);

			Misc.Outstrict(ref Parameters[1], 1e-8, 1e-8);

			hlp = 0.5*(P7 + xMax);
			InitP3(hlp, xMax, left, middle, right, 0.22);
			Misc.Restrict(ref Parameters[3], 1.0E-06, double.NaN);

			P4 = 0.41;
			P6 = 0.22;
			// P8 starts at a tenth of P1 and, after the division below, equals ±0.1 with P1's
			// sign; P10 starts two thirds of the way across the X range, e.g. 27 for X from 1 to
			// 40.
			P8 = P1*0.1;
			P9 = 0.41;
			P10 = (xMin + 2*xMax)/3;

			double p1Abs = Math.Abs(P1);
			P3 /= p1Abs;
			P8 /= p1Abs;
			Parameters[11] = InitialEstimatedStepSize/p1Abs;
		}


		public override void Projection()
		{
			ApplyRule1();
			ApplyRule2();
			ApplyRule3();
			ApplyRule4();
			ApplyRule5(true, true);
			ApplyRule6(ProjectionLimits.Rule6.MaxS, ProjectionLimits.Rule6.MinS);
			ApplyRule7(ProjectionLimits.Rule7.MinGrowthAtZero, ProjectionLimits.Rule7.P4High);
			ApplyRule8();

			double xMin = Xmin;
			double xMax = Xmax;

			Misc.RestrictWithSign(ref Parameters[8], P1, 1e-8, 0.5 * P1);

			// A P10 inside the open band (P5 - 3, P7 + 3) jumps to an edge chosen by the midpoint
			// of P5 and P7, but goes to P7 + 3 if P5 - 3 lies before the first third of the range;
			// e.g. P5 17.5, P7 20.5 and P10 19.5 is above the midpoint 19, so P10 becomes 23.5.
			if (P10 < P7 + 3 && P10 > P5 - 3)
			{
				P10 = P10 > 0.5 * (P5 + P7) ? P7 + 3 : P5 - 3;
				if (P10 < (2 * xMin + xMax) / 3)
					P10 = P7 + 3;
			}

			if (P10 > P5 - 3 && P10 < P5 + 3)
				P10 = P5 - 3;

			if (P10 > P7 - 3 && P10 < P7 + 3)
				P10 = P7 + 3;

			// A P10 beyond the largest X is moved to P5 - 3.
			if (P10 > xMax)
				P10 = P5 - 3;
		}

		public override double BaselineSubstractedValue(double x)
		{
			// Leaves |P1| times the double-sigmoid term.
			return SideEffectCorrectedValue(x) - P1*(1 + Math.Sign(P1)*P2*x);
		}
	}
}
