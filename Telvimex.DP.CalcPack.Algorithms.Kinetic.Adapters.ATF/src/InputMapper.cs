using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvimex.DP.CalcPack.Algorithms.Adapters.Common;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;
using Telvimex.DP.CalcPack.Common.Algorithm.Interface21;
using Global = Telvimex.DP.CalcPack.Algorithms.Kinetic.Adapters.ATF.Parameters.Input.Global;
using FilterSpecific = Telvimex.DP.CalcPack.Algorithms.Kinetic.Adapters.ATF.Parameters.Input.FilterSpecific;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Adapters.ATF
{
    /// <summary>
    /// Maps the string parameters of the host (see Parameters.Input) onto the kinetic Input and
    /// GlobalParameters. A parameter the host does not pass takes its declared default. Values are
    /// lists separated by ';'; where a parameter holds several lists they are separated by '/'.
    /// Numbers use the invariant culture.
    /// </summary>
    public static class InputMapper
    {
        private const char ValueSeparator = ';';
        private const char GroupSeparator = '/';

        /// <summary>
        /// Reads the set-wide parameters:
        /// "1 Step" = step cycle; reverse step cycle; lowest cycle kept; highest cycle kept (0 = all),
        /// "2 Crosstalk Method" = crosstalk method (-1 off, 0 matrix correction only, 1 to 3 crosstalk
        /// regression with positive, valid or growing neighbours),
        /// "3 NCE up" / "4 NCE down" = factors / lower projection limits / upper projection limits,
        /// for the channel above / below (one value per channel pair),
        /// "5 SPN/Dye" = maximal signal projection number / blank spectrum / dye spectrum,
        /// "6 Output Curve" = one code per output curve, the last being the main one (see
        /// <see cref="CurveConfiguration"/>),
        /// "7 IC/QS" = internal control channel per channel / qualitative result method per channel,
        /// "8 Quant Method" = titer method per channel,
        /// "9 Quant Coefficients" = titer coefficients, one list per channel.
        /// </summary>
        public static GlobalParameters ExtractGlobalParameters(IInputSet inputSet)
        {
            var globalParameters = new GlobalParameters();

            var step = Groups(Text(inputSet, Global.Step))[0];
            globalParameters.StepCycle = (int)Value(step, 0, 0);
            globalParameters.ReverseStepCycle = (int)Value(step, 1, 0);
            globalParameters.InputCroppingBoundaryLow = Value(step, 2, 0.0);
            double high = Value(step, 3, 0.0);
            globalParameters.InputCroppingBoundaryHigh = high > 0.0 ? high : double.PositiveInfinity;

            globalParameters.CrosstalkMethod = (int)Value(Groups(Text(inputSet, Global.Crosstalk))[0], 0, 0);

            var up = Groups(Text(inputSet, Global.NceUp));
            Fill(globalParameters.CrosstalkFactors[0], up, 0);
            Fill(globalParameters.CrosstalkFactorsProjectionLimits[0], up, 1);
            Fill(globalParameters.CrosstalkFactorsProjectionLimits[2], up, 2);
            var down = Groups(Text(inputSet, Global.NceDown));
            Fill(globalParameters.CrosstalkFactors[1], down, 0);
            Fill(globalParameters.CrosstalkFactorsProjectionLimits[1], down, 1);
            Fill(globalParameters.CrosstalkFactorsProjectionLimits[3], down, 2);

            var spn = Groups(Text(inputSet, Global.SPNDye));
            globalParameters.MaxValidSignalProjectionNumber = Value(spn[0], 0, 0.0);
            Fill(globalParameters.BlankSignalSpectrum, spn, 1);
            Fill(globalParameters.DyeSignalSpectrum, spn, 2);

            globalParameters.DesiredOutputCurves = Groups(Text(inputSet, Global.OutputConfiguration))[0]
                .Select(code => CurveConfiguration((int)Parse(code))).ToList();

            var icQs = Groups(Text(inputSet, Global.IcQs));
            var controlChannels = new double[globalParameters.InternalControlChannels.Length];
            var qualitativeMethods = new double[globalParameters.QualitativeResultMethod.Length];
            Fill(controlChannels, icQs, 0);
            Fill(qualitativeMethods, icQs, 1);
            globalParameters.InternalControlChannels = controlChannels.Select(v => (int)v).ToArray();
            globalParameters.QualitativeResultMethod = qualitativeMethods.Select(v => (int)v).ToArray();

            var quantMethods = new double[globalParameters.QuantificationMethod.Length];
            Fill(quantMethods, Groups(Text(inputSet, Global.QuantMethods)), 0);
            globalParameters.QuantificationMethod = quantMethods.Select(v => (GlobalParameters.TiterMethod)(int)v).ToArray();

            var coefficients = Groups(Text(inputSet, Global.QuantCoefficients));
            for (int i = 0; i < globalParameters.QuantificationParameters.Length; i++)
            {
                Fill(globalParameters.QuantificationParameters[i], coefficients, i);
            }

            return globalParameters;
        }

        /// <summary>
        /// Builds the Input of one curve from its values and parameters:
        /// "1 Model" = ids of the models to fit,
        /// "2 Regression" = weighting method; merit method,
        /// "3 Outlier" = outlier criterion; maximal number of outliers,
        /// "4 Validity" = validity criterion (negative: drift check); relative validity,
        /// "5 Increase" = limits RFI; F value; MRS; ERI (a second four give the positive limits),
        /// "6 CT Method" = Ct method; threshold; second threshold (method 19: mixing factor),
        /// "7 CT Ranges" = highest Ct of a positive; lowest valid Ct; highest Ct short of negative.
        /// </summary>
        public static Input ExtractFilterSpecificParameters(ICurve curve)
        {
            var input = new Input
            {
                X = (double[])curve.XValues.Clone(),
                Y = (double[])curve.YValues.Clone()
            };

            input.ModelSet = Groups(Text(curve, FilterSpecific.ModelSet))[0].Select(v => (int)Parse(v)).ToList();

            var regression = Groups(Text(curve, FilterSpecific.RegressionSettings))[0];
            input.WeightingMethod = (int)Value(regression, 0, input.WeightingMethod);
            input.MeritMethod = (int)Value(regression, 1, input.MeritMethod);

            var outlier = Groups(Text(curve, FilterSpecific.OutlierSettings))[0];
            input.OutlierCriterion = Value(outlier, 0, input.OutlierCriterion);
            input.MaxOutliersCount = (int)Value(outlier, 1, input.MaxOutliersCount);

            var validity = Groups(Text(curve, FilterSpecific.ValiditySettings))[0];
            input.ValidityCriterion = Value(validity, 0, input.ValidityCriterion);
            input.RelativeValidity = Value(validity, 1, input.RelativeValidity);

            var increase = Groups(Text(curve, FilterSpecific.IncreaseLimits))[0];
            input.RelativeFuorescenceIncreaseNeg = Value(increase, 0, input.RelativeFuorescenceIncreaseNeg);
            input.FvalueNeg = Value(increase, 1, input.FvalueNeg);
            input.MaximumRelativeSlopeNeg = Value(increase, 2, input.MaximumRelativeSlopeNeg);
            input.EndpointRelativeIncreaseNeg = Value(increase, 3, input.EndpointRelativeIncreaseNeg);
            input.RelativeFluorescenceIncreasePos = Value(increase, 4, input.RelativeFuorescenceIncreaseNeg);
            input.FvaluePos = Value(increase, 5, input.FvalueNeg);
            input.MaximumRelativeSlopePos = Value(increase, 6, input.MaximumRelativeSlopeNeg);
            input.EndpointRelativeIncreasePos = Value(increase, 7, input.EndpointRelativeIncreaseNeg);

            var ctMethod = Groups(Text(curve, FilterSpecific.CtMethodNThreshold))[0];
            input.CtMethod = (int)Value(ctMethod, 0, input.CtMethod);
            input.CtThreshold = Value(ctMethod, 1, input.CtThreshold);
            if (input.CtMethod == 19)
            {
                input.InterceptGrowthMixTau = Value(ctMethod, 2, input.InterceptGrowthMixTau);
            }
            else
            {
                input.CtThreshold2 = Value(ctMethod, 2, input.CtThreshold2);
            }

            var ctRanges = Groups(Text(curve, FilterSpecific.CtValidityLimits))[0];
            input.CtPos = Value(ctRanges, 0, input.CtPos);
            input.CtLow = Value(ctRanges, 1, input.CtLow);
            input.CtNeg = Value(ctRanges, 2, input.CtPos);

            return input;
        }

        /// <summary>
        /// Output curve code, a sum of: 1 = corrected (crosstalk, step, jump, side effect and
        /// autofluorescence removed, outliers replaced by the model), 2 = model instead of data,
        /// 4 = baseline subtracted, 8 = logarithmic units, 16 = cropped. 0 is the curve as measured.
        /// </summary>
        private static OutputCurveConfiguration CurveConfiguration(int code)
        {
            var configuration = new OutputCurveConfiguration();
            bool corrected = (code & 1) != 0;
            configuration.CrosstalkCorrected = corrected;
            configuration.StepCorrected = corrected;
            configuration.JumpCorrected = corrected;
            configuration.SideEffectCorrected = corrected;
            configuration.AfsCorrected = corrected;
            configuration.OutlierHandlingSelection = corrected ? OutputCurveConfiguration.OutlierHandlingType.Interpolate : OutputCurveConfiguration.OutlierHandlingType.Keep;
            configuration.DataTypeSelection = (code & 2) != 0 ? OutputCurveConfiguration.DataType.Model : OutputCurveConfiguration.DataType.InputData;
            configuration.NormalizationTypeSelection = (code & 4) != 0 ? OutputCurveConfiguration.NormalizationType.BaselineSubstracted : OutputCurveConfiguration.NormalizationType.None;
            configuration.UseLogarithmicUnits = (code & 8) != 0;
            configuration.Cropped = (code & 16) != 0;
            return configuration;
        }

        private static string Text(IParameterProvider provider, AlgorithmParameter parameter)
        {
            return Convert.ToString(provider.GetParameter(parameter.Name) ?? parameter.Value, CultureInfo.InvariantCulture);
        }

        private static List<string[]> Groups(string text)
        {
            return (text ?? string.Empty).Split(GroupSeparator)
                .Select(group => group.Split(new[] { ValueSeparator }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToArray())
                .ToList();
        }

        private static double Value(string[] values, int index, double defaultValue)
        {
            return index < values.Length ? Parse(values[index]) : defaultValue;
        }

        /// <summary>
        /// Copies group number <paramref name="group"/> into the start of the target; the rest of
        /// the target keeps its values.
        /// </summary>
        private static void Fill(double[] target, List<string[]> groups, int group)
        {
            if (group >= groups.Count)
            {
                return;
            }

            for (int i = 0; i < Math.Min(target.Length, groups[group].Length); i++)
            {
                target[i] = Parse(groups[group][i]);
            }
        }

        private static double Parse(string value)
        {
            return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
