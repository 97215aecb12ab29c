/*
 * A printable report that draws a Windows Forms result grid inside its detail band through a
 * control container rather than through report controls. The constructor builds the margin bands,
 * the detail band and the grid with its single view, styled for print on a custom page size.
 * SetDataSource then binds the AbsQuant rows and applies the grid's look-and-feel to that same
 * control and view. Dispose releases the component container, when there is one, before the base
 * report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using Telvimex.LC120.Analysis.AbsQuant.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System.Windows.Forms;
using DevExpress.XtraGrid;

namespace Telvimex.LC120.Analysis.AbsQuant.Controls
{
    /// <summary>
    /// Print out componenet for AbsQuant result table
    /// </summary>
    public class ResultTableReport : XtraReport
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        /// <summary>
        /// Hosts resultGridControl1, so the Windows Forms grid is drawn inside the printed detail
        /// band instead of being built from report controls.
        /// </summary>
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridControl resultGridControl1;
        /// <summary>
        /// The grid's main view, which sets the header and row styling in the printed grid;
        /// AppearancePrint gives the header a separate back colour for printing.
        /// </summary>
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridView resultGridView1;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultTableReport"/> class.
        /// </summary>
        public ResultTableReport()
        {
            // Leaves the grid's services set to null and its data source unset.
            InitializeComponent();
        }

        /// <summary>
        /// Call before printing. The designer code never sets a data source, so until this runs the
        /// embedded grid has no rows.
        /// </summary>
        public void SetDataSource(BindingList<AbsQuantDataSource> data)
        {
            // A BindingList lets the grid react to list changes and to the property-change
            // notifications that AbsQuantDataSource raises when its concentration values are set.
            resultGridControl1.DataSource = data;
            // Look-and-feel is applied after the list is bound, and to the same control and view
            // pair that the report prints.
            Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridControl.InitializeLookAndFeel(resultGridControl1, resultGridView1);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultTableReport));
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.resultGridView1 = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridView();
            this.resultGridControl1 = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridControl();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this.resultGridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // topMarginBand1
            // 
            this.topMarginBand1.Name = "topMarginBand1";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.winControlContainer1});
            this.Detail.HeightF = 439F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // winControlContainer1
            // 
            this.winControlContainer1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.SizeF = new System.Drawing.SizeF(882.7084F, 439F);
            this.winControlContainer1.WinControl = this.resultGridControl1;
            // 
            // resultGridControl1
            // 
            this.resultGridControl1.AnalyticalViewsControllerBase = null;
            this.resultGridControl1.Location = new System.Drawing.Point(0, 0);
            this.resultGridControl1.LookAndFeel.SkinName = "CUI 30";
            this.resultGridControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.resultGridControl1.MainView = this.resultGridView1;
            this.resultGridControl1.Name = "resultGridControl1";
            this.resultGridControl1.ShellExtensionService = null;
            this.resultGridControl1.ShellInformationProviderService = null;
            this.resultGridControl1.ShowOnlyPredefinedDetails = true;
            this.resultGridControl1.Size = new System.Drawing.Size(847, 421);
            this.resultGridControl1.TabIndex = 0;
            this.resultGridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.resultGridView1});
            this.resultGridControl1.WindowsProviderService = null;
           // 
            // resultGridView1
            // 
            this.resultGridView1.Appearance.HeaderPanel.BackColor = System.Drawing.Color.DarkRed;
            this.resultGridView1.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.White;
            this.resultGridView1.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.resultGridView1.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.resultGridView1.Appearance.HeaderPanel.Options.UseImage = true;
            this.resultGridView1.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))));
            this.resultGridView1.Appearance.Row.Options.UseFont = true;
            this.resultGridView1.AppearancePrint.HeaderPanel.BackColor = System.Drawing.Color.Red;
            this.resultGridView1.AppearancePrint.HeaderPanel.Options.UseBackColor = true;
            this.resultGridView1.DirtyStateManager = null;
            this.resultGridView1.DyeOrderDefinition = ((System.Collections.Generic.IEnumerable<string>)(resources.GetObject("resultGridView1.DyeOrderDefinition")));
            this.resultGridView1.GridControl = this.resultGridControl1;
            this.resultGridView1.Name = "resultGridView1";
            this.resultGridView1.NotifyGridLayoutChanged = false;
            this.resultGridView1.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click;
            this.resultGridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.resultGridView1.OptionsSelection.MultiSelect = true;
            // 
            // bottomMarginBand1
            // 
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // ResultTableReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.topMarginBand1,
            this.Detail,
            this.bottomMarginBand1});
            this.PageHeight = 2600;
            this.PageWidth = 1600;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.Version = "10.1";
            ((System.ComponentModel.ISupportInitialize)(this.resultGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        /// <summary>
        /// Releases all resources used by this <see cref="ResultTableReport"/> class.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> managed resources will be disposed; otherwise,
        /// only unmanaged resources can be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent does not assign components, so this branch runs only if it is
            // set elsewhere.
            if (disposing && components != null)
                components.Dispose();

            // Always called, whether or not components is null.
            base.Dispose(disposing);
        }
        #endregion
    }
}
