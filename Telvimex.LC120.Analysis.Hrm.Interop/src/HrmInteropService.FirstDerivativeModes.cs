namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    /// <summary>
    /// Passed as the mode argument of CalculateDerivativeArrays; the values are fixed by the native
    /// side: 0 gives dF/dT, 1 gives -dF/dT (melting peaks pointing up).
    /// </summary>
    public enum FirstDerivativeModeEnum
    {
        CalibratorFunctionFirstDerivative = 0,
        MeltingCurveFunctionFirstDerivative = 1
    }
}
