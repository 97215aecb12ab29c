/*
 * Combines the per-channel results of one multi-channel measurement. SubtractAutoFluorescence fits
 * the channel baselines against a blank and a dye spectrum and removes the blank share from the
 * raw data in place. QualitativeResult and Quantification derive each channel's final call and
 * titer from its intermediate result and Ct, together with those of its configured internal
 * control channel. SignalProjectionNumber compares the baseline pattern with the blank spectrum
 * and can mark every channel Invalid. All four treat Outputs[i] as the result for Inputs[i] and
 * read a channel's baseline from Parameters[1], so those results must be present first.
 */
using System;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.ErrorHandling;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic
{
    internal class MultichannelCalculation
    {
        private readonly GlobalParameters currentGlobalParameters;
        private readonly InputSet inputSet;
        private readonly OutputSet outputSet;

        public MultichannelCalculation(InputSet inputSet, OutputSet outputSet, GlobalParameters globalParameters)
        {
            this.inputSet = inputSet;
            this.outputSet = outputSet;
            currentGlobalParameters = globalParameters;
        }

        /// <summary>
        /// Returns true only when the system was solved and both coefficients are positive, in
        /// which case every input's Y values have been changed; any exception, solver errors
        /// included, becomes a message on the output set and a false result.
        /// </summary>
        public bool SubtractAutoFluorescence()
        {
            var result = false;
            if (!currentGlobalParameters.AutoFluorescenceSubtractionEnabled)
            {
                return result;
            }

            try
            {
                // Sized for six channels: the spectra always fill six rows, baselines past the
                // last input stay 0, and more than six inputs make the baseline loop throw into
                // the catch.
                var coefficients = new double[2];
                var baselines = new double[6];
                var spectra = new double[6,2];
                for (var i = 0; i < 6; i++)
                {
                    spectra[i, 0] = currentGlobalParameters.BlankSignalSpectrum[i];
                    spectra[i, 1] = currentGlobalParameters.DyeSignalSpectrum[i];
                }
                for (var i = 0; i < inputSet.Inputs.Length; i++)
                {
                    baselines[i] = outputSet.Outputs[i].Parameters[1];
                }
                // Least squares for baselines ≈ coefficients[0]·blank + coefficients[1]·dye: S^T·S
                // fills the first two columns and S^T·baselines the third, forming the augmented
                // normal equations.
                var normalEquations = new double[2,3];
                var spectraTransposed = MatrixOperations.Transpose(spectra);
                MatrixOperations.InsertMatrix(normalEquations, MatrixOperations.Multiply(spectraTransposed, spectra), 0, 0);
                var projectedBaselines = MatrixOperations.Multiply(spectraTransposed, baselines);
                MatrixOperations.InsertVector(normalEquations, projectedBaselines, 0, 2);
                double determinant;
                LinearSystem.SolveLinearSystem(normalEquations, coefficients, out determinant);
                // Both coefficients are reported even when no subtraction follows.
                outputSet.AutoFluorescenceValue = coefficients[0];
                outputSet.DyeBaselineSignalComponent = coefficients[1];
                if (coefficients[0] > 0.0 && coefficients[1] > 0.0)
                {
                    for (var i = 0; i < inputSet.Inputs.Length; i++)
                    {
                        var input = inputSet.Inputs[i];
                        for (var j = 0; j < input.NumberOfData; j++)
                        {
                            // Every sample of a channel drops by the same constant, the fitted
                            // blank amount times that channel's blank spectrum value; for example,
                            // 100 and 0.3 subtract 30.
                            input.Y[j] -= coefficients[0]*currentGlobalParameters.BlankSignalSpectrum[i];
                        }
                    }
                    result = true;
                }
            }
            catch (Exception ex)
            {
                outputSet.SetMessages(new Message(ErrorCode.General,
                    string.Concat(OutputMessages.MultichannelCalculationError, "(", ex.Message, ")")));
            }
            return result;
        }

        public void QualitativeResult()
        {
            // A method outside 1–3 gives Undefined. A control number outside 1..Inputs.Length
            // leaves QualitativeResult as it was. Otherwise the result starts as Invalid and
            // changes only when the method's rule holds. The control number is one-based and may
            // name the channel itself.
            for (var i = 0; i < inputSet.Inputs.Length; i++)
            {
                var output = outputSet.Outputs[i];
                if (currentGlobalParameters.QualitativeResultMethod[i] < 1 ||
                    currentGlobalParameters.QualitativeResultMethod[i] > 3)
                {
                    output.QualitativeResult = IntermediateResultStrings.Undefined;
                    continue;
                }
                if (currentGlobalParameters.InternalControlChannels[i] < 1 ||
                    currentGlobalParameters.InternalControlChannels[i] > inputSet.Inputs.Length)
                {
                    continue;
                }
                var controlOutput = outputSet.Outputs[currentGlobalParameters.InternalControlChannels[i] - 1];
                output.QualitativeResult = IntermediateResultStrings.Invalid;
                switch (currentGlobalParameters.QualitativeResultMethod[i])
                {
                    // Method 1 keeps Positive or Indetermined unless the control is Invalid, and
                    // gives Negative only when the control is Positive.
                    case 1:
                        if (output.IntermediateResult == IntermediateResultStrings.Positive)
                        {
                            if (controlOutput.IntermediateResult != IntermediateResultStrings.Invalid)
                            {
                                output.QualitativeResult = IntermediateResultStrings.Positive;
                            }
                        }
                        else if (output.IntermediateResult == IntermediateResultStrings.Indetermined)
                        {
                            if (controlOutput.IntermediateResult != IntermediateResultStrings.Invalid)
                            {
                                output.QualitativeResult = IntermediateResultStrings.Indetermined;
                            }
                        }
                        else
                        {
                            if (output.IntermediateResult == IntermediateResultStrings.Negative &&
                                controlOutput.IntermediateResult == IntermediateResultStrings.Positive)
                            {
                                output.QualitativeResult = IntermediateResultStrings.Negative;
                            }
                        }
                        break;
                    // Method 2 reports only Negative with a Positive control; anything else stays
                    // Invalid.
                    case 2:
                        if (output.IntermediateResult == IntermediateResultStrings.Negative &&
                            controlOutput.IntermediateResult == IntermediateResultStrings.Positive)
                        {
                            output.QualitativeResult = IntermediateResultStrings.Negative;
                        }
                        break;
                    // Method 3 gives Positive only when both channel and control are Positive.
                    case 3:
                        if (output.IntermediateResult == IntermediateResultStrings.Positive &&
                            controlOutput.IntermediateResult == IntermediateResultStrings.Positive)
                        {
                            output.QualitativeResult = IntermediateResultStrings.Positive;
                        }
                        break;
                }
            }
        }

        public void Quantification()
        {
            // A titer is computed only for channels with a quantification method and a Positive
            // intermediate result; all others keep their Titer as it was.
            for (var i = 0; i < inputSet.Inputs.Length; i++)
            {
                if (currentGlobalParameters.QuantificationMethod[i] !=
                    GlobalParameters.TiterMethod.None)
                {
                    if (outputSet.Outputs[i].IntermediateResult == IntermediateResultStrings.Positive)
                    {
                        var titerCalculator = new TiterCalculator(currentGlobalParameters.QuantificationParameters, i);
                        var output = outputSet.Outputs[i];
                        // A parameter set that does not fit the method gives a message and NaN.
                        if (!titerCalculator.IsValidParameterConfiguration(currentGlobalParameters.QuantificationMethod[i]))
                        {
                            output.MessageList.Add(ErrorCode.General,
                                OutputMessages.InvalidTiterConfiguration);
                            output.Titer = double.NaN;
                        }
                        else
                        {
                            var ct = outputSet.Outputs[i].Ct1;
                            Output controlOutput = null;
                            double deltaCt = double.NaN;
                            // Codes of 10 and above need a control channel. An out-of-range
                            // control number gives a message and NaN and skips the range check
                            // below. A valid control that is not Positive leaves deltaCt at NaN,
                            // which then goes into the titer formula, and DeltaCt is not written.
                            if ((int)currentGlobalParameters.QuantificationMethod[i] >= 10)
                            {
                                if (currentGlobalParameters.InternalControlChannels[i] > 0 &&
                                    currentGlobalParameters.InternalControlChannels[i] <= inputSet.Inputs.Length)
                                {
                                    controlOutput = outputSet.Outputs[currentGlobalParameters.InternalControlChannels[i] - 1];
                                    if (controlOutput.IntermediateResult == IntermediateResultStrings.Positive)
                                    {
                                        // Control Ct minus target Ct, so a target that rises
                                        // earlier gives a positive value; for example, control 28
                                        // and target 24 give 4.
                                        deltaCt = controlOutput.Ct1 - ct;
                                        outputSet.Outputs[i].DeltaCt = deltaCt;
                                    }
                                }
                                else
                                {
                                    output.MessageList.Add(ErrorCode.General,
                                        OutputMessages.InvalidTiterConfiguration);
                                    output.Titer = double.NaN;
                                    continue;
                                }
                            }
                            // One- and two-parameter methods take ct or −deltaCt, this channel's
                            // Ct minus the control's. The polynomial, Rcm2, bump and snake methods
                            // take ct or deltaCt unchanged. A method not listed leaves Titer
                            // unchanged.
                            switch (currentGlobalParameters.QuantificationMethod[i])
                            {
                                case GlobalParameters.TiterMethod.SingleChannelOneParameter:
                                    output.Titer = titerCalculator.OneParameterFunction(ct);
                                    break;
                                case GlobalParameters.TiterMethod.DualChannelOneParameter:
                                    output.Titer = titerCalculator.OneParameterFunction(-deltaCt);
                                    break;
                                case GlobalParameters.TiterMethod.SingleChannelTwoParameter:
                                    output.Titer = titerCalculator.TwoParameter(ct);
                                    break;
                                case GlobalParameters.TiterMethod.DualChannelTwoParameter:
                                    output.Titer = titerCalculator.TwoParameter(-deltaCt);
                                    break;
                                case GlobalParameters.TiterMethod.SingleChannelPolynomial:
                                    output.Titer = titerCalculator.NegativePolynomial(ct);
                                    break;
                                case GlobalParameters.TiterMethod.DualChannelPolynomial:
                                    output.Titer = titerCalculator.PositivePolynomial(deltaCt);
                                    break;
                                case GlobalParameters.TiterMethod.SingleChannelRcm2:
                                    output.Titer = titerCalculator.PositivePolynomial(ct);
                                    break;
                                case GlobalParameters.TiterMethod.DualChannelRcm2:
                                    output.Titer = titerCalculator.PositivePolynomial(deltaCt);
                                    break;
                                // The direct methods use P4 + P6 of the optimal model as a rate.
                                // The single form passes −ct·rate, so ct 20 and rate 0.7 give −14.
                                // The dual form passes the control's Ct·rate minus the target's.
                                case GlobalParameters.TiterMethod.SingleChannelDirect:
                                    output.Titer =
                                        titerCalculator.DirectExponential(-ct*
                                                                          (output.OptimalModel.P4 +
                                                                           output.OptimalModel.P6));
                                    break;
                                case GlobalParameters.TiterMethod.DualChannelDirect:
                                    // controlOutput is null if the method code is below 10. In that case
                                    // this line throws.
                                    var controlExponent = controlOutput.Ct1*(controlOutput.OptimalModel.P4 + controlOutput.OptimalModel.P6);
                                    var targetExponent = ct*(output.OptimalModel.P4 + output.OptimalModel.P6);
                                    output.Titer = titerCalculator.DirectExponential(controlExponent - targetExponent);
                                    break;
                                case GlobalParameters.TiterMethod.SingleChannelBump:
                                    output.Titer = titerCalculator.BumpFunction(ct);
                                    break;
                                case GlobalParameters.TiterMethod.DualChannelBump:
                                    output.Titer = titerCalculator.BumpFunction(deltaCt);
                                    break;
                                case GlobalParameters.TiterMethod.SingleChannelSnake:
                                    output.Titer = titerCalculator.SnakeFunction(ct);
                                    break;
                                case GlobalParameters.TiterMethod.DualChannelSnake:
                                    output.Titer = titerCalculator.SnakeFunction(deltaCt);
                                    break;
                            }
                            // NaN fails both comparisons, so a NaN titer adds no out-of-range
                            // message.
                            if (output.Titer < 0.0 || output.Titer > 1E+50)
                            {
                                output.MessageList.Add(ErrorCode.OutputResultOutOfRange,
                                    OutputMessages.TiterOutOfRange);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cosine of the angle between the channel baselines and the blank spectrum, computed only
        /// for two or more channels. It is 1 when the baselines are proportional to the blank; for
        /// example, baselines (2, 4) and blank (1, 2) give 10/(√20·√5) = 1.
        /// </summary>
        public void SignalProjectionNumber()
        {
            if (inputSet.Inputs.Length <= 1)
            {
                return;
            }

            double dotProduct = 0;
            double baselineNorm = 0;
            double blankNorm = 0;
            for (var i = 0; i < inputSet.Inputs.Length; i++)
            {
                var baseline = outputSet.Outputs[i].Parameters[1];
                var blank = currentGlobalParameters.BlankSignalSpectrum[i];
                baselineNorm += Misc.Square(baseline);
                blankNorm += Misc.Square(blank);
                dotProduct += baseline*blank;
            }
            baselineNorm = Math.Sqrt(baselineNorm);
            blankNorm = Math.Sqrt(blankNorm);
            // A zero baseline or blank vector makes this 0/0, and the resulting NaN fails the
            // limit test below.
            outputSet.SignalProjectionNumber = dotProduct/(baselineNorm*blankNorm);
            // A limit of zero or less turns the check off. Above the limit every channel becomes
            // Invalid with a message, overriding earlier results.
            if (currentGlobalParameters.MaxValidSignalProjectionNumber > 0.0 && outputSet.SignalProjectionNumber > currentGlobalParameters.MaxValidSignalProjectionNumber)
            {
                foreach (var output in outputSet.Outputs)
                {
                    output.IntermediateResult = IntermediateResultStrings.Invalid;
                    output.MessageList.Add(ErrorCode.General,
                        OutputMessages.NoDyeDetected);
                }
            }
        }
    }
}
