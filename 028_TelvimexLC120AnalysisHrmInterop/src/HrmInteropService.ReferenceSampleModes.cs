namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    /// <summary>
    /// Passed as referenceSampleMode; GivenSample uses the index in referenceSampleOn.
    /// </summary>
    public enum ReferenceSampleModeEnum
    {
        GivenSample = 0,
        LargestGroup = 1
    }
}
