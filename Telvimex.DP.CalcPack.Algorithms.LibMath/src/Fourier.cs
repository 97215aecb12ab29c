/*
 * Declares a static class whose only member is a private two-pi constant.
 */
namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	public static class Fourier
	{
		private const double TwoPI = 6.283185307179586;
	}
}
