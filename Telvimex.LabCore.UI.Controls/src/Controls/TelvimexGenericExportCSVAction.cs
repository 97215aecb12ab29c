using System.Windows;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// TelvimexGenericExportCSVAction specific for <see cref="TelvimexTable"/>.
    /// </summary>
    public class TelvimexGenericExportCSVAction
        : TelvimexGenericDefaultAction
    {
        #region Public dependency properties

        /// <summary>
        /// Identifies the <see cref="DelimiterProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DelimiterProperty =
            DependencyProperty.Register("Delimiter", typeof(string), typeof(TelvimexGenericExportCSVAction),
                                        new PropertyMetadata(DelimiterPropertyChanged));
        #endregion
        private static void DelimiterPropertyChanged(DependencyObject d,
                                                     DependencyPropertyChangedEventArgs e)
        {

        }
        /// <summary>
        /// Gets or sets the delimiter of the csv export.
        /// </summary>
        /// <value>
        /// The delimiter.
        /// </value>
        public string Delimiter
        {
            get { return (string)GetValue(DelimiterProperty); }
            set { SetValue(DelimiterProperty, value); }
        }

        /// <summary>
        /// Gets the name of the report to display.
        /// </summary>
        /// <value>
        /// The name of the report display.
        /// </value>
        public string ReportDisplayName
        {
            get
            {
                return GetReportDisplayName();
            }

        }

        /// <summary>
        /// Gets the default caption for a user who did not select any <see cref="TelvimexTable" />-Cell to export.
        /// </summary>
        /// <value>
        /// The caption resource for export all <see cref="TelvimexTable" />-Cells with <see cref="TelvimexTableReportHandler.CreateCsvFile" />.
        /// </value>
        protected override string CaptionDefaultResource
        {
            // Resource names are swapped against the property names, matching the swapped use in
            // the base Caption getter.
            get { return UIResources.TelvimexGenericTableExportSelectionCaption; }
        }

        /// <summary>
        /// Gets a caption for users who has selected <see cref="TelvimexTable" />-Cells for export.
        /// </summary>
        /// <value>
        /// The caption resource for export selection <see cref="TelvimexTable" />-Cells with <see cref="TelvimexTableReportHandler.CreateCsvFile" />.
        /// </value>
        protected override string CaptionSelectionDefaultResource
        {
            get { return UIResources.TelvimexGenericTableExportAllCaption; }
        }

        /// <summary>
        /// Gets the default command (for exports all data).
        /// </summary>
        /// <returns>ICommand for export all data.</returns>
        protected override ICommand GetDefaultCommand()
        {
            return new DelegateCommand(ExportToCsv);
        }

        /// <summary>
        /// Exports the current <see cref="TelvimexTable"/> to a comma separated csv file.
        /// </summary>
        private void ExportToCsv()
        {
            // Reading TableReportHandler may show an error itself, so a missing handler is
            // reported once and the export is skipped.
            if (TableReportHandler != null)
            {
                var table = GetRequiredTable();
                if (table != null)
                {
                    // A null Delimiter is passed through as it is, leaving the handler to choose.
                    TableReportHandler.ExportAsCsv(table,
                        Delimiter, ReportDisplayName);
                }
            }
        }
        /// <summary>
        /// Gets the name of the report to display in the printer queue.
        /// </summary>
        /// <returns>The ReportDisplayName property value.</returns>
        private string GetReportDisplayName()
        {
            var caption = ParentCaption;
            if (caption == null)
            {
                // With no parent caption the report name is empty rather than null.
                return string.Empty;
            }

            return caption.CaptionText;
        }
    }
}
