using System.ComponentModel;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    /// <summary>
    /// Cq bar chart control.
    /// </summary>
    /// <typeparam name="TStatisticalRow">Statistical table rows.</typeparam>
    /// <typeparam name="TDataSource">Analysis data source type.</typeparam>
    /// <typeparam name="TGeneSettings">Analysis gene settings type.</typeparam>
    /// <typeparam name="TSampleSettings">Analysis sample settings type.</typeparam>
    partial class CqBarChartControl<TStatisticalRow, TDataSource, TGeneSettings, TSampleSettings>
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
