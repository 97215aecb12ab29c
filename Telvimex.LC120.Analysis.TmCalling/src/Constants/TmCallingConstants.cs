namespace Telvimex.LC120.Analysis.TmCalling.Constants
{
    /// <summary>
    /// Module specific constants
    /// </summary>
    class TmCallingConstants
    {
        #region Fields

        /// <summary>
        /// Module Id of Tm Calling module
        /// </summary>
        public const string ModuleId = "TmCalling";

        #endregion Fields
    }
}
