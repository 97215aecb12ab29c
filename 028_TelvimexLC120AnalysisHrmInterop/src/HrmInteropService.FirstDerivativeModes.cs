namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    /// <summary>
    /// Passed as the mode argument of CalculateDerivativeArrays; the values are fixed by the native
    /// side.
    /// </summary>
    public enum FirstDerivativeModeEnum
    {
        Normal = 0,
        Negative = 1
    }
}
