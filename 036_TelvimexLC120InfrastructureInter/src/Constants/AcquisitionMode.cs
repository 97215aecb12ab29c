using System;
using System.ComponentModel;

namespace Telvimex.LC120.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Enumeration values for acquisition mode constants.
    /// </summary>
    public enum AcquisitionMode
    {
        /// <summary>
        /// None is zero, so it is the value of an unset field.
        /// </summary>
        [Description("None")]
        None = 0,
        [Description("Single")]
        Single = 1,
        // Other names the callers use for the same modes (modes are stored as category names).
        /// <summary>
        /// One acquisition per cycle: the amplification steps.
        /// </summary>
        [Description("Single")]
        Cycle = Single,
        [Description("Single")]
        Amplification = Single,
        [Description("Continuous")]
        Continuous = 2,
        /// <summary>
        /// Acquisition at an interval: the melting curve steps.
        /// </summary>
        [Description("Continuous")]
        Dwell = Continuous,
        [Description("Continuous")]
        Dynamic = Continuous,
        [Description("Continuous")]
        Includedinmeltingcurve = Continuous,
    }
}
