using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using Telvimex.LC120.Infrastructure.Common.Controls.Reports;

using Microsoft.Practices.CompositeUI;

using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.SampleEditor.Controls
{
    /// <summary>
    /// Summary description for SampleEditorReport.
    /// </summary>
    public partial class SampleEditorReport : ReportBase
    {
    }
}
