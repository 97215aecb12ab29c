/*
 * Builds a flat, bindable list of report rows, one per sample and dye, with change tracking off. A
 * null sample collection yields an empty list, while a null dye sequence throws. PlateId is a
 * plain settable value.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using Telvimex.LC120.SampleEditor.Model;

namespace Telvimex.LC120.SampleEditor
{
    public class ReportContext
    {
        public ReportContext(IEnumerable<ISample> sampleCollection, IEnumerable<IDye> detectionFormat)
        {
            if (detectionFormat == null)
            {
                throw new ArgumentNullException("detectionFormat", "Argument can not be null.");
            }
            
            // Rows are grouped by sample in collection order and, within a sample, follow dye
            // order; for 2 samples and 3 dyes the list holds 6 rows.
            this.sampleRows = new BindingList<ISampleRow>();
            if (sampleCollection != null)
            {
                foreach (var sample in sampleCollection)
                {
                    var rows = SampleRowAdapter.CreateSampleRows(sample, detectionFormat, enableTrackingPropertyChanges : false);
                    foreach (var sampleRowAdapter in rows)
                    {
                        this.sampleRows.Add(sampleRowAdapter);
                    }
                }
            }
        }

        private BindingList<ISampleRow> sampleRows;
        public BindingList<ISampleRow> SampleRows
        {
            get
            {
                return this.sampleRows;
            }
        }

        private IEnumerable<IDye> detectionFormat;

        public string PlateId { get; set; }
    }
}
