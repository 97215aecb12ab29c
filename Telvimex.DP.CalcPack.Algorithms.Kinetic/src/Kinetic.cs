using System;
using System.Collections.Generic;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.ErrorHandling;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic
{
    /// <summary>
    /// Runs the kinetic analysis of one well: each input of the set is one channel (filter) of the
    /// well. Every channel is fitted with the models of its model set, the best model by the
    /// Schwarz criterion is kept, and Ct, curve measures, call, output curves and project results
    /// are derived from it. The well-wide steps (autofluorescence, crosstalk regression, signal
    /// projection, qualitative result, quantification) act on all channels together.
    /// </summary>
    public class Kinetic
    {
        /// <summary>
        /// Model id of the straight line that the F value compares the fitted model with.
        /// </summary>
        private const int LineModelId = 0;

        public Kinetic()
        {
            GlobalParameters = new GlobalParameters();
        }

        /// <summary>
        /// The well-wide settings used by the next <see cref="CalculateSet"/>.
        /// </summary>
        public GlobalParameters GlobalParameters { get; set; }

        /// <summary>
        /// Analyses one well; the outputs are in the order of the inputs. Errors end up as
        /// messages of the outputs, whose results then stay Invalid.
        /// </summary>
        public OutputSet CalculateSet(InputSet inputSet)
        {
            if (inputSet == null || inputSet.Inputs == null)
            {
                throw new ArgumentNullException("inputSet");
            }

            var outputSet = new OutputSet(inputSet);
            var controllers = new List<ModelController>();

            try
            {
                inputSet.Initialize(GlobalParameters);
                GlobalParameters.Validate(inputSet.Inputs.Length);

                for (int i = 0; i < inputSet.Inputs.Length; i++)
                {
                    var controller = new ModelController(inputSet.Inputs[i]);
                    Attach(controller, outputSet, i);
                    controllers.Add(controller);
                    Guarded(controller, () =>
                    {
                        if (PrepareChannel(controller))
                        {
                            FitChannel(controller);
                            AnalyzeChannel(controller);
                        }
                    });
                }

                var multichannel = new MultichannelCalculation(inputSet, outputSet, GlobalParameters);
                if (multichannel.SubtractAutoFluorescence())
                {
                    foreach (var controller in controllers)
                    {
                        var fitted = controller;
                        Guarded(fitted, () => Refit(fitted));
                    }
                }

                CrosstalkRegression(controllers, outputSet);

                multichannel.SignalProjectionNumber();
                multichannel.QualitativeResult();
                multichannel.Quantification();

                OutputCurve.CreateAndAddTo(controllers);

                foreach (var controller in controllers)
                {
                    controller.Output.ProjectSpecificOutputsCalculator.CalculateProjectResults(controller);
                }
            }
            catch (Exception ex)
            {
                outputSet.SetMessages(ex);
            }

            return outputSet;
        }

        private static void Attach(ModelController controller, OutputSet outputSet, int index)
        {
            controller.Output.ParentOutputSet = outputSet;
            outputSet.Outputs[index] = controller.Output;
        }

        /// <summary>
        /// Runs one channel step; a failure is recorded on that channel only.
        /// </summary>
        private static void Guarded(ModelController controller, Action step)
        {
            try
            {
                step();
            }
            catch (MessageList list)
            {
                controller.Output.MessageList.AddRange(list.ActualMessages);
            }
            catch (Message message)
            {
                controller.Output.MessageList.Add(message.ErrorId, message.Text);
            }
            catch (Exception ex)
            {
                controller.Output.MessageList.Add(ErrorCode.ExceptionThrown, ex.Message);
            }
        }

        /// <summary>
        /// Validates the channel input, crops it and sets its weights. Returns false when the
        /// input is invalid; its messages are then on the output.
        /// </summary>
        private bool PrepareChannel(ModelController controller)
        {
            var input = controller.Input;
            var messages = input.Validate();
            if (messages.Count > 0)
            {
                controller.Output.MessageList.AddRange(messages);
                return false;
            }

            input.CropInput(GlobalParameters.InputCroppingBoundaryLow, GlobalParameters.InputCroppingBoundaryHigh);
            input.Weights = WeightsGenerator.CalculateWeights(input.WeightingMethod, input.X, input.Y);
            return true;
        }

        /// <summary>
        /// Fits the model set, corrects a signal jump and removes outliers, refitting after each
        /// change of the data.
        /// </summary>
        private static void FitChannel(ModelController controller)
        {
            FitModelSet(controller);

            if (controller.Output.OptimalModel != null && !controller.Input.SkipRegression && controller.JumpCorrection())
            {
                FitModelSet(controller);
            }

            RemoveOutliers(controller);
        }

        private static void FitModelSet(ModelController controller)
        {
            // A zero criterion makes the first model of the set the starting best model.
            controller.Output.SchwarzInformationCriterion = 0.0;
            foreach (int modelId in controller.Input.ModelSet)
            {
                controller.DoRegression(modelId);
            }

            controller.SetOptimalModel();
        }

        /// <summary>
        /// Forward stepwise outlier removal: while the largest residual of the best model exceeds
        /// the expected noise (outlier criterion times the signal level), that point is removed
        /// and the channel refitted, at most MaxOutliersCount times.
        /// </summary>
        private static void RemoveOutliers(ModelController controller)
        {
            var input = controller.Input;
            var output = controller.Output;
            if (input.SkipRegression)
            {
                return;
            }

            while (output.OptimalModel != null && output.NumberOfOutliers < input.MaxOutliersCount)
            {
                int worst = -1;
                double largest = input.StandardDeviationEstimate;
                for (int i = 0; i < input.NumberOfData; i++)
                {
                    double residual = Math.Abs(input.Y[i] - output.OptimalModel.Value(input.X[i]));
                    if (residual > largest)
                    {
                        largest = residual;
                        worst = i;
                    }
                }

                if (worst < 0)
                {
                    return;
                }

                output.OutlierLocations.Add(input.X[worst]);
                output.NumberOfOutliers++;
                input.RemovePointAt(worst);
                FitModelSet(controller);
            }
        }

        private static void Refit(ModelController controller)
        {
            if (controller.Output.OptimalModel == null)
            {
                return;
            }

            FitModelSet(controller);
            AnalyzeChannel(controller);
        }

        /// <summary>
        /// Derives Ct, the curve measures and the call of a fitted channel.
        /// </summary>
        private static void AnalyzeChannel(ModelController controller)
        {
            var input = controller.Input;
            var output = controller.Output;
            var model = output.OptimalModel;
            if (model == null)
            {
                return;
            }

            output.Ct1 = double.NaN;
            output.Ct2 = double.NaN;
            // A flat curve or a straight line has no growth, hence no Ct.
            if (!input.SkipRegression && model.Id != LineModelId)
            {
                model.CalculateCt();
            }

            double first = input.X[0];
            double last = input.X[input.NumberOfData - 1];
            double baseline = Math.Abs(model.P1);
            double increase = model.BaselineSubstractedValue(last);

            output.RelativeFluorescenceIncrease = model.RelativeFluorescenceIncrease();
            output.MaximalRelativeSlope = Measure(model.MaximalRelativeSlope);
            output.EndpointRelativeIncrease = increase / baseline;
            output.FValue = FValue(controller);
            output.ValidityValue = output.StandardErrorModelFit / baseline;
            output.RelativeValidityValue = output.StandardErrorModelFit / (baseline * Math.Abs(model.P3));
            output.Drift = model.P2 * (last - first);
            output.SignalToNoise = increase / output.StandardErrorModelFit;
            output.AmplificationEfficiency = model.Id == LineModelId ? double.NaN : Math.Exp(model.P4) - 1.0;
            output.StandardErrorCt1 = double.IsNaN(output.Ct1) ? double.NaN : Measure(() => model.StandardErrorX(output.Ct1));
            output.StandardErrorCt2 = double.IsNaN(output.Ct2) ? double.NaN : Measure(() => model.StandardErrorX(output.Ct2));

            var analyzer = new ResultAnalyzer(controller);
            output.IntermediateResult = analyzer.GetIntermediateResultVerdict();
            output.IntermediateResultFailureReason = analyzer.FailureMessage;

            ApplyValidityCriteria(input, output);
        }

        /// <summary>
        /// A negative validity criterion turns the baseline drift check on in place of the noise
        /// check; a criterion of 0 turns both off. The relative validity (noise against growth)
        /// only matters for a curve called positive.
        /// </summary>
        private static void ApplyValidityCriteria(Input input, Output output)
        {
            if (input.ValidityCriterion > 0.0)
            {
                if (input.DriftCheck)
                {
                    if (Math.Abs(output.Drift) > input.ValidityCriterion)
                    {
                        Invalidate(output, OutputMessages.DriftTooHigh);
                    }
                }
                else if (output.ValidityValue > input.ValidityCriterion)
                {
                    Invalidate(output, OutputMessages.ValidityTooHigh);
                }
            }

            if (output.IntermediateResult == IntermediateResultStrings.Positive
                && input.RelativeValidity > 0.0
                && output.RelativeValidityValue > input.RelativeValidity)
            {
                Invalidate(output, OutputMessages.RelativeValidityTooHigh);
            }
        }

        private static void Invalidate(Output output, string reason)
        {
            output.IntermediateResult = IntermediateResultStrings.Invalid;
            output.MessageList.Add(ErrorCode.OutputResultOutOfRange, reason);
        }

        /// <summary>
        /// F statistic of the best model against a straight line fitted to the same data:
        /// ((merit of line - merit of model) / extra parameters) / (merit of model / residual
        /// degrees of freedom).
        /// </summary>
        private static double FValue(ModelController controller)
        {
            var output = controller.Output;
            if (controller.Input.SkipRegression || output.OptimalModel.Id == LineModelId)
            {
                return double.NaN;
            }

            double modelMerit = output.MeritValue;
            int modelParameters = output.OptimalNumberOfParameters;

            controller.DoRegression(LineModelId);
            var line = controller.ModelsContainer[LineModelId];
            double lineMerit = line.LastMeritValue;
            int lineParameters = line.GetNumberOfParameters();
            controller.SetOptimalModel();

            return ((lineMerit - modelMerit) / (modelParameters - lineParameters))
                   / (modelMerit / (controller.Input.NumberOfData - modelParameters));
        }

        private static double Measure(Func<double> measure)
        {
            try
            {
                return measure();
            }
            catch (Exception)
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// With a crosstalk method above 0, every channel with a considerable neighbour is fitted
        /// again with the neighbours' crosstalk as extra model terms (method 1 takes positive
        /// neighbours, 2 valid ones, 3 growing ones) and analysed anew.
        /// </summary>
        private void CrosstalkRegression(List<ModelController> controllers, OutputSet outputSet)
        {
            if (GlobalParameters.CrosstalkMethod <= 0 || controllers.Count <= 1)
            {
                return;
            }

            var criterion = (NeighbourSelectionCriterion)Math.Min(GlobalParameters.CrosstalkMethod - 1, (int)NeighbourSelectionCriterion.Growth);
            var outputs = (Output[])outputSet.Outputs.Clone();
            for (int i = 0; i < controllers.Count; i++)
            {
                var controller = controllers[i];
                if (controller.Output.OptimalModel == null || controller.Input.SkipRegression)
                {
                    continue;
                }

                var nce = new NceModelController(false, criterion, i, GlobalParameters.CrosstalkFactors, outputs, controller.Input);
                if (!nce.HasConsiderableNeighbour)
                {
                    continue;
                }

                nce.Output.OutlierLocations = controller.Output.OutlierLocations;
                nce.Output.NumberOfOutliers = controller.Output.NumberOfOutliers;
                Attach(nce, outputSet, i);
                controllers[i] = nce;
                Guarded(nce, () =>
                {
                    nce.DoRegression(controller.Output.OptimalModelIndex);
                    nce.SetOptimalModel();
                    AnalyzeChannel(nce);
                });
            }
        }
    }
}
