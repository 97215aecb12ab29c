/*
 * Turns a model controller's intermediate result into a curve call and up to two Ct values, stored
 * by key in the inherited result dictionary. A Positive result keeps each Ct only when it is
 * nonzero and within the inclusive range from CtLow to CtNeg. Negative and Indetermined results
 * both become Negative, and any other result becomes Invalid.
 */
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Projects
{
    /// <summary>
    ///   Provides the C4800-specific analysis results.
    /// </summary>
    ///
    internal class C4800 : ProjectBase
    {
        #region Methods.

        /// <summary>
        ///   Calculates the Curve Call, CT1, and CT2 for the C4800 chemistry.
        /// </summary>
        ///
        /// <param name="modelController">
        ///   The model controller to use for the project's results calculations.
        /// </param>
        public override void CalculateProjectResult(ModelController modelController)
        {
            // NaN marks a Ct that was rejected or never set; any call other than Positive leaves
            // both Ct values as NaN.
            double ct1 = double.NaN;
            double ct2 = double.NaN;
            string curveCall;
            string flag = string.Empty;

            if (modelController.Output.IntermediateResult == IntermediateResultStrings.Positive)
            {
                curveCall = IntermediateResultStrings.Positive;

                if (modelController.Output.Ct1 != 0.0
                    && modelController.Output.Ct1 >= modelController.Input.CtLow
                    && modelController.Output.Ct1 <= modelController.Input.CtNeg)
                {
                    ct1 = modelController.Output.Ct1;
                }
                if (modelController.Output.Ct2 != 0.0
                    && modelController.Output.Ct2 >= modelController.Input.CtLow
                    && modelController.Output.Ct2 <= modelController.Input.CtNeg)
                {
                    ct2 = modelController.Output.Ct2;
                }

                // Promotes Ct2 into CT1 when only Ct2 passes; for example, a Ct1 of 0 is rejected
                // and a Ct2 of 28 is in range, giving CT1 = 28 and CT2 = NaN.
                if (double.IsNaN(ct1) && (!double.IsNaN(ct2)))
                {
                    // Move Ct2 to Ct1, which will result in a valid Ct1.
                    Misc.Swap(ref ct1, ref ct2);
                }
            }
            else if (modelController.Output.IntermediateResult == IntermediateResultStrings.Negative
                || modelController.Output.IntermediateResult == IntermediateResultStrings.Indetermined)
            {
                // Indetermined is reported as Negative for this chemistry.
                curveCall = IntermediateResultStrings.Negative;
            }
            else
            {
                curveCall = IntermediateResultStrings.Invalid;
            }

            // Writing by key replaces any values left by an earlier call on this instance.
            ResultValues["CT1"] = ct1;
            ResultValues["CT2"] = ct2;
            ResultValues["CurveCall"] = curveCall;
            // The flag stays empty on every path.
            ResultValues["Flag"] = flag;
        }
        #endregion
    }
}
