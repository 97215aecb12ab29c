using System.Collections;
using System.Collections.Generic;

namespace Telvimex.LC120.Analysis.Hrm.Constants
{
    internal class HrmConstants
    {
        public const string ModuleId = "HRM";
        /// <summary>
        /// Both names are kept so that experiments using the old calibrator dye name are still
        /// recognised.
        /// </summary>
        public const string OldHrmCalibratorDye = "Cy5";    // and old HRM cal dye name was "Cy5", now it is "HRM Run Calibrator"!
        public const string HrmCalibratorDye = "HRM Run Calibrator";

        /// <summary>
        /// Dyes accepted for HRM analysis.
        /// </summary>
        public static readonly IEnumerable<string> HrmDyes = new string[] { "ResoLight", "SYBR Green I", "FAM" };
    }
}
