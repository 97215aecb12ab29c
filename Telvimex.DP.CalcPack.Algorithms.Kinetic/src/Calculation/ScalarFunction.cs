namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation
{
    /// <summary>
    /// Represents a scalar function.
    /// </summary>
    /// <param name="x">Projection of a scalar function on the real axis.</param>
    /// <returns>Value of scalar function in x.</returns>
    public delegate double ScalarFunction(double x);
}
