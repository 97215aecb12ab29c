/*
 * Declares a cloneable set of optional limits for Cq, replicate error and standard-curve
 * efficiency and error, with SetDefaultValues to restore defaults.
 */
using System;

namespace Telvimex.LC120.SampleEditor.Model
{
    public interface IFailureConstraint : ICloneable
    {
        double? MaxCqErrorForReplicateGroup { get; set; }
        double? MaxCqForPositive { get; set; }
        double? MaxEfficiencyForStdCurve { get; set; }
        double? MaxErrorForStdCurve { get; set; }
        double? MinCqForNegative { get; set; }
        double? MinCqForNRC { get; set; } 
        double? MinEfficiencyForStdCurve { get; set; }

        void SetDefaultValues();
    }
}
