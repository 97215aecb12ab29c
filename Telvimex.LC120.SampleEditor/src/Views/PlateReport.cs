/*
 * Adds three string parameters to the plate report, all empty until the caller sets them, and a
 * title label in the top margin band whose text is built from those parameters just before it
 * prints. The three name properties give callers and the label's lookup the same spelling for each
 * parameter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Telvimex.LC120.SampleEditor.Controls;
using Telvimex.LC120.SampleEditor.Model;

namespace Telvimex.LC120.SampleEditor.Views
{
    /// <summary>
    /// The plate for printing: the plate of PlateOnlyReport with a title line naming the plate,
    /// the experiment and the software version, given as the report's parameters.
    /// </summary>
    public class PlateReport : PlateOnlyReport
    {
        private readonly XRLabel titleLabel;

        public PlateReport(Size plateSize, IEnumerable<ISample> samples)
            : base(plateSize, samples)
        {
            // The BeforePrint handler looks up all three parameters by these names, so they have
            // to exist in the collection before the report prints.
            this.Parameters.AddRange(new[]
            {
                new Parameter { Name = this.PlateIdParameterName, Description = "Plate ID", Value = string.Empty },
                new Parameter { Name = this.ExperimentNameParameterName, Description = "Experiment", Value = string.Empty },
                new Parameter { Name = this.SoftwareVersionParameterName, Description = "Software version", Value = string.Empty }
            });

            // The label spans the printable width (page width minus the left and right margins)
            // and sits 20 units down from the top of the margin band.
            this.titleLabel = new XRLabel
            {
                Font = new Font("Tahoma", 9f),
                LocationFloat = new DevExpress.Utils.PointFloat(0f, 20f),
                SizeF = new SizeF(this.PageWidth - (this.Margins.Left + this.Margins.Right), 25f)
            };
            this.titleLabel.BeforePrint += this.TitleLabelBeforePrint;
            // First() throws InvalidOperationException when Bands holds no TopMarginBand, so the
            // base constructor has to have created one.
            this.Bands.OfType<TopMarginBand>().First().Controls.Add(this.titleLabel);
        }

        public string PlateIdParameterName
        {
            get { return "PlateId"; }
        }

        public string ExperimentNameParameterName
        {
            get { return "ExperimentName"; }
        }

        public string SoftwareVersionParameterName
        {
            get { return "SoftwareVersion"; }
        }

        /// <summary>
        /// The text is built at print time rather than in the constructor, so parameter values set
        /// after construction still reach the title. For example, PlateId "P-7", ExperimentName
        /// "Run 3" and an empty version give "Plate ID: P-7     Experiment: Run 3     Software
        /// version: ".
        /// </summary>
        private void TitleLabelBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            this.titleLabel.Text = string.Format(
                CultureInfo.CurrentCulture,
                "Plate ID: {0}     Experiment: {1}     Software version: {2}",
                this.Parameters[this.PlateIdParameterName].Value,
                this.Parameters[this.ExperimentNameParameterName].Value,
                this.Parameters[this.SoftwareVersionParameterName].Value);
        }
    }
}
