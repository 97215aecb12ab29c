/*
 * Fits the model y(x) = c + s·x + a / ((1 + e^(−t(x−u)))·(1 + e^(−b(x−v)))) to the data passed in
 * miscData, sampled at x = 1..n. DoubleSigmoid first clamps the seven coefficients in place, then
 * fills the weights through LevenbergMarquardt.CalculateWeights, then returns model minus data. It
 * also fills the Jacobian when one is supplied.
 */
using System;
using System.Runtime.CompilerServices;

namespace Telvimex.DP.CalcPack.Algorithms.LibMath {
	/// <summary>
	/// This class has only one method: the weighted double sigmoid function.
	/// </summary>
	public class WeightedDoubleSigmoidFunction {
		/// <summary>
		/// Stored once and passed unchanged to every CalculateWeights call.
		/// </summary>
		private int _firstWeightSetting;
		private int _secondWeightSetting;

		/// <summary>
		/// The two settings are handed to LevenbergMarquardt.CalculateWeights: the weighting
		/// method and the number of leading baseline points.
		/// </summary>
		public WeightedDoubleSigmoidFunction(int firstWeightSetting, int secondWeightSetting) {
			_firstWeightSetting = firstWeightSetting;
			_secondWeightSetting = secondWeightSetting;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public double[] DoubleSigmoid(ref double[] coefficients, ref double[][] jacobian, ref double[] weights,
			object miscData) {
			double _c = 0;
			double _s = 0;
			double _a = 0;
			double _t = 0;
			double _b = 0;
			double _u = 0;
			double _v = 0;
			double[] _yval;
			double[] _data;
			int _length = 0;
			int _i = 0;
			double _q1 = 0;
			double _q2 = 0;
			double _q3 = 0;
			double _s1ub = 0;
			double _exp = 0;
			double _lnd = 0;

			_data = (double[])miscData;
			_length = _data.Length;

			#region check for values out of bounds
			// Clamping writes into the caller's array, so the clamped values persist into later
			// iterations. The clamps keep a ≥ 0, t and b within ±9, and u and v within ±100.
			if(coefficients[2] < 0) {
				coefficients[2] = 0.0;
			}
			if(coefficients[3] < -9) {
				coefficients[3] = -9.0;
			}
			if(coefficients[3] > 9) {
				coefficients[3] = 9.0;
			}
			if(coefficients[4] < -100) {
				coefficients[4] = -100.0;
			}
			if(coefficients[4] > 100) {
				coefficients[4] = 100.0;
			}
			if(coefficients[5] < -9) {
				coefficients[5] = -9.0;
			}
			if(coefficients[5] > 9) {
				coefficients[5] = 9.0;
			}
			if(coefficients[6] < -100) {
				coefficients[6] = -100.0;
			}
			if(coefficients[6] > 100) {
				coefficients[6] = 100.0;
			}
			#endregion

			// First calculate the weights
			if(weights != null) { LevenbergMarquardt.CalculateWeights(_firstWeightSetting, _secondWeightSetting, _data, ref weights); }

			// Coefficient order c, s, a, t, u, b, v matches the Jacobian column order 0 to 6.
			_c = coefficients[0];
			_s = coefficients[1];
			_a = coefficients[2];
			_t = coefficients[3];
			_u = coefficients[4];
			_b = coefficients[5];
			_v = coefficients[6];

			_yval = new double[_length];

			for(_i=0; _i < _length; _i++) {
				// The sample position is the 1-based index, not a value read from the data.
				_q1 = Convert.ToDouble(_i+1);
				_exp = SpecialFunction.Exp(-_t*(_q1-_u));
				_q2 = 1.0 + _exp;
				_q3 = 1.0 + SpecialFunction.Exp(-_b*(_q1-_v));
				_s1ub = _q2*_q3;
				// Example: at x = u = v both exponentials are 1, so s1ub = 4 and y = c + s·x +
				// a/4.
				_yval[_i] = _c + _s*_q1 + _a/_s1ub;
				// Each row needs at least seven columns, and there must be at least _length rows.
				if(jacobian != null) {
					jacobian[_i][0] = 1;
					jacobian[_i][1] = _q1;
					jacobian[_i][2] = 1/_s1ub;
					jacobian[_i][3] = _a*(_q1-_u)*_exp/(_q2*_s1ub);
					jacobian[_i][4] = -_a*_t*_exp/(_q2*_s1ub);
					_lnd = SpecialFunction.Exp(-_b*(_q1-_v));
					jacobian[_i][5] = _a*(_q1-_v)*_lnd/(_s1ub*_q3);
					jacobian[_i][6] = -_a*_b*_lnd/(_s1ub*_q3);
				}
				// The result is a residual, positive where the model lies above the data.
				_yval[_i] -= _data[_i];
			}  // _yval==0 is what we want now

			return _yval;
		}
	}
}
