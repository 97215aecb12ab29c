using System;
using System.Collections.Generic;

using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface
{
    /// <summary>
    ///   Provides a point-by-point readout of the data from sigmoidal curves, as they were fitted, corrected
    ///   and normalized.
    /// </summary>
    ///
    public class OutputCurve
    {
        #region Class Attributes

        /// <summary>
        /// Null when built with the parameterless constructor; every instance method reads it, so
        /// such an instance only serves as an empty placeholder.
        /// </summary>
        private ModelController currentController;
        /// <summary>
        /// Measured Y values the curve was built from, kept alongside Y so outlier handling can
        /// re-blend individual points.
        /// </summary>
        private List<double> dataY;
        /// <summary>
        /// Model-evaluated Y at each X, or a copy of the data when no optimal model exists; indexed
        /// in step with dataY.
        /// </summary>
        private List<double> modelY;

        #endregion

        #region Instance Properties

        /// <summary>
        ///   Gets or sets values of X read sequentially from the original data set.
        /// </summary>
        ///
        public List<double> X { get; set; }

        /// <summary>
        ///   Gets or sets values of Y read sequentially from the original data set, after correction.
        /// </summary>
        ///
        public List<double> Y { get; set; }

        /// <summary>
        ///   Gets or sets the type of curve that was configured, leading to this particular instance of the
        ///   <see cref="OutputCurve"/> class.
        /// </summary>
        public OutputCurveConfiguration DesiredCurveConfig { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        ///   Initializes a new representation of a particular output's full point-by-point readout with a
        ///   reference to the channel's model.
        /// </summary>
        ///
        /// <param name="channelController">The curve's origin controller.</param>
        ///
        public OutputCurve(ModelController channelController)
        {
            currentController = channelController;
        }

        /// <summary>
        ///   Initializes a new, empty representation of a particular output's full point-by-point readout.
        /// </summary>
        ///
        public OutputCurve()
        {
            currentController = null;
        }

        #endregion

        #region Public Methods

        /// <summary>
        ///   Extends all Model Controllers with an <see cref="Output.OutputCurves"/> property for each of its
        ///   respective desired output curves.
        /// </summary>
        ///
        /// <param name="channelControllers">All simulation controllers for the well in question.</param>
        ///
        public static void CreateAndAddTo(List<ModelController> channelControllers)
        {
            // Only runs this process if there is a CrosstalkMatrix property within globals
            RefreshCrosstalkCorrection(channelControllers);
            // Runs after crosstalk correction, which resets inputs to their originals, so the
            // subtraction is applied to crosstalk-corrected data and then saved.
            RefreshAutofluorescenceSubtraction(channelControllers);

            // Nest in an other foreach loop because we need crosstalk corrected before calcing outputs
            foreach (ModelController modelController in channelControllers)
            {
                // Curves are built per channel only after the well-wide corrections above, because
                // those corrections mix data across channels.
                modelController.Output.OutputCurves = CreateDesiredCurves(modelController);
            }

            // In another foreach loop because we need all outputs before doing all of this churning
            InvertAutofluorescenceSubtraction(channelControllers);
            // Undone in the reverse order of application: autofluorescence first, then crosstalk,
            // so each inverse sees the data its forward step produced.
            InvertCrosstalkCorrection(channelControllers);

            // Normalization and log scaling come last so they act on the restored values; log
            // scaling after normalization means normalized values at or below zero become NaN.
            foreach (ModelController modelController in channelControllers)
            {
                foreach (OutputCurve outputCurve in modelController.Output.OutputCurves)
                {
                    // Must precede LogScale: normalization formulas expect linear units.
                    outputCurve.Normalize();
                    outputCurve.LogScale();
                }
            }
        }

        /// <summary>
        ///   Returns a list of <see cref="OutputCurve">output curves</see> created from  a given model
        ///   controller's input.
        /// </summary>
        ///
        /// <param name="channelController">A Model Controller, with everything needed to create curves.</param>
        /// <returns>A list of output curves, one for each desired output.</returns>
        ///
        public static List<OutputCurve> CreateDesiredCurves(ModelController channelController)
        {
            // One curve per configured output, in configuration order; the inverse corrections
            // rely on that order being identical across channels.
            var desiredOutputCurves = new List<OutputCurve>();
            OutputCurve newCurve;

            foreach (OutputCurveConfiguration desiredCurve in
                channelController.Input.GlobalParameters.DesiredOutputCurves)
            {
                newCurve = new OutputCurve(channelController);
                newCurve.CreateFullCurve(desiredCurve);
                // Outlier handling precedes step, jump and side-effect subtraction, so removed
                // points are never adjusted.
                newCurve.HandleOutlierGaps();
                newCurve.SubtractStepJumpAndSideEffects();

                if (desiredCurve.Cropped)
                {
                    // Cropping comes last so the index-based corrections above still line up with
                    // the full model and data lists.
                    newCurve.CropCurves(
                        channelController.Input.GlobalParameters.InputCroppingBoundaryLow,
                        channelController.Input.GlobalParameters.InputCroppingBoundaryHigh);
                }

                desiredOutputCurves.Add(newCurve);
            }

            return desiredOutputCurves;
        }

        /// <summary>
        /// Replaces every channel's Y by solving the crosstalk system across all channels of the
        /// well at once.
        /// </summary>
        private static void RefreshCrosstalkCorrection(List<ModelController> channelControllers)
        {
            // Don't perform crosstalk correction in one of these scenarios:
            // (a) No channels are included in the well. (b) Crosstalk matrix
            // doesn't exist. (c) There's just one channel. There's nothing you can
            // do in any of these situations.
            if (channelControllers.Count == 0
                || channelControllers[0].Input.GlobalParameters.CrosstalkFactors == null
                || channelControllers.Count <= 1)
            {
                // Do nothing
            }
            else
            {
                // Inputs are passed in channel order, which must match the row order of the
                // crosstalk factors.
                var inputs = new List<Input>();

                foreach (ModelController wellChannel in channelControllers)
                {
                    // First set the Xs and Ys back to the originals.
                    wellChannel.Input.ResetCurves();
                    inputs.Add(wellChannel.Input);
                }
                
                // All channels are solved together because each point's crosstalk couples
                // neighbouring channels.
                MatrixOperations.TridiagonalMatrixSolve(channelControllers[0].Input.GlobalParameters.CrosstalkFactors, inputs.ToArray());
            } // end performing crosstalk correction.
        }
        
        /// <summary>
        /// Multiplies corrected outputs back by the tridiagonal crosstalk matrix so curves
        /// configured as uncorrected show the mixed signal again.
        /// </summary>
        private static void InvertCrosstalkCorrection(List<ModelController> wellChannels)
        {
            if (wellChannels[0].Input.GlobalParameters.CrosstalkMethod == -1
                || wellChannels[0].Input.GlobalParameters.CrosstalkFactors == null
                || wellChannels.Count <= 1)
            {
                // Crosstalk correction is turned off or was not applied; results are used as is.
                return;
            }

            // Two off-diagonals of length n-1 describe an n-channel matrix; for example 3 factors
            // per diagonal give 4 channels.
            int count = wellChannels[0].Input.GlobalParameters.CrosstalkFactors[0].Length + 1;
            double[][] crosstalkFactors = wellChannels[0].Input.GlobalParameters.CrosstalkFactors;
            // with the tridiagonalmatrixsolvehelper, the matrix is the crosstalkFactors,
            // and X is the data points. Note that crosstalkFactors has values on the main
            // diagonal & 2 diagonals adjacent to the main diagonal (tridiagonal).
            var lowerDiag = new double[count];
            var mainDiag = new double[count];
            var upperDiag = new double[count];

            // Entry 0 has no left neighbour, so this value is never read.
            lowerDiag[0] = 0.0;  // arbitrary value.

            for (int i = 0; i < count - 1; i++)
            {
                // Row 1 of the factors is the lower diagonal, shifted by one so lowerDiag[i] pairs
                // with channel i-1.
                lowerDiag[i + 1] = crosstalkFactors[1][i];
            }

            // The last channel has no right neighbour, so this value is never read.
            upperDiag[count - 1] = 0d;  // arbitrary as well.

            for (int i = 0; i < count - 1; i++)
            {
                // Row 0 of the factors is the upper diagonal; upperDiag[i] pairs with channel i+1.
                upperDiag[i] = crosstalkFactors[0][i];
            }

            // NOTE: that the inverse will be applied.
            mainDiag[0] = 1.0 - lowerDiag[1];
            // Each diagonal entry is one minus the signal leaking out to neighbours;
            // the last entry loses only what leaks to the previous channel.
            mainDiag[count - 1] = 1.0 - upperDiag[count - 2];

            for (int i = 1; i < count - 1; i++)
            {
                // For example, with leaks of 0.02 and 0.03 into neighbours, the main entry is
                // 0.95.
                mainDiag[i] = 1.0 - lowerDiag[i + 1] - upperDiag[i - 1];
            }

            // Position of the current configuration; the matching curve sits at the same position
            // in every channel's output list.
            int index = 0;
            
            foreach (OutputCurveConfiguration outputCurveConfig
                in wellChannels[0].Input.GlobalParameters.DesiredOutputCurves)
            {
                if (outputCurveConfig.CrosstalkCorrected
                    || outputCurveConfig.HasOriginalYDataPoints)
                {
                    // Skips this configuration; later configurations are still inverted.
                    index += 1;
                    continue;
                }

                // Sized by matrix dimension; the per-channel loops assume the channel count equals
                // this count.
                var oldY = new double[count];
                var newY = new double[count];

                for (int i = 0; i < wellChannels[0].Output.OutputCurves[index].Y.Count; i++)
                {
                    // get old data from all channels per data point
                    for (int x = 0; x < wellChannels.Count; x++)
                    {
                        oldY[x] = wellChannels[x].Output.OutputCurves[index].Y[i];
                    }

                    // The first and last rows have only two terms since they have a single
                    // neighbour.
                    newY[0] = (mainDiag[0] * oldY[0]) + (upperDiag[0] * oldY[1]);
                    newY[count - 1] = (lowerDiag[count - 1] * oldY[count - 2]) + (mainDiag[count - 1] * oldY[count - 1]);
                    for (int x = 1; x < count - 1; x++)
                    {
                        newY[x] = lowerDiag[x] * oldY[x - 1] + mainDiag[x] * oldY[x] + upperDiag[x] * oldY[x + 1];
                    }

                    // set data to all channels per data point
                    for (int x = 0; x < wellChannels.Count; x++)
                    {
                        // Written back only after the whole point is computed, so each row uses
                        // the unmixed values of its neighbours.
                        wellChannels[x].Output.OutputCurves[index].Y[i] = newY[x];
                    }
                }

                index += 1;
            }
        }

        /// <summary>
        /// Subtracts each channel's share of the blank autofluorescence from the inputs and saves
        /// the result as the curve later read as saved Y.
        /// </summary>
        private static void RefreshAutofluorescenceSubtraction(List<ModelController> channelControllers)
        {
            GlobalParameters globalParameters
                = channelControllers[0].Input.GlobalParameters;

            if (globalParameters.AutoFluorescenceSubtractionEnabled
                && channelControllers[0].Output.ParentOutputSet != null)
            {
                // Well-level values are read from the first channel only; all channels share the
                // same parent output set.
                double autofluorescenceValue = channelControllers[0].Output.ParentOutputSet.AutoFluorescenceValue;
                double dyeBaselineSignalComponent = channelControllers[0].Output.ParentOutputSet.DyeBaselineSignalComponent;

                // Nothing is subtracted unless both values are strictly positive.
                if (autofluorescenceValue > 0.0 && dyeBaselineSignalComponent > 0.0)
                {
                    for (int x = 0; x < channelControllers.Count; x++)
                    {
                        for (int i = 0; i < channelControllers[x].Input.Y.Length; i++)
                        {
                            // Scaled per channel by the blank spectrum entry at that channel
                            // index, so the spectrum needs at least one entry per channel.
                            channelControllers[x].Input.Y[i] -= autofluorescenceValue 
                                                                * globalParameters.BlankSignalSpectrum[x];
                        }
                        // Saved so output curves built from saved Y see the subtracted data, while
                        // original Y is left untouched.
                        channelControllers[x].Input.SaveCurve();
                    }
                }
            }
        }

        /// <summary>
        /// Adds back the subtracted autofluorescence for curves configured as not
        /// autofluorescence-corrected.
        /// </summary>
        private static void InvertAutofluorescenceSubtraction(List<ModelController> channelControllers)
        {
            GlobalParameters globalParameters = channelControllers[0].Input.GlobalParameters;

            if (!globalParameters.AutoFluorescenceSubtractionEnabled
                || channelControllers[0].Output.ParentOutputSet == null)
            {
                // We're not using autofluorescence subtraction.
                return;
            }

            double autofluorescenceValue = channelControllers[0].Output.ParentOutputSet.AutoFluorescenceValue;
            double dyeBaselineSignalComponent = channelControllers[0].Output.ParentOutputSet.DyeBaselineSignalComponent;

            // Abort if AF factor wasn't saved as a property, or if AF wasn't
            // subtracted out in the first place.
            if (autofluorescenceValue <= 0.0 || dyeBaselineSignalComponent <= 0.0)
                return;

            // for each channel...
            for (int j = 0; j < channelControllers.Count; j++)
            {
                var channelController = channelControllers[j];

                // for each curve...
                foreach (var outputCurve in channelController.Output.OutputCurves)
                {
                    // These curves either want the corrected values or were built from original Y,
                    // which never had the subtraction.
                    if (outputCurve.DesiredCurveConfig.AfsCorrected ||
                        outputCurve.DesiredCurveConfig.HasOriginalYDataPoints)
                    {
                        continue;
                    }

                    // for each data point...
                    for (int i = 0; i < outputCurve.Y.Count; i++)
                    {
                        // Mirrors the forward subtraction with the same channel-indexed spectrum
                        // factor.
                        outputCurve.Y[i] += autofluorescenceValue * channelController.Input.GlobalParameters.BlankSignalSpectrum[j];
                    }
                }
            }
        }

        /// <summary>
        ///   Retrieves values of X and Y for a particular configuration of output.
        /// </summary>
        ///
        /// <param name="desiredCurve">Configuration item describing the shape of the curve to represent as points.</param>
        ///
        private void CreateFullCurve(OutputCurveConfiguration desiredCurve)
        {
            // Stored first because the later steps read their options from this configuration.
            DesiredCurveConfig = desiredCurve;

            // Copies, so removing points from this curve never alters the channel's input.
            X = new List<double>(currentController.Input.XOriginal);
            if (desiredCurve.HasOriginalYDataPoints)
            {
                dataY = new List<double>(currentController.Input.YOriginal);
            }
            else
            {
                // Saved Y holds crosstalk and autofluorescence corrected values when those steps
                // ran.
                dataY = new List<double>(currentController.Input.YSaved);
            }

            modelY = new List<double>();
            if (currentController.Output.OptimalModel != null)
            {
                for (int i = 0; i < X.Count; i++)
                {
                    modelY.Add(currentController.Output.OptimalModel.Value(X[i]));
                }
            }
            else
            {
                // Without a fitted model, model-based Y falls back to the data, so every data type
                // yields the data.
                modelY = new List<double>(dataY);
            }

            switch (desiredCurve.DataTypeSelection)
            {
                // Points taken from the model. Good for initial curves.
                case OutputCurveConfiguration.DataType.Model:
                    Y = new List<double>(modelY);
                    break;
                // Points taken from the original data. Good for final curves.
                case OutputCurveConfiguration.DataType.InputData:
                    Y = new List<double>(dataY);
                    break;
                // Points taken as an average between the  model and original data.
                case OutputCurveConfiguration.DataType.ModelInputDataAverage:
                    Y = new List<double>();
                    for (int i = 0; i < X.Count; i++)
                    {
                        Y.Add((modelY[i] + dataY[i]) / 2.0);
                    }
                    break;
                // Points taken weighting the original data 3:1
                case OutputCurveConfiguration.DataType.ModelInputDataWeightedAverage:
                    Y = new List<double>();
                    for (int i = 0; i < X.Count; i++)
                    {
                        // Weighted 3:1 toward the data; model 10 and data 14 give 13.
                        Y.Add((modelY[i] + 3.0 * dataY[i]) / 4.0);
                    }
                    break;
            }
        }

        /// <summary>
        ///   Removes from the present curve those points that were rejected by the forward and backward
        ///   stepwise outlier detection algorithm.
        /// </summary>
        ///
        private void HandleOutlierGaps()
        {
            // Doesn't handle outlier data.
            if (DesiredCurveConfig.OutlierHandlingSelection == OutputCurveConfiguration.OutlierHandlingType.Keep)
                return;

            // Outliers got rejected!
            List<double> outlierLocations = currentController.Output.OutlierLocations;
            
            // Outlier positions are matched by exact X value, not by index.
            for (int i = 0; i < X.Count; i++)
            {
                if (outlierLocations.Contains(X[i]))
                {
                    // "Leave gap":
                    if (DesiredCurveConfig.OutlierHandlingSelection == OutputCurveConfiguration.OutlierHandlingType.LeaveGap)
                    {
                        // remove outlier datapoint.
                        X.RemoveAt(i);
                        Y.RemoveAt(i);
                        // Stepping back keeps the next point from being skipped after the removal.
                        i--;
                    }
                    // some type of outliers handling.
                    else
                    {
                        switch (DesiredCurveConfig.DataTypeSelection)
                        {
                            // Points taken from the model. Good for initial curves.
                            case OutputCurveConfiguration.DataType.Model:
                                // Model points are not affected by data outliers, so they are
                                // kept.
                                break;
                            // Points taken from the original data. Good for final curves.
                            case OutputCurveConfiguration.DataType.InputData:
                                // The outlying data point is replaced by the model value at the
                                // same X.
                                Y[i] = modelY[i];
                                break;
                            // Points taken as an average between the  model and original data.
                            case OutputCurveConfiguration.DataType.ModelInputDataAverage:
                                // Indexing modelY and dataY with i holds only because no point has
                                // been removed in this branch.
                                Y[i] = (modelY[i] + dataY[i]) / 2.0;
                                break;
                            // Points taken weighting the original data 3:1
                            case OutputCurveConfiguration.DataType.ModelInputDataWeightedAverage:
                                Y[i] = (modelY[i] + 3.0 * dataY[i]) / 4.0;
                                break;
                        }
                    } // OutputCurveConfiguration.OutlierHandlingType.LeaveGap
                }
            }
        }

        /// <summary>
        ///   Removes from the present curve both the initial "step" value given to every point after the
        ///   first cycle, and the adverse side effect brought by the optical adjustment factor.
        /// </summary>
        ///
        /// <remarks>
        ///   The model's jump effect kicks in after a particular number of cycles, and is accounted for at
        ///   the model level already. We simply take it out for a particular point here, using the aberration
        ///   at the very step where the jump takes place.
        /// </remarks>
        ///
        private void SubtractStepJumpAndSideEffects()
        {
            // All three corrections evaluate the model, so none apply without one.
            if (currentController.Output.OptimalModel == null)
                return;

            if (DesiredCurveConfig.StepCorrected)
            {
                for (int i = 0; i < Y.Count; i++)
                {
                    // Removes the difference between the full model and its step-corrected form at
                    // each X.
                    double adj = currentController.Output.OptimalModel.Value(X[i]) -
                                 currentController.Output.OptimalModel.StepCorrectedValue(X[i]);
                    Y[i] -= adj;
                }
            }

            if (DesiredCurveConfig.JumpCorrected)
            {
                // The jump condition requires this condition or the jump height is NaN
                // Only remove the step effect if a jump is 100% needed.
                if (!double.IsNaN(currentController.Output.JumpHeight))
                {
                    double jump = currentController.Output.JumpHeight;
                    int signum = 0;

                    // Locates the jump cycle by exact X match; if none matches, signum stays 0 and
                    // only the first point is shifted.
                    for (int i = 0; i < X.Count; i++)
                    {
                        if (X[i] == currentController.Output.JumpCycle)
                        {
                            signum = i;
                            break;
                        }
                    }

                    // The jump is subtracted from every point up to and including the jump cycle.
                    for (int i = 0; i <= signum; i++)
                    {
                        Y[i] -= jump;
                    }
                }
            }

            if (DesiredCurveConfig.SideEffectCorrected)
            {
                for (int i = 0; i < Y.Count; i++)
                {
                    // Removes what the side effect adds on top of the step-corrected model.
                    double adj = currentController.Output.OptimalModel.StepCorrectedValue(X[i]) -
                                 currentController.Output.OptimalModel.SideEffectCorrectedValue(X[i]);
                    Y[i] -= adj;
                }
            }
        }

        /// <summary>
        ///   Trims down the actual range of X and Y covered by the present curve down to a
        ///   special set of boundaries.
        /// </summary>
        ///
        /// <param name="low">The smallest possible value of X.</param>
        /// <param name="high">The largest value of X.</param>
        ///
        internal void CropCurves(double low, double high)
        {
            // sanity check
            if (low >= high)
                return;

            // Assumes X ascending: trimming stops at the first point inside the bound on each end.
            while (X.Count > 0 && X[0] < low)
            {
                X.RemoveAt(0);
                Y.RemoveAt(0);
                // dataY and modelY are trimmed in step with X and Y so indices keep matching.
                dataY.RemoveAt(0);
                modelY.RemoveAt(0);
            }

            while (X.Count > 0 && X[X.Count - 1] > high)
            {
                X.RemoveAt(X.Count - 1);
                Y.RemoveAt(Y.Count - 1);
                dataY.RemoveAt(dataY.Count - 1);
                modelY.RemoveAt(modelY.Count - 1);
            }
        }

        /// <summary>
        ///   Scales the present set of Y values with the log10 function, implicitly turning them into
        ///   a dimensionless quantity.
        /// </summary>
        ///
        /// <remarks>
        ///   This is an implicit change of the units of Y, that gets reflected in the output curve
        ///   (<see cref="OutputCurveConfiguration.UseLogarithmicUnits"/>, if required).
        /// </remarks>
        ///
        internal void LogScale()
        {
            if (DesiredCurveConfig.UseLogarithmicUnits)
            {
                for (int i = 0; i < Y.Count; i++)
                {
                    // Log10 is undefined at or below zero, so such points become NaN rather than
                    // throwing.
                    Y[i] = (Y[i] > 0.0) ? Math.Log10(Y[i]) : double.NaN;
                }
            }
        }

        /// <summary>
        ///   Takes the original set of Y values and subjects them to the desired normalization scheme.
        /// </summary>
        ///
        internal void Normalize()
        {
            switch (DesiredCurveConfig.NormalizationTypeSelection)
            {
                case OutputCurveConfiguration.NormalizationType.None:
                    break;
                case OutputCurveConfiguration.NormalizationType.BaselineSubstractedInterceptNormed:
                    for (int i = 0; i < Y.Count; i++)
                    {
                        // Parameters[1] acts as the baseline scale and Parameters[2] as its slope;
                        // the result is zero where Y equals the baseline.
                        Y[i] = (Y[i] / currentController.Output.Parameters[1])
                               - (1.0 + currentController.Output.Parameters[2] * X[i]);
                    }
                    break;
                case OutputCurveConfiguration.NormalizationType.BaselineSubstractedGrowthNormed:
                    // NaN parameters count as zero so one missing term does not make every point
                    // NaN.
                    double growth = (double.IsNaN(currentController.Output.Parameters[3]) ?
                            0.0 : currentController.Output.Parameters[3])
                            + (double.IsNaN(currentController.Output.Parameters[8]) ?
                            0.0 : currentController.Output.Parameters[8]);

                    // Growth is scaled by Parameters[1] to match the units of Y minus baseline.
                    growth *= currentController.Output.Parameters[1];
                    for (int i = 0; i < Y.Count; i++)
                    {
                        Y[i] = (Y[i] - (currentController.Output.Parameters[1]
                                        * (1.0 + currentController.Output.Parameters[2]
                                        * X[i])))
                               / growth;
                    }
                    break;
                case OutputCurveConfiguration.NormalizationType.BaselineSubstractedNoiseNormed:
                    for (int i = 0; i < Y.Count; i++)
                    {
                        // Divides by the fit's standard error, so results read in noise units.
                        Y[i] = (Y[i] - (currentController.Output.Parameters[1]
                                        * (1.0 + currentController.Output.Parameters[2] * X[i])))
                               / currentController.Output.StandardErrorModelFit;
                    }
                    break;
                case OutputCurveConfiguration.NormalizationType.BaselineSubstracted:
                    for (int i = 0; i < Y.Count; i++)
                    {
                        Y[i] = Y[i] - (currentController.Output.Parameters[1]
                                        * (1.0 + currentController.Output.Parameters[2] * X[i]));
                    }
                    break;
                case OutputCurveConfiguration.NormalizationType.BaselineGrowthMixed:
                    growth = (double.IsNaN(currentController.Output.Parameters[3]) ?
                        0.0 :
                        currentController.Output.Parameters[3])
                        + (double.IsNaN(currentController.Output.Parameters[8]) ? 0.0 : currentController.Output.Parameters[8]);
                    for (int i = 0; i < Y.Count; i++)
                    {
                        // Mixes intercept and growth normalization; a tau of zero reduces to
                        // intercept normalization.
                        Y[i] = ((Y[i] / currentController.Output.Parameters[1])
                              - (1.0 + currentController.Output.Parameters[2] * X[i]))
                               / (1.0 + currentController.Input.InterceptGrowthMixTau * growth);
                    }
                    break;
            }
        }

        #endregion

    }
}
