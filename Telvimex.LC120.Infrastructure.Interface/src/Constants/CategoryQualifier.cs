/*
 * Numbers the kinds of category; GetDyeThresholds matches a category's QualifierKey against Dye
 * cast to short.
 */
using System.ComponentModel;

namespace Telvimex.LC120.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Enumeration values for category qualifier constants.
    /// </summary>
    public enum CategoryQualifier
    {
        /// <summary>
        /// No Description here, so GetDescription returns the name "None".
        /// </summary>
        None = 0,
        [Description("SampleType")]
        SampleType = 1,
        [Description("Dye")]
        Dye  = 2,
        [Description("AcquisitionMode")]
        AcquisitionMode = 3,
        [Description("RunEventCategory")]
        RunEventCategory = 4
    }
}
