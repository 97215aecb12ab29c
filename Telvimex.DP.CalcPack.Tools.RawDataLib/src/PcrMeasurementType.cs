using System;

namespace Telvimex.DP.CalcPack.Tools.RawDataLib
{
    /// <summary>
    /// Represents the measurement type.
    /// </summary>
    [Serializable]
    public enum PcrMeasurementType
    {
        /// <summary>
        /// Values are explicit so stored numbers keep their meaning if members are reordered.
        /// </summary>
        Quantification = 0,

        Melting = 1,

        TimeSeries = 2
    }
}
