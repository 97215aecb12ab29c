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
        /// Fits each channel's baseline level as a·blank + b·dye spectrum by least squares through
        /// the normal equations. Only when both coefficients are positive is a·blank subtracted
        /// from every reading.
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
                var array = new double[2];
                // Assumes at most 6 channels and 6 spectrum entries; more inputs would overrun
                // these arrays.
                var array2 = new double[6];
                var array3 = new double[6,2];
                for (var i = 0; i < 6; i++)
                {
                    array3[i, 0] = currentGlobalParameters.BlankSignalSpectrum[i];
                    array3[i, 1] = currentGlobalParameters.DyeSignalSpectrum[i];
                }
                for (var i = 0; i < inputSet.Inputs.Length; i++)
                {
                    array2[i] = outputSet.Outputs[i].Parameters[1];
                }
                // An augmented 2x3 matrix: the columns [A^T A | A^T y].
                var array4 = new double[2,3];
                var matrix = MatrixOperations.Transpose(array3);
                MatrixOperations.InsertMatrix(array4, MatrixOperations.Multiply(matrix, array3), 0, 0);
                var array5 = MatrixOperations.Multiply(matrix, array2);
                MatrixOperations.InsertVector(array4, array5, 0, 2);
                double result2;
                LinearSystem.SolveLinearSystem(array4, array, out result2);
                outputSet.AutoFluorescenceValue = array[0];
                outputSet.DyeBaselineSignalComponent = array[1];
                // The subtraction is skipped if either component is not positive, yet both fitted
                // values are still reported.
                if (array[0] > 0.0 && array[1] > 0.0)
                {
                    for (var i = 0; i < inputSet.Inputs.Length; i++)
                    {
                        var num = inputSet.Inputs[i];
                        for (var j = 0; j < num.NumberOfData; j++)
                        {
                            // Input.Y is modified in place, so this must run before the curves are
                            // fitted.
                            num.Y[j] -= array[0]*currentGlobalParameters.BlankSignalSpectrum[i];
                        }
                    }
                    result = true;
                }
            }
            catch (Exception ex)
            {
                var outputMessages = outputSet;
                var text = Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface.OutputMessages.MultichannelCalculationError;
                var message = ex.Message;
                outputMessages.SetMessages(new Message(ErrorCode.General,
                    string.Concat(text, "(", message, ")")));
            }
            return result;
        }

        public void QualitativeResult()
        {
            for (var i = 0; i < inputSet.Inputs.Length; i++)
            {
                var output = outputSet.Outputs[i];
                // Only methods 1 to 3 are defined. Any other method gives Undefined, while an
                // invalid control channel leaves the result unchanged.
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
                // The control channel number starts at 1.
                var output2 = outputSet.Outputs[currentGlobalParameters.InternalControlChannels[i] - 1];
                // The result defaults to Invalid, and each rule below only upgrades it.
                output.QualitativeResult = IntermediateResultStrings.Invalid;
                switch (currentGlobalParameters.QualitativeResultMethod[i])
                {
                    // Method 1: a positive or indeterminate target needs a control that is not
                    // invalid, but a negative target needs a positive control.
                    case 1:
                        if (output.IntermediateResult == IntermediateResultStrings.Positive)
                        {
                            if (output2.IntermediateResult != IntermediateResultStrings.Invalid)
                            {
                                output.QualitativeResult = IntermediateResultStrings.Positive;
                            }
                        }
                        else if (output.IntermediateResult == IntermediateResultStrings.Indetermined)
                        {
                            if (output2.IntermediateResult != IntermediateResultStrings.Invalid)
                            {
                                output.QualitativeResult = IntermediateResultStrings.Indetermined;
                            }
                        }
                        else
                        {
                            if (output.IntermediateResult == IntermediateResultStrings.Negative &&
                                output2.IntermediateResult == IntermediateResultStrings.Positive)
                            {
                                output.QualitativeResult = IntermediateResultStrings.Negative;
                            }
                        }
                        break;
                    case 2:
                        if (output.IntermediateResult == IntermediateResultStrings.Negative &&
                            output2.IntermediateResult == IntermediateResultStrings.Positive)
                        {
                            output.QualitativeResult = IntermediateResultStrings.Negative;
                        }
                        break;
                    // Method 3 only reports positive when both the target and the control are
                    // positive.
                    case 3:
                        if (output.IntermediateResult == IntermediateResultStrings.Positive &&
                            output2.IntermediateResult == IntermediateResultStrings.Positive)
                        {
                            output.QualitativeResult = IntermediateResultStrings.Positive;
                        }
                        break;
                }
            }
        }

        public void Quantification()
        {
            for (var i = 0; i < inputSet.Inputs.Length; i++)
            {
                if (currentGlobalParameters.QuantificationMethod[i] !=
                    GlobalParameters.TiterMethod.None)
                {
                    if (outputSet.Outputs[i].IntermediateResult == IntermediateResultStrings.Positive)
                    {
                        var titerCalculator = new TiterCalculator(currentGlobalParameters.QuantificationParameters, i);
                        var output = outputSet.Outputs[i];
                        if (!titerCalculator.IsValidParameterConfiguration(currentGlobalParameters.QuantificationMethod[i]))
                        {
                            output.MessageList.Add(ErrorCode.General,
                                OutputMessages.InvalidTiterConfiguration);
                            output.Titer = double.NaN;
                        }
                        else
                        {
                            var ct = outputSet.Outputs[i].Ct1;
                            Output output2 = null;
                            double num = double.NaN;
                            // Method codes of 10 and above are treated as dual-channel and need a
                            // control channel.
                            if ((int)currentGlobalParameters.QuantificationMethod[i] >= 10)
                            {
                                if (currentGlobalParameters.InternalControlChannels[i] > 0 &&
                                    currentGlobalParameters.InternalControlChannels[i] <= inputSet.Inputs.Length)
                                {
                                    output2 = outputSet.Outputs[currentGlobalParameters.InternalControlChannels[i] - 1];
                                    if (output2.IntermediateResult == IntermediateResultStrings.Positive)
                                    {
                                        // ΔCt = control Ct minus target Ct. It stays NaN when the
                                        // control is not positive, and the titer is then NaN.
                                        num = output2.Ct1 - ct;
                                        outputSet.Outputs[i].DeltaCt = num;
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
                            switch (currentGlobalParameters.QuantificationMethod[i])
                            {
                                case GlobalParameters.TiterMethod.SingleChannelOneParameter:
                                    output.Titer = titerCalculator.OneParameterFunction(ct);
                                    break;
                                case GlobalParameters.TiterMethod.DualChannelOneParameter:
                                    // The one- and two-parameter functions are given -ΔCt, which
                                    // is the target Ct minus the control Ct, so they take the same
                                    // direction as Ct in single-channel mode.
                                    output.Titer = titerCalculator.OneParameterFunction(-num);
                                    break;
                                case GlobalParameters.TiterMethod.SingleChannelTwoParameter:
                                    output.Titer = titerCalculator.TwoParameter(ct);
                                    break;
                                case GlobalParameters.TiterMethod.DualChannelTwoParameter:
                                    output.Titer = titerCalculator.TwoParameter(-num);
                                    break;
                                case GlobalParameters.TiterMethod.SingleChannelPolynomial:
                                    output.Titer = titerCalculator.NegativePolynomial(ct);
                                    break;
                                case GlobalParameters.TiterMethod.DualChannelPolynomial:
                                    output.Titer = titerCalculator.PositivePolynomial(num);
                                    break;
                                case GlobalParameters.TiterMethod.SingleChannelRcm2:
                                    output.Titer = titerCalculator.PositivePolynomial(ct);
                                    break;
                                case GlobalParameters.TiterMethod.DualChannelRcm2:
                                    output.Titer = titerCalculator.PositivePolynomial(num);
                                    break;
                                case GlobalParameters.TiterMethod.SingleChannelDirect:
                                    output.Titer =
                                        titerCalculator.DirectExponential(-ct*
                                                                          (output.OptimalModel.P4 +
                                                                           output.OptimalModel.P6));
                                    break;
                                case GlobalParameters.TiterMethod.DualChannelDirect:
                                    // output2 is null if the method code is below 10. In that case
                                    // this line throws.
                                    var ct3 = output2.Ct1*(output2.OptimalModel.P4 + output2.OptimalModel.P6);
                                    var ct4 = ct*(output.OptimalModel.P4 + output.OptimalModel.P6);
                                    output.Titer = titerCalculator.DirectExponential(ct3 - ct4);
                                    break;
                                case GlobalParameters.TiterMethod.SingleChannelBump:
                                    output.Titer = titerCalculator.BumpFunction(ct);
                                    break;
                                case GlobalParameters.TiterMethod.DualChannelBump:
                                    output.Titer = titerCalculator.BumpFunction(num);
                                    break;
                                case GlobalParameters.TiterMethod.SingleChannelSnake:
                                    output.Titer = titerCalculator.SnakeFunction(ct);
                                    break;
                                case GlobalParameters.TiterMethod.DualChannelSnake:
                                    output.Titer = titerCalculator.SnakeFunction(num);
                                    break;
                            }
                            // Negative titers, titers above 1e50 and NaN titers are treated
                            // differently: a NaN fails both comparisons and is not flagged here.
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
        /// The cosine of the angle between the per-channel baseline levels and the blank spectrum.
        /// A value near 1 means the signal looks like the blank alone.
        /// </summary>
        public void SignalProjectionNumber()
        {
            // With a single channel the cosine is always ±1, so nothing is computed.
            if (inputSet.Inputs.Length <= 1)
            {
                return;
            }

            double num = 0;
            double num2 = 0;
            double num3 = 0;
            for (var i = 0; i < inputSet.Inputs.Length; i++)
            {
                var num4 = outputSet.Outputs[i].Parameters[1];
                var num5 = currentGlobalParameters.BlankSignalSpectrum[i];
                num2 += Misc.Square(num4);
                num3 += Misc.Square(num5);
                num += num4*num5;
            }
            num2 = Math.Sqrt(num2);
            num3 = Math.Sqrt(num3);
            // This is NaN if all baselines or all blank entries are zero.
            outputSet.SignalProjectionNumber = num/(num2*num3);
            // A limit of 0 or below turns the check off. Otherwise every channel is marked
            // Invalid, including ones that were already classified.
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
