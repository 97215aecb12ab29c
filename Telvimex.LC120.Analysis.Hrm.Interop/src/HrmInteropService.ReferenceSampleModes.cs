namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    /// <summary>
    /// Passed as referenceSampleMode; GivenSample uses the samples marked 1 in referenceSampleOn,
    /// LargestGroup lets the library mark the samples of the largest group there.
    /// </summary>
    public enum ReferenceSampleModeEnum
    {
        GivenSample = 0,
        LargestGroup = 1
    }
}
