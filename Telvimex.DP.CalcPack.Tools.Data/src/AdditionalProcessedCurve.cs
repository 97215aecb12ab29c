namespace Telvimex.DP.CalcPack.Tools.Data
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Additional Processed curves are created for logging purposes.
    /// The additional curves are kept with the original curve, but
    /// not in the collection of processed curves on the original curve.
    /// They must describe the processing algorithm step that was used
    /// to produce them.
    /// </summary>
    public class AdditionalProcessedCurve : ProcessedCurve
    {
        /// <summary>
        /// Uses the base constructor that skips ProcessedCurves registration. Curves made here are
        /// logged only in AdditionalProcessedCurves.
        /// </summary>
        public AdditionalProcessedCurve(
            IEnumerable<double> xValues,
            IEnumerable<double> yValues,
            Curve input, 
            AlgorithmInstance generatingAlgorithm,
            string algorithmProcessStep)
            : base(xValues, yValues)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            if (generatingAlgorithm == null)
            {
                throw new ArgumentNullException("generatingAlgorithm");
            }

            // Goes through the setter, so the set-once and non-null rules apply.
            this.GeneratingAlgorithm = generatingAlgorithm;

            this.InputCurve = input;
            this.OriginalCurve = input.Original;

            this.InputParameter = new ParameterSet();
            this.AlgorithmProcessStep = algorithmProcessStep;
            ((List<AdditionalProcessedCurve>)input.Original.AdditionalProcessedCurves).Add(this);
        }

        /// <summary>
        /// Gets a string representation of the algorithm step that was 
        /// used to create this additional processed curve.  (normal baseline
        /// correction, intial guesses, hline fitting, etc.)
        /// </summary>
        public string AlgorithmProcessStep { get; protected set; }
    }
}
