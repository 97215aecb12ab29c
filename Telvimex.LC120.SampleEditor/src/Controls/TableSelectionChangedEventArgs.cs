using System;
using System.Collections.Generic;
using Telvimex.LC120.SampleEditor.Model;

namespace Telvimex.LC120.SampleEditor.Controls
{
    /// <summary>
    /// The samples of the rows selected in the table; a sample appears once per selected row.
    /// </summary>
    public class TableSelectionChangedEventArgs : EventArgs
    {
        public TableSelectionChangedEventArgs(IEnumerable<ISample> selectedSamples)
        {
            this.SelectedSamples = selectedSamples;
        }

        public IEnumerable<ISample> SelectedSamples { get; private set; }
    }
}
