using System;
using System.Collections.Generic;

namespace Telvimex.LC120.Infrastructure.Interface
{
    /// <summary>
    /// SeriesSelectionChangedEventArgs contains the list of selected series of series chart.
    /// This acts as an event arg for the SeriesSelectionChanged event.
    /// </summary>
    public class SeriesSelectionChangedEventArgs: EventArgs
    {
        /// <summary>
        /// Stores the list of selected series.
        /// </summary>
        private IEnumerable<String> selSeries;

        /// <summary>
        /// SeriesSelectionChangedEventArgs is the Constructor with a input parameter as list of selected series.
        /// </summary>
        /// <param name="selectedSeries">List of selected series.</param>
        public SeriesSelectionChangedEventArgs(IEnumerable<String> selectedSeries)
        {
            // The sequence is stored as passed, not copied. A lazily evaluated or later modified
            // source is seen by every reader of SelectedSeries. Null is accepted unchanged.
            this.selSeries = selectedSeries;
        }

        /// <summary>
        /// List of selected series.
        /// </summary>
        public IEnumerable<String> SelectedSeries
        {
            get { return this.selSeries; }
        }
    }
}
