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
        // Names the shell uses for the same origins.
        NewlyCreatedExperiment = NewExperiment,
        /// <summary>
        /// Opened from an existing experiment file: the only origin that "Save" writes back to.
        /// </summary>
        ImportedFromLightCycler = FromWritableFile,
        /// <summary>
        /// Imported from RDML: shown read-only, saved through "Save as".
        /// </summary>
        ExportedFromRdml = FromReadOnlyFile,
        /// <summary>
        /// Converted from a legacy file: melting steps are resolved on the first calculation.
        /// </summary>
        ExpectedMelting = FromLegacyFile,
    }
}
