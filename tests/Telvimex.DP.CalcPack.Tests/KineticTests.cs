/*
 * Three tests of the kinetic calculation's models. The first checks how a message list set on a
 * whole output set combines with each output's own messages. The second checks that
 * project-specific results can be calculated twice on one controller. The third checks that model
 * 3's Ct2 puts its second exponential term at the threshold.
 */
using System.Linq;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.ErrorHandling;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;
using Xunit;

namespace Telvimex.DP.CalcPack.Tests
{
    public class KineticTests
    {
        [Fact]
        public void AWellWideMessageListKeepsEachOutputsOwnMessages()
        {
            var outputSet = new OutputSet(new InputSet { Inputs = new[] { new Input(), new Input() } });
            outputSet.Outputs[0].MessageList.Add(ErrorCode.General, "first");
            var error = new MessageList();
            error.Add(ErrorCode.General, "well");

            // Output 0 gets its own message before the shared list is set, and output 1 gets its
            // own after. The expected strings show the shared message in both outputs, in the
            // order added, joined by "; ".
            outputSet.SetMessages(error);
            outputSet.Outputs[1].MessageList.Add(ErrorCode.General, "second");

            Assert.Equal("first; well", outputSet.Outputs[0].MessageList.ToString());
            Assert.Equal("well; second", outputSet.Outputs[1].MessageList.ToString());
        }

        [Fact]
        public void ProjectResultsCanBeCalculatedAgain()
        {
            // Forty cycles, all with the flat reading 100, so the curve never rises.
            var input = new Input { X = Enumerable.Range(1, 40).Select(x => (double)x).ToArray(), Y = Enumerable.Repeat(100.0, 40).ToArray() };
            input.GlobalParameters = new GlobalParameters();
            var controller = new ModelController(input);
            var projects = controller.Output.ProjectSpecificOutputsCalculator;

            projects.CalculateProjectResults(controller);
            // The second call on the same controller must neither throw nor change the result: CT
            // is still -1.0.
            projects.CalculateProjectResults(controller);

            Assert.Equal(-1.0, projects["Amplilink"]["CT"]);
        }

        [Fact]
        public void TwoPhaseRelativeExponentialCt2UsesTheSecondAmplitude()
        {
            var input = new Input { CtMethod = 3, CtThreshold = 0.1, GlobalParameters = new GlobalParameters() };
            var model = new ModelList(input, new Output(input))[3];
            model.P3 = 0.5; model.P4 = 0.4; model.P5 = 20; model.P8 = 2; model.P6 = 0.5; model.P7 = 30;

            model.CalculateCt();

            // With P8 = 2, P6 = 0.5 and P7 = 30, the term equals 0.1 at Ct2 = 30 + ln(0.05) / 0.5
            // ≈ 24.01. The assertion checks this to three decimals.
            Assert.Equal(0.1, model.P8 * System.Math.Exp(model.P6 * (model.Output.Ct2 - model.P7)), 3);
        }
    }
}
