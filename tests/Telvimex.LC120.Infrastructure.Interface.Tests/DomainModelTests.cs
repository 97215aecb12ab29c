/*
 * Tests that the domain entity classes keep both ends of a relationship linked when one end is set
 * in memory, and that DomainModelContainer derives its experiment and its data flags from that
 * graph. Entities are linked from study down to step, and the container is given only the study
 * and an empty category array.
 */
using System.Linq;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Xunit;

namespace Telvimex.LC120.Infrastructure.Interface.Tests
{
    public class DomainModelTests
    {
        /// <summary>
        /// Builds an experiment model in memory the way the file loaders do (entity classes linked
        /// through their navigation properties) and reads it back through the container and the
        /// other ends of the relationships.
        /// </summary>
        [Fact]
        public void ModelBuiltInMemoryNavigatesBothWays()
        {
            var study = new DimStudy();
            var project = new DimProject();
            study.DimProject.Add(project);
            var experiment = new DimExperiment();
            project.DimExperiment.Add(experiment);
            var run = new DimRun();
            experiment.DimRun.Add(run);
            var reaction = new DimReaction();
            experiment.DimReaction.Add(reaction);
            var graph = new FactGraph();
            reaction.FactGraph.Add(graph);
            run.FactGraph.Add(graph);
            var profile = new ThermalProfile();
            run.ThermalProfile = profile;
            var step = new Step();
            profile.Step.Add(step);
            step.DimCategory = new DimCategory { Name = "Single" };

            // The container is expected to find the experiment by following study, project and
            // experiment. Its flags are read from the graph each time, so values added later
            // change them.
            var container = new DomainModelContainer(new DimCategory[0]) { DimStudy = study };

            Assert.Same(experiment, container.Experiment);
            Assert.False(container.HasRawData);
            Assert.False(container.CalculatedDataAvailable);

            // After both changes both flags read true. The test does not separate which change
            // sets which flag.
            graph.FactAmplificationValue.Add(new FactAmplificationValue());
            graph.QantificationCycle = 21.5;

            Assert.True(container.HasRawData);
            Assert.True(container.CalculatedDataAvailable);
            // Each step back is the reverse end of an Add made above, which shows that adding to a
            // collection also sets the child's parent reference.
            Assert.Same(study, graph.DimReaction.DimExperiment.DimProject.DimStudy);
            Assert.Same(run, graph.DimRun);
            Assert.Same(run, profile.DimRun.Single());
            Assert.Same(profile, step.ThermalProfile);
            // Expected to report the Name of the step's linked DimCategory.
            Assert.Equal("Single", step.DataAcquisitionFromCategory);
        }
    }
}
