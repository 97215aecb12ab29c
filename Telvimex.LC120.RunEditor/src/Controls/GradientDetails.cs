/*
 * Popup form that shows the designer-built gradient chart and labels its axes with titles passed
 * to the constructor.
 */
using Telvimex.DMCore.CUI;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using Telvimex.LC120.ControlKit;
using ChartFX.WinForms;
using Telvimex.LC120.ControlKit.Charts;

namespace Telvimex.LC120.RunEditor.Controls
{
    /// <summary>
    /// The popup showing larger view of the thermal profile with exact temperature values.
    /// </summary>
    public partial class GradientDetails : XtraForm
    {
        public GradientDetails(string gradientChartXAxisTitle, string gradientChartYAxisTitle)
            : base()
        {

            // Must run first: it creates lcChartGradient, which the lines below configure.
            InitializeComponent();

            lcChartGradient.AxisX.Title.Text = gradientChartXAxisTitle;
            // X-axis labels show whole numbers, while Y-axis labels keep two decimals.
            lcChartGradient.AxisX.LabelsFormat.Decimals = 0;
            lcChartGradient.AxisY.Title.Text = gradientChartYAxisTitle;
            lcChartGradient.AxisY.LabelsFormat.Decimals = 2;
        }
    }
}
