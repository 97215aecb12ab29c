using System;
using System.Collections.Generic;
using Telvimex.LC120.ControlKit;

namespace Telvimex.LC120.InstrumentManager.Model.Interfaces
{
    /// <summary>
    /// Describes the data of the running experment installed on an instrument.
    /// It's populated by the online monitor data.
    /// </summary>
    public interface IRunningExperimentData
    {
        string ActualProgram { get; set; }
        /// <summary>
        /// Nullable because cycle counts are unknown until monitor data arrives.
        /// </summary>
        int? ActualCycle { get; set; }
        int? TotalCycles { get; set; }
        /// <summary>
        /// ActualProgress is a double, not nullable, so it reads zero before data arrives.
        /// </summary>
        double ActualProgress { get; set; }
        IEnumerable<ISerieData> ChartData { get; set; } 
        DateTime? EndPredicted { get; set; }
        string Error { get; set; }
        /// <summary>
        /// ExpectedDuration, ExpectedLastMesurementPoint and FirstMeasurementPointTime are timing
        /// values for the chart axis and progress.
        /// </summary>
        double ExpectedDuration { get; set; }
        double ExpectedLastMesurementPoint { get; set; }
        int FirstMeasurementPointTime { get; set; }
        Guid? ExperimentId { get; set; }
        string ExperimentName { get; set; }
        /// <summary>
        /// Null while no experiment is reported by the online monitor.
        /// </summary>
        RunningExperimentState? ExperimentState { get; set; }
        DateTime? Start { get; set; }
    }
}
