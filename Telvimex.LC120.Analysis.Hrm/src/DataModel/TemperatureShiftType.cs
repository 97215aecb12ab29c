/*
 * Shift choices whose Description text differs from the member names, e.g. AutomaticShift shows
 * "Calibrator".
 */
using System.ComponentModel;

namespace Telvimex.LC120.Analysis.Hrm.DataModel
{
    public enum TemperatureShiftType
    {
        [Description("No")]
        NoShift,

        [Description("Calibrator")]
        AutomaticShift,

        [Description("Manual")]
        ManualShift,
    }
}
