using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.RawData
{
    /// <summary>
    /// The sample types a well is marked with on the raw data plate, by the BusinessKey of their
    /// sample type category (the SampleTypeKey of a row). The plate and the data source name them
    /// in two ways; both names stand here for the same key.
    /// </summary>
    internal enum SampleTypes
    {
        Unknown = SampleType.Unknown,
        Standard = SampleType.Standard,
        PositiveControl = SampleType.PositiveControl,
        NegativeControl = SampleType.NegativeControl,
        Undefined = SampleType.NonReverseTranscription,

        Positive = PositiveControl,
        Negative = NegativeControl,
        NtcControl = Undefined
    }
}
