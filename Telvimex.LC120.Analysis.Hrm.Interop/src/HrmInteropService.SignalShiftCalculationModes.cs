namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    /// <summary>
    /// Passed as signalShiftCalculationMode; the values are fixed by the native side. Input shifts
    /// at the given signal threshold, DeltaDerivative at the peaks of the first derivatives.
    /// </summary>
    public enum SignalShiftCalculationModeEnum
    {
        Input = 0,
        DeltaDerivative = 1
    }
}
