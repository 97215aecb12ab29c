/*
 * Declares the contract for turning a selection shape, a set of dyes and per-dilution replicate
 * limits into auto-standard-curve parameters. It also defines the enums for selection shape and
 * series orientation.
 */
using System.Collections.Generic;
using Telvimex.LC120.SampleEditor.Model;

namespace Telvimex.LC120.SampleEditor.Bussiness_Model.AutoStandardCurve
{
    public interface IAutoStandardParameterProvider
    {
        IAutoStandardParameter GetParameter(AutoStandardSelectionType selectionType, IEnumerable<IDye> dyes, IEnumerable<int> maxReplicatesPerDilution);
    }

    public interface IAutoStandardParameter
    {
        double HighestConcetration { get; }
        double DilutionFactor { get; }
        int ReplicatesPerDilution { get; }
        AutoStandardSerieOrientation Orientation { get; }
        bool StartsWithLowestConcentration { get; }
        IDye SelectedDye { get; }
    }

    public enum AutoStandardSelectionType
    {
        HLine,
        VLine,
        HRectangle,
        VRectangle,
        Square
    }

    public enum AutoStandardSerieOrientation
    {
        TopDown,
        /// <summary>
        /// TopBottom has the same underlying value as TopDown, so comparisons and switch cases
        /// cannot tell the two apart.
        /// </summary>
        TopBottom = TopDown,
        LeftRight
    }
}
