namespace Telvimex.LC120.Infrastructure.Interface.Constants
{
    /// <summary>
    /// The members carry no Description attribute, so GetDescription shows their member names.
    /// </summary>
    public enum ExperimentOriginOption
    {
        NewExperiment = 0,
        FromWritableFile = 1,
        FromReadOnlyFile = 2,
        FromLegacyFile = 3,
    }
}
