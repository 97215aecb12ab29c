using System.Collections.Generic;

using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Projects
{
    /// <summary>
    ///   Provides LC96-specific analysis results.
    /// </summary>
    ///
    internal class Lc96 : ProjectBase
    {
        #region Methods.

        /// <summary>
        ///   Calculates the normalized Endpoint Relative Increase (ERI) for the LC96
        ///   chemistry. The value is normalized by either noise, baseline, 
        ///   growth, or mixed depending on the last desired output curve.
        /// </summary>
        ///
        /// <param name="modelController">
        ///   The model controller to use for the project's results calculations.
        /// </param>
        public override void CalculateProjectResult(ModelController modelController)
        {
            // Only the last configured curve decides the normalization applied to the result.
            List<OutputCurveConfiguration> outputCurves = modelController.Input.GlobalParameters.DesiredOutputCurves;

            if ((outputCurves == null) || (outputCurves.Count == 0))
            {
                // With no configured curves the result is NaN rather than left unset.
                ResultValues["ERInorm"] = double.NaN;
                return;
            }

            double eri;
            double rawEri = modelController.Output.EndpointRelativeIncrease;
            OutputCurveConfiguration curve = outputCurves[outputCurves.Count - 1];

            switch (curve.NormalizationTypeSelection)
            {
                case OutputCurveConfiguration.NormalizationType.BaselineSubstractedGrowthNormed:
                    // Unlike curve normalization, a NaN Parameters[3] here is not replaced by
                    // zero.
                    eri = rawEri / modelController.Output.Parameters[3];
                    break;
                case OutputCurveConfiguration.NormalizationType.BaselineSubstractedNoiseNormed:
                    eri = rawEri / modelController.Output.StandardErrorModelFit;
                    break;
                case OutputCurveConfiguration.NormalizationType.BaselineSubstracted:
                    // Multiplies by Parameters[1], while the curve normalization subtracts the
                    // baseline instead.
                    eri = rawEri * modelController.Output.Parameters[1];
                    break;
                case OutputCurveConfiguration.NormalizationType.BaselineGrowthMixed:
                    double tau = modelController.Input.InterceptGrowthMixTau;
                    eri = rawEri / (1.0 + (tau * modelController.Output.Parameters[3]));
                    break;
                default:
                    eri = rawEri;
                    break;
            }
            
            ResultValues["ERInorm"] = eri;
        }
        #endregion

    }
}
