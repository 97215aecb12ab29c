namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    /// <summary>
    /// Passed as excludeNegativesMode; the numbers must match the native library.
    /// IdentifyMinValue lets the library find the threshold, SetMinValue uses the given one.
    /// </summary>
    public enum NegativeSampleThresholdMethodEnum
    {
        IdentifyMinValue = 0,
        SetMinValue = 1
    }
}
