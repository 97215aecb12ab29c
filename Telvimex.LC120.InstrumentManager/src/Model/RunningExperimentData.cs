/*
 * Plain data holder implementing IRunningExperimentData for an experiment in progress. The
 * constructor sets the id and state to null and progress, expected duration and last measurement
 * point to zero. Every other property keeps its default until a caller sets it. Cycle counts,
 * start and predicted end are nullable, so "not known" differs from zero.
 */
using System;
using System.Collections.Generic;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.InstrumentManager.Model.Interfaces;

namespace Telvimex.LC120.InstrumentManager.Model {
	
	public class RunningExperimentData :IRunningExperimentData {
		public RunningExperimentData() {
			ExperimentId = default(Guid?);
			ExperimentState = default(RunningExperimentState?);
			ActualProgress = 0.0;
			ExpectedDuration = 0.0;
			ExpectedLastMesurementPoint = 0.0;
		}

		#region Public Properties

		public string ActualProgram { get; set; }

		public int? ActualCycle { get; set; }

		public int? TotalCycles { get; set; }

		public double ActualProgress { get; set; }

		public IEnumerable<ISerieData> ChartData { get; set; }

		public DateTime? EndPredicted { get; set; }

		public string Error { get; set; }

		public double ExpectedDuration { get; set; }

		public double ExpectedLastMesurementPoint { get; set; }

		public int FirstMeasurementPointTime { get; set; }

		public Guid? ExperimentId { get; set; }

		public string ExperimentName { get; set; }

		public RunningExperimentState? ExperimentState { get; set; }

		public DateTime? Start { get; set; }

		#endregion
	}
}
