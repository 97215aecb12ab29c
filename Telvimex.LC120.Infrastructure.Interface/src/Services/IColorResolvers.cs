using System.Collections.Generic;
using System.Drawing;
using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
    /// <summary>
    /// Maps result values to display colours. Fixed and position colours come back as Color, while
    /// value lookups return Brush. Value parameters are nullable, so missing results can be passed
    /// straight in. RemovedColor is a separate, lighter grey so removed entities stay
    /// distinguishable from null ones. Cq, concentration and EPF lookups take the range minimum and
    /// maximum alongside the value. GetColorFromRelativePosition clamps its input: -0.2 gives the
    /// same colour as 0.0, and 1.5 the same as 1.0. Default position colours have int and string
    /// overloads for the same position number.
    /// </summary>
    public interface IColorResolvers
    {
        /// <summary>
        /// A grey used to represent null.
        /// </summary>
        Color NullColor { get; }

        /// <summary>
        /// A light grey used to represent removed entities null.
        /// </summary>
        Color RemovedColor { get; }

        /// <summary>
        /// Gets the brush for a call value.
        /// </summary>
        /// <param name="call">The call value.</param>
        /// <returns>Brush for the given call value.</returns>
        Brush GetCallColor(CallValues? call);

        /// <summary>
        /// Gets the brush for the combined result (Cq and Call).
        /// </summary>
        /// <param name="combinedResult">The combined result (Cq and Call).</param>
        /// <returns>Brush for the combined result.</returns>
        Brush GetCombinedResultColor(CombinedResult? combinedResult);

        /// <summary>
        /// Gets a color in gradient form from gray over blue to white based on a value between 0.0 and 1.0.
        /// If the value is out of this range, it is projected to the limits.
        /// </summary>
        /// <param name="relativePosition">The position between 0.0 and 1.0.</param>
        /// <returns>Color in gradient form</returns>
        Color GetColorFromRelativePosition(double relativePosition);

        /// <summary>
        /// Gets the brush for concentration value.
        /// </summary>
        /// <param name="concentration">The concentration.</param>
        /// <param name="minConcentration">The minimum concentration.</param>
        /// <param name="maxConcentration">The maximum concentration.</param>
        /// <returns>Brush for the given concentration</returns>
        Brush GetConcentrationColor(double? concentration, double? minConcentration, double? maxConcentration);

        /// <summary>
        /// Gets the brush for Cq value
        /// </summary>
        /// <param name="cq">The cq.</param>
        /// <param name="minCq">The minimum cq.</param>
        /// <param name="maxCq">The maximum cq.</param>
        /// <returns>Brush for the given cq value</returns>
        Brush GetCqColor(double? cq, double? minCq, double? maxCq);

        /// <summary>
        /// Gets the default color for position. The InternalId of the dye will be used to determine the color from the LC480 color series.
        /// </summary>
        /// <param name="positionNumber">The PositionNumber</param>
        /// <returns>The LC480 series color for the given dye</returns>
        Color GetDefaultColorForPosition(int positionNumber);

        /// <summary>
        /// Gets the default color for position. The InternalId of the dye will be used to determine the color from the LC480 color series.
        /// </summary>
        /// <param name="positionNumber">The PositionNumber</param>
        /// <returns>The LC480 series color for the given dye</returns>
        Color GetDefaultColorForPosition(string positionNumber);
        
        /// <summary>
        /// Gets the default colors independent from the current context.
        /// </summary>
        /// <returns>IEnumerable of Colors with the default colors</returns>
        IEnumerable<Color> GetDefaultColors();

        /// <summary>
        /// Gets the brush for EPF value.
        /// </summary>
        /// <param name="endPointFluorescence">The endPointFluorescence.</param>
        /// <param name="minEpf">The minimum EPF.</param>
        /// <param name="maxEpf">The maximum EPF.</param>
        /// <returns>Brush for the given EPF</returns>
        Brush GetEpfColor(double? endPointFluorescence, double? minEpf, double? maxEpf);

        /// <summary>
        /// Gets the brush for a group type.
        /// </summary>
        /// <param name="groupType">The group type.</param>
        /// <returns>Brush for the given group type.</returns>
        Brush GetGroupColor(GroupType groupType);

        /// <summary>
        /// Get the brush for the Tm Count of melting curves.
        /// </summary>
        /// <param name="count">Count of melting curves.</param>
        /// <returns>Brush for Tm Count.</returns>
        Brush GetTmCountColor(int count);

        /// <summary>
        /// Gets the brush for failure.
        /// </summary>
        /// <param name="failureState">The failure state.</param>
        /// <returns>Brush for the given failure state.</returns>
        Brush GetFailureColor(FailureStates? failureState);
    }
}
