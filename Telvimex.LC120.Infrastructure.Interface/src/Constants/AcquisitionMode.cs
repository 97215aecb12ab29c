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
        [Description("Continuous")]
        Continuous = 2,
    }
}
