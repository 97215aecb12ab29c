namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    /// <summary>
    /// Passed as signalShiftCalculationMode; the values are fixed by the native side.
    /// </summary>
    public enum SignalShiftCalculationModeEnum
    {
        Input = 0,
        Automatic = 1
    }
}
