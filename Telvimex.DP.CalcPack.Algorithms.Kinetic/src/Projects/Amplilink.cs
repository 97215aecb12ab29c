using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Projects
{
    /// <summary>
    ///   Provides Amplilink specific analysis results.
    /// </summary>
    ///
    internal class Amplilink : ProjectBase
    {
        #region Methods.

        /// <summary>
        ///   Calculates the CT of the amplilink chemistry from the intermediate result.
        /// </summary>
        ///
        /// <param name="modelController">
        ///   The model controller to use for the project's results calculations.
        /// </param>
        public override void CalculateProjectResult(ModelController modelController)
        {
            // Remains NaN for a positive curve whose Ct is out of range and for any other result
            // string.
            double ct = double.NaN;

            if (modelController.Output.IntermediateResult == IntermediateResultStrings.Positive)
            {
                if (modelController.Output.Ct1 != 0.0
                    && modelController.Output.Ct1 >= modelController.Input.CtLow
                    && modelController.Output.Ct1 <= modelController.Input.CtNeg)
                {
                    ct = modelController.Output.Ct1;
                }
            }
            // A negative curve gets the maximum CT.
            else if (modelController.Output.IntermediateResult == IntermediateResultStrings.Negative)
            {
                ct = 100.0;
            }
            // An invalid curve is marked with a negative CT.
            else if (modelController.Output.IntermediateResult == IntermediateResultStrings.Invalid)
            {
                ct = -1.0;
            }
            
            // determine CT.
            ResultValues["CT"] = ct;
        }
        #endregion
    }
}
