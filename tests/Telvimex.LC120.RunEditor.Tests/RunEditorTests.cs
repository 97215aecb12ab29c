/*
 * Drives the run editor of a default experiment in the test application. RunEditor, Spin and
 * Button find the view and its controls by name, and Programs reads the programme list back as
 * text. The tests edit programmes and steps through the view's buttons, its presenter and the spin
 * editors, while UiScript answers the dialogs and collects the messages shown. One test saves,
 * closes and reopens the edited run and compares its text. The others check the step mode and
 * acquisition rules, the gradient details dialog and the ramp rate of a continuous melting step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.RunEditor.Interface.ExperimentDefinition;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;
using Step = Telvimex.LC120.RunEditor.Interface.ExperimentDefinition.Step;

namespace Telvimex.LC120.RunEditor.Tests
{
    public class RunEditorTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test class instance, so each test writes its run file into its own
        /// folder.
        /// </summary>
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
            // Single throws unless the experiment's workspace holds exactly one run editor view.
            return shell.GetMainWorkspaceForExperiment(experimentId).SmartParts.OfType<RunEditorView>().Single();
        }

        /// <summary>A number box of the run editor.</summary>
        private static DevExpress.XtraEditors.SpinEdit Spin(RunEditorView view, string name)
        {
            // Found by Name among all nested controls; Single throws if the name is missing or
            // repeated.
            return UiScript.Controls<DevExpress.XtraEditors.SpinEdit>(view).Single(c => c.Name == name);
        }

        /// <summary>A button of the run editor.</summary>
        private static DevExpress.XtraEditors.SimpleButton Button(RunEditorView view, string name)
        {
            return UiScript.Controls<DevExpress.XtraEditors.SimpleButton>(view).Single(c => c.Name == name);
        }

        /// <summary>Picks a predefined programme in the Add Program dialog and confirms it.</summary>
        private static void AddProgram(PredefinedProgramDialog dialog, string name)
        {
            var list = UiScript.Controls<DevExpress.XtraEditors.ListBoxControl>(dialog).Single();
            // FindStringExact returns -1 for a name that is not listed, which leaves the list
            // without a selection before OK is pressed.
            list.SelectedIndex = list.FindStringExact(name);
            UiScript.Controls<DevExpress.XtraEditors.SimpleButton>(dialog).Single(b => b.Name == "btnOk").PerformClick();
        }

        /// <summary>The programmes as the run editor shows them, each with its cycles and step descriptions (acquisition as the step list shows it).</summary>
        private static string[] Programs(RunEditorView view, int count)
        {
            // The acquisition mode is read as the step grid's display text, not the enum, so the
            // result reads as the step list shows it.
            var steps = (GridView)UiScript.Controls<GridControl>(view).Single(g => g.Name == "gridStepDefinition").MainView;
            return Enumerable.Range(0, count).Select(i =>
            {
                // Each programme is selected before its steps are read, because the step grid's
                // rows are matched by index to program.Steps.
                view.SelectProgram(i);
                Program program = view.SelectedProgram;
                // For example "Preincubation x1: 95°C for 600 s None 4.4": name, cycle count, then
                // for each step its temperature description, acquisition text and ramp rate, steps
                // joined by "; ".
                return program.Name + " x" + program.NumberOfCycles + ": " + string.Join("; ", program.Steps.Select((s, row) => s.TemperatureDescription + " " + steps.GetRowCellDisplayText(row, "AcquisitionMode") + " " + s.RampRate));
            }).ToArray();
        }

        [Fact]
        public void EditedRunSurvivesSaveAndReopen()
        {
            TestApplication.Run((root, shell) =>
            {
                // the Add Program dialog, opened twice
                var ui = new UiScript().On<PredefinedProgramDialog>(d => AddProgram(d, "Melting Curve")).On<PredefinedProgramDialog>(d => AddProgram(d, "Preincubation"));
                string path = Path.Combine(this.folder, "run.lc96u");
                string[] edited = null;
                ui.Run(() =>
                {
                    string id = shell.Open(root.Services.Get<IDefaultModelFactoryService>().CreateDefaultModel());
                    RunEditorView view = RunEditor(shell, id);
                    RunEditorViewPresenter presenter = view.Presenter;

                    // a melting programme after the cooling, moved up and down again by its buttons
                    view.SelectProgram(2);
                    // With the cooling (programme 2) selected, Add opens the Add Program dialog,
                    // which the first UiScript step answers with Melting Curve; the new programme
                    // is then the selected one.
                    Button(view, "btnProgAdd").PerformClick();
                    Assert.Equal("Melting Curve", view.SelectedProgram.Name);
                    Button(view, "btnProgMoveUp").PerformClick();
                    // Up and then down puts it back after the cooling, where edited[3] expects it.
                    Button(view, "btnProgMoveDown").PerformClick();

                    // a second preincubation added at the top and removed again
                    view.SelectProgram(0);
                    // The second dialog answer adds Preincubation at the top; DeleteProgram
                    // removes it again, so four programmes remain for Programs(view, 4).
                    Button(view, "btnProgAdd").PerformClick();
                    presenter.DeleteProgram(view.SelectedProgram);

                    // a touchdown step added to the amplification, which runs 40 cycles
                    view.SelectProgram(1);
                    // Forty cycles allow a touchdown step, which a programme of one cycle refuses
                    // (see the next test); edited[1] then starts with x40.
                    view.SelectedProgram.NumberOfCycles = 40;
                    view.SelectStep(1);
                    presenter.AddPredefinedStep(view.SelectedProgram);
                    // The default amplification has three steps, so one added step makes four.
                    Assert.Equal(4, view.SelectedProgram.Steps.Length);
                    view.SelectedStep.StepMode = StepMode.TouchDown;
                    DevExpress.XtraEditors.SpinEdit target = Spin(view, "spinEditStepTargetTemp");
                    var drawn = new List<string>();
                    var steps = UiScript.Controls<GridControl>(view).Single(g => g.Name == "gridStepDefinition");
                    // Pending paints are flushed before the handler is attached, so drawn collects
                    // only the cells painted after the new target is typed.
                    steps.Update();
                    ((GridView)steps.MainView).CustomDrawCell += (s, e) => drawn.Add(e.DisplayText);
                    // The spin editor is reached through the same control for every step; typing
                    // into its inner TextBox and calling DoValidate take the text as when the box
                    // is left.
                    UiScript.Controls<System.Windows.Forms.TextBox>(target).Single().Text = "65.5"; // typed, then the box left
                    target.DoValidate();
                    steps.Update();
                    // The new description must be among the cells drawn by the second Update, so
                    // the step list repaints without the step being selected again.
                    Assert.Contains(view.SelectedStep.TemperatureDescription, drawn); // the step list redrawn at once
                    Spin(view, "spinEditStepTouchDownLandingTemperature").Value = 58;
                    Spin(view, "spinEditStepTouchDownTempChange").Value = 0.5m;
                    // Landing 58, change 0.5 and delay 2 give the step text "TD 65.5°C, 2 Cyc ->
                    // 58°C (-0.5°C)" in edited[1].
                    Spin(view, "spinEditStepTouchDownDelay").Value = 2;
                    // Moves the touchdown step up; edited[1] expects it second, after the 95°C
                    // step.
                    presenter.MoveStep(true);

                    // the preincubation's only step made a second step, then removed again
                    view.SelectProgram(0);
                    presenter.AddPredefinedStep(view.SelectedProgram);
                    // Adding and then deleting the selected step leaves the preincubation with its
                    // single 95°C for 600 s step.
                    presenter.DeleteStep(view.SelectedProgram, view.SelectedStep);

                    // the cooling held longer and ramped slower, the reaction volume raised; its target typed
                    // as 2°C is raised to 40°C, the least a programme of one cycle allows
                    view.SelectProgram(2);
                    // The same target spin editor now edits the cooling's step; 2 is raised to 40,
                    // and edited[2] expects "40°C for 60 s".
                    UiScript.Controls<System.Windows.Forms.TextBox>(target).Single().Text = "2";
                    target.DoValidate();
                    Spin(view, "spinEditStepDuration").Value = 60;
                    Spin(view, "spinEditStepRamp").Value = 1.5m;
                    // The volume is not part of Programs' text, so it is checked on its own after
                    // the reopen.
                    Spin(view, "spinEditSampleVolume").Value = 35;

                    // Captured before saving and compared later with the text of the reopened
                    // editor.
                    edited = Programs(view, 4);
                    shell.Save(id, path);
                    shell.Close(id);

                    // The file is loaded without opening it, so the assertion below sees exactly
                    // what was written.
                    DomainModelContainer file = root.Services.Get<IFileHandlerService>().LoadFile(path, null, false);
                    // the file holds the run once: no step an earlier edit replaced
                    Assert.All(file.AvailableCategories.SelectMany(c => c.Step), s => Assert.NotNull(s.ThermalProfile));
                    // The loaded model is opened with its path, and its run editor must show the
                    // same four programmes.
                    string reopened = shell.Open(file, path);
                    Assert.Equal(edited, Programs(RunEditor(shell, reopened), 4));
                    Assert.Equal(35, Spin(RunEditor(shell, reopened), "spinEditSampleVolume").Value);
                });

                Assert.Empty(ui.Messages);
                Assert.Equal("Preincubation x1: 95°C for 600 s None 4.4", edited[0]);
                Assert.Equal("Amplification x40: 95°C for 10 s None 4.4; TD 65.5°C, 2 Cyc -> 58°C (-0.5°C) None 2.2; 60°C for 10 s None 2.2; 72°C for 10 s Single 4.4", edited[1]);
                Assert.Equal("Cooling x1: 40°C for 60 s None 1.5", edited[2]);
                // The melting curve's last step measures continuously and ramps at 0.2, the rate
                // its acquisitions allow (see the last test).
                Assert.Equal("Melting Curve x1: 95°C for 5 s None 4.4; 65°C for 60 s None 2.2; 97°C for 1 s Continuous 0.2", edited[3]);
            });
        }

        [Fact]
        public void ProgrammeKeepsOnlyTheStepModesItCanRun()
        {
            TestApplication.Run((root, shell) =>
            {
                var ui = new UiScript();
                ui.Run(() =>
                {
                    RunEditorView view = RunEditor(shell, shell.Open(root.Services.Get<IDefaultModelFactoryService>().CreateDefaultModel()));
                    RunEditorViewPresenter presenter = view.Presenter;

                    // one cycle: no touchdown
                    view.SelectProgram(0);
                    // One cycle: the touchdown choice is turned back to Normal, and the first
                    // message is the configured touchdown-disabled notification.
                    view.SelectedStep.StepMode = StepMode.TouchDown;
                    Assert.Equal(StepMode.Normal, view.SelectedStep.StepMode);

                    // one measuring step per programme
                    view.SelectProgram(1);
                    // The amplification refuses a continuous acquisition, so its radio button is
                    // disabled.
                    Assert.False(UiScript.Controls<System.Windows.Forms.RadioButton>(view).Single(r => r.Text == "Continuous").Enabled);
                    view.SelectStep(0);
                    view.SelectedStep.AcquisitionMode = AcquisitionMode.Single;
                    // With step 0 set to Single, the handling leaves it as the only measuring
                    // step; the other two, the 72°C step that measured by default among them, read
                    // None.
                    presenter.StepAcquisitionModeHandling(AcquisitionMode.Single);
                    Assert.Equal(new[] { AcquisitionMode.Single, AcquisitionMode.None, AcquisitionMode.None }, view.SelectedProgram.Steps.Select(x => x.AcquisitionMode).ToArray());

                    // a step that measures in every cycle is no touchdown step
                    view.SelectStep(0);
                    // Step 0 now measures in every cycle, so touchdown is refused; this is the
                    // second message.
                    view.SelectedStep.StepMode = StepMode.TouchDown;
                    Assert.Equal(StepMode.Normal, view.SelectedStep.StepMode);

                    // no touchdown beside a gradient step
                    view.SelectStep(1);
                    view.SelectedStep.StepMode = StepMode.Gradient;
                    view.SelectStep(2);
                    // Step 1 is a gradient, so step 2 keeps Normal; this is the third message.
                    view.SelectedStep.StepMode = StepMode.TouchDown;
                    Assert.Equal(new[] { StepMode.Normal, StepMode.Gradient, StepMode.Normal }, view.SelectedProgram.Steps.Select(x => x.StepMode).ToArray());

                    // the loop taken down to one cycle in the programme grid: no gradient, no
                    // measurement in every cycle
                    var programs = (GridView)UiScript.Controls<GridControl>(view).Single(g => g.Name == "gridProgram").MainView;
                    programs.FocusedColumn = programs.Columns["NumberOfCycles"];
                    programs.ShowEditor();
                    // The cycle count is set through the programme grid's in-place editor, as a
                    // user edit; going to one cycle clears the gradient and the measurement.
                    programs.ActiveEditor.EditValue = 1;
                    programs.CloseEditor();
                    Assert.Equal(1, view.SelectedProgram.NumberOfCycles);
                    Assert.All(view.SelectedProgram.Steps, x => Assert.Equal(StepMode.Normal, x.StepMode));
                    Assert.All(view.SelectedProgram.Steps, x => Assert.Equal(AcquisitionMode.None, x.AcquisitionMode));
                    // These changes through the grid must mark the experiment as changed.
                    Assert.True(shell.Experiment(shell.ActiveExperimentId).IsDirty);
                });

                // This text is written out here, while the other expected messages come from the
                // global configuration.
                const string NotWithMeasurementOrGradient = "Touchdown is not available for a step that measures in every cycle or in a program with a gradient step.";
                var limits = root.Services.Get<IGlobalConfigurationService>().GetGlobalConfiguration().RunEditorConstraintConfiguration;
                // The one-cycle change gives a single message that joins two notifications with a
                // line break.
                string oneCycle = limits.NotificationMeasurementChangedSingleToNone + Environment.NewLine + limits.NotificationGradientDisabled;
                // Four messages in the order shown: one-cycle touchdown, touchdown beside a
                // measuring step, touchdown beside a gradient, then the one-cycle loop.
                Assert.Equal(new[] { limits.NotificationTouchDownDisabled, NotWithMeasurementOrGradient, NotWithMeasurementOrGradient, oneCycle }, ui.Messages);
            });
        }

        [Fact]
        public void GradientDetailsShowEachColumnWithinTheAllowedSpread()
        {
            TestApplication.Run((root, shell) =>
            {
                string columns = null, temperatures = null;
                var ui = new UiScript().On<Controls.GradientDetails>(details =>
                {
                    // Both labels hold one line per column; they are read before the dialog closes
                    // and checked after ui.Run returns.
                    columns = details.lblColumn.Text;
                    temperatures = details.lblTemperature.Text;
                    details.Close();
                });
                ui.Run(() =>
                {
                    RunEditorView view = RunEditor(shell, shell.Open(root.Services.Get<IDefaultModelFactoryService>().CreateDefaultModel()));
                    view.SelectProgram(1);
                    view.SelectStep(1);
                    Step step = view.SelectedStep;

                    // a gradient starts at the target temperature, 10 °C wide
                    step.StepMode = StepMode.Gradient;
                    var stepType = UiScript.Controls<DevExpress.XtraEditors.ComboBoxEdit>(view).Single(c => c.Name == "cmbStepMode");
                    Assert.Contains(UiScript.Controls<System.Windows.Forms.TextBox>(stepType), b => b.Visible && b.Text == "Gradient");
                    // The selected step's 60°C target gives a gradient from 60 to 70, 10°C wide.
                    Assert.Equal(new[] { 60m, 70m }, new[] { step.GradientTempFirstColumn, step.GradientTempLastColumn });

                    // widened beyond the allowed 10 °C at its last column, its first column follows
                    step.GradientTempLastColumn = 85;
                    // For example, 85 minus the allowed 10°C spread puts the first column at 75.
                    Assert.Equal(75m, step.GradientTempFirstColumn);

                    // Opens the gradient details dialog, which the UiScript step reads and closes.
                    UiScript.Controls<DevExpress.XtraEditors.SimpleButton>(view).Single(b => b.Name == "btnGradientDetails").PerformClick();
                });

                // Twelve columns, "Column 1:" to "Column 12:", one per line.
                Assert.Equal(Enumerable.Range(1, 12).Select(c => "Column " + c + ":"), columns.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
                string[] lines = temperatures.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                // The first and last columns show the gradient's ends with one decimal, 75.0 and
                // 85.0.
                Assert.Equal(new[] { "75.0 °C", "85.0 °C" }, new[] { lines.First(), lines.Last() });
                Assert.Empty(ui.Messages);
            });
        }

        [Fact]
        public void ContinuousStepRampsAsFastAsItsAcquisitionsAllow()
        {
            TestApplication.Run((root, shell) =>
            {
                var ui = new UiScript();
                ui.Run(() =>
                {
                    RunEditorView view = RunEditor(shell, shell.Open(root.Services.Get<IDefaultModelFactoryService>().CreateDefaultModel()));
                    view.SelectProgram(1);
                    // Adds a predefined programme with programme 1 selected; step 2 of the
                    // selected programme is then the melting step that measures continuously.
                    view.Presenter.AddPredefinedProgram(2);
                    view.SelectStep(2);
                    Step melting = view.SelectedStep;

                    // one FAM acquisition of 1 s, 5 acquisitions per °C: 0.2 °C/s
                    Assert.Equal(AcquisitionMode.Continuous, melting.AcquisitionMode);
                    Assert.Equal(0.2m, melting.RampRate);

                    melting.AcquisitionInterval = 10;
                    // An AcquisitionInterval of 10 halves the rate from 0.2 to 0.1°C/s.
                    Assert.Equal(0.1m, melting.RampRate);
                    // The ramp spin editor shows the new rate as well, so the view follows the
                    // change made on the step.
                    Assert.Equal(0.1m, UiScript.Controls<DevExpress.XtraEditors.SpinEdit>(view).Single(c => c.Name == "spinEditStepRamp").Value);
                });

                Assert.Empty(ui.Messages);
            });
        }
}
}
