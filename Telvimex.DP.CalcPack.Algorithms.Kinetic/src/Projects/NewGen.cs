using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Projects
{
    /// <summary>
    ///   Provides NewGen specific analysis results.
    /// </summary>
    ///
    internal class NewGen : ProjectBase
    {
        #region Methods.
        
        /// <summary>
        ///   Calculates the AFI and the CT1 for the new generation chemistry.
        /// </summary>
        ///
        /// <param name="modelController">
        ///   The model controller to use for the project's results calculations.
        /// </param>
        public override void CalculateProjectResult(ModelController modelController)
        {
            double ct1 = double.NaN;

            // Only positive or indeterminate curves can carry a Ct; others keep NaN.
            if (modelController.Output.IntermediateResult == IntermediateResultStrings.Positive
                || modelController.Output.IntermediateResult == IntermediateResultStrings.Indetermined)
            {
                // Ct1 is used when nonzero and within [CtLow, CtNeg]; otherwise Ct2 is tried under
                // the same rule.
                if (modelController.Output.Ct1 != 0.0
                    && modelController.Output.Ct1 >= modelController.Input.CtLow
                    && modelController.Output.Ct1 <= modelController.Input.CtNeg)
                {
                    ct1 = modelController.Output.Ct1;
                }
                else if (modelController.Output.Ct2 != 0.0
                         && modelController.Output.Ct2 >= modelController.Input.CtLow
                         && modelController.Output.Ct2 <= modelController.Input.CtNeg)
                {
                    ct1 = modelController.Output.Ct2;
                }
            }

            ResultValues["CT1"] = ct1;
            // AFI is always computed, regardless of the intermediate result.
            ResultValues["AFI"] =
                modelController.Output.Parameters[1]
                * modelController.Output.Parameters[3];
        } // CalculateProjectResult

        #endregion

    } // NewGen
} // Telvimex.DP.CalcPack.Algorithms.Kinetic.Projects
