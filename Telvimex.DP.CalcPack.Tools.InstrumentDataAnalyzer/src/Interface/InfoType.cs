namespace Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer.Interface.Constant.Enumerations
{
    /// <summary>
    /// Kind of additional information handed to the analyzer, which decides how it is matched to
    /// the curves.
    /// </summary>
    public enum InfoType
    {
        /// <summary>
        /// Specimen information matched to the curves by position; no sequence has to carry the
        /// name.
        /// </summary>
        NonChipInfo,

        /// <summary>
        /// Information that belongs to a sequence of the same name.
        /// </summary>
        SequenceInfo,

        /// <summary>
        /// User information that belongs to a sequence of the same name.
        /// </summary>
        UserInfo,

        /// <summary>
        /// One dictionary for a single run, applied to every curve.
        /// </summary>
        PalmSens
    }
}
