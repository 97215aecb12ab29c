using System.Linq;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;
using Xunit;

namespace Telvimex.DP.CalcPack.Tests
{
    public class KineticTests
    {
        [Fact]
        public void ProjectResultsCanBeCalculatedAgain()
        {
            var input = new Input { X = Enumerable.Range(1, 40).Select(x => (double)x).ToArray(), Y = Enumerable.Repeat(100.0, 40).ToArray() };
            input.GlobalParameters = new GlobalParameters();
            var controller = new ModelController(input);
            var projects = controller.Output.ProjectSpecificOutputsCalculator;

            projects.CalculateProjectResults(controller);
            projects.CalculateProjectResults(controller);

            Assert.Equal(-1.0, projects["Amplilink"]["CT"]);
        }
    }
}
