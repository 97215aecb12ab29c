using System;
using System.IO;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.RunEditor.Interface.ExperimentDefinition;
using Xunit;
using Step = Telvimex.LC120.RunEditor.Interface.ExperimentDefinition.Step;

namespace Telvimex.LC120.RunEditor.Tests
{
    public class RunEditorTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-runeditor-" + Guid.NewGuid().ToString("N"));

        public RunEditorTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        /// <summary>The run editor of the experiment (the view in the experiment's workspace).</summary>
        internal static RunEditorView RunEditor(TestShell shell, string experimentId)
        {
            return shell.GetMainWorkspaceForExperiment(experimentId).SmartParts.OfType<RunEditorView>().Single();
        }

        /// <summary>The programmes as the run editor shows them, each with its cycles and step descriptions.</summary>
        private static string[] Programs(RunEditorView view, int count)
        {
            return Enumerable.Range(0, count).Select(i =>
            {
                view.SelectProgram(i);
                Program program = view.SelectedProgram;
                return program.Name + " x" + program.NumberOfCycles + ": " + string.Join("; ", program.Steps.Select(s => s.TemperatureDescription + " " + s.AcquisitionMode + " " + s.RampRate));
            }).ToArray();
        }

        [Fact]
        public void EditedRunSurvivesSaveAndReopen()
        {
            TestApplication.Run((root, shell) =>
            {
                var ui = new UiScript();
                string path = Path.Combine(this.folder, "run.lc96u");
                string[] edited = null;
                ui.Run(() =>
                {
                    string id = shell.Open(root.Services.Get<IDefaultModelFactoryService>().CreateDefaultModel());
                    RunEditorView view = RunEditor(shell, id);
                    RunEditorViewPresenter presenter = view.Presenter;

                    // a melting programme after the amplification, moved behind the cooling
                    view.SelectProgram(1);
                    presenter.AddPredefinedProgram(2);
                    Assert.Equal("Melting Curve", view.SelectedProgram.Name);
                    presenter.MoveProgram(false);
                    Assert.Equal(3, view.SelectedProgram == null ? -1 : Array.IndexOf(Enumerable.Range(0, 4).Select(i => { view.SelectProgram(i); return view.SelectedProgram.Name; }).ToArray(), "Melting Curve"));

                    // a touchdown step added to the amplification, which runs 40 cycles
                    view.SelectProgram(1);
                    view.SelectedProgram.NumberOfCycles = 40;
                    view.SelectStep(1);
                    presenter.AddPredefinedStep(view.SelectedProgram);
                    Assert.Equal(4, view.SelectedProgram.Steps.Length);
                    Step touchdown = view.SelectedStep;
                    touchdown.StepMode = StepMode.TouchDown;
                    touchdown.TargetTemperature = 65;
                    touchdown.LandingTemperature = 58;
                    touchdown.TemperatureChange = 0.5m;
                    touchdown.Delay = 2;
                    presenter.MoveStep(true);

                    // the preincubation's only step made a second step, then removed again
                    view.SelectProgram(0);
                    presenter.AddPredefinedStep(view.SelectedProgram);
                    presenter.DeleteStep(view.SelectedProgram, view.SelectedStep);
                    presenter.UpdateDomainModel();

                    edited = Programs(view, 4);
                    shell.Save(id, path);
                    shell.Close(id);

                    string reopened = shell.Open(root.Services.Get<IFileHandlerService>().LoadFile(path, null, false), path);
                    Assert.Equal(edited, Programs(RunEditor(shell, reopened), 4));
                });

                Assert.Empty(ui.Messages);
                Assert.Equal("Preincubation x1: 95°C for 600 s None 4.4", edited[0]);
                Assert.Equal("Amplification x40: 95°C for 10 s None 4.4; TD 65°C, 2 Cyc -> 58°C (-0.5°C) None 2.2; 60°C for 10 s None 2.2; 72°C for 10 s " + AcquisitionMode.Single + " 4.4", edited[1]);
                Assert.Equal("Cooling x1: 37°C for 30 s None 2.2", edited[2]);
                Assert.StartsWith("Melting Curve x1: ", edited[3]);
            });
        }
    }
}
