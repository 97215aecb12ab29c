/*
 * Tests of the experiment work item's controller, run against a work item built by OpenExperiment
 * under a fresh root. The helper stores a minimal model in the work item's state: one study
 * holding one project, which holds one experiment with the given id. The controller reads that
 * model, so module data set through it must land in the model under the experiment's id. A
 * model-change notice raised for one child work item must reach listeners in the other children
 * but not in the sender's own.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Xunit;

namespace Telvimex.LC120.Infrastructure.Interface.Tests
{
    public class ExperimentWorkItemControllerTests
    {
        /// <summary>
        /// A module's view in one child work item of the experiment, listening to model changes.
        /// </summary>
        public class ChangeListener
        {
            /// <summary>
            /// Stays null until an event arrives, so Assert.Null on it proves that no notice
            /// reached this listener.
            /// </summary>
            public ScopeOfChanges? Received;

            /// <summary>
            /// With ThreadOption.Publisher the handler runs on the publishing thread during the
            /// publish call, so a test can assert straight after raising the event.
            /// </summary>
            [EventSubscription(EventTopicNames.DomainModelChanged, ThreadOption.Publisher)]
            public void OnDomainModelChanged(object sender, DomainModelChangedEventArgs e)
            {
                this.Received = e.ScopeOfChanges;
            }
        }

        /// <summary>
        /// Builds the study → project → experiment chain the controller walks, adds the work item
        /// to root under the experiment id, and places the model in its state under the
        /// domain-model key, where the controller looks it up.
        /// </summary>
        private static ControlledWorkItem<ExperimentWorkItemController> OpenExperiment(WorkItem root, string experimentId)
        {
            var study = new DimStudy();
            var project = new DimProject();
            study.DimProject.Add(project);
            project.DimExperiment.Add(new DimExperiment { ExperimentId = experimentId });

            var experimentWorkItem = root.WorkItems.AddNew<ControlledWorkItem<ExperimentWorkItemController>>(experimentId);
            // No categories are needed, so the container gets an empty array.
            experimentWorkItem.State[InfrastructureConstants.ExperimentDomainModelKey] = new DomainModelContainer(new DimCategory[0]) { DimStudy = study };
            return experimentWorkItem;
        }

        [Fact]
        public void ModuleDataIsKeptUnderTheExperimentOfTheModel()
        {
            var root = new WorkItem();
            var experimentWorkItem = OpenExperiment(root, "exp-1");
            var data = new ModuleData();

            experimentWorkItem.Controller.SetModuleData("RawData", data);

            Assert.Same(data, experimentWorkItem.Controller.GetModuleData("RawData"));
            // The same object is stored under the model's experiment id "exp-1" and the module
            // name, which shows the controller writes to the model and not to its own store.
            Assert.Same(data, experimentWorkItem.Controller.GetDomainModelContainer().GetModuleData("exp-1", "RawData"));
            // A module that was never set reads back as null.
            Assert.Null(experimentWorkItem.Controller.GetModuleData("Analysis"));
        }

        [Fact]
        public void DomainModelChangeReachesTheOtherModulesOnly()
        {
            var root = new WorkItem();
            var experimentWorkItem = OpenExperiment(root, "exp-1");
            var sampleEditor = experimentWorkItem.WorkItems.AddNew<WorkItem>("SampleEditor");
            var rawData = experimentWorkItem.WorkItems.AddNew<WorkItem>("RawData");
            var sampleEditorListener = sampleEditor.Items.AddNew<ChangeListener>();
            var rawDataListener = rawData.Items.AddNew<ChangeListener>();

            // The sender is the SampleEditor child, so only the RawData child's listener may
            // receive the notice.
            experimentWorkItem.Controller.DomainModelChanged(sampleEditor, ScopeOfChanges.SampleData);

            Assert.Equal(ScopeOfChanges.SampleData, rawDataListener.Received);
            Assert.Null(sampleEditorListener.Received);
        }
    }
}
