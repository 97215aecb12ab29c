/*
 * Declares a calculation that turns a curve of values into its first derivative.
 */
namespace Telvimex.LC120.Infrastructure.Interface.Services
{
    public interface IFirstDerivativeCalculator
    {
        double[] Calculate(double[] inputCurve);
    }
}
