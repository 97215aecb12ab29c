namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    /// <summary>
    /// Passed as excludeNegativesMode; the numbers must match the native library.
    /// </summary>
    public enum ExcludeNegativesModeEnum
    {
        Automatic = 0,
        Threshold = 1
    }
}
