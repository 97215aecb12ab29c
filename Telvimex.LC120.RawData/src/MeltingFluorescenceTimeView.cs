/*
 * Shows melting fluorescence data as a chart, with a lookup for choosing which melting step is
 * plotted. The designer creates the step lookup, and the constructor then builds the chart in
 * code. The injected presenter is called in OnLoad and sends the data model back through SetData.
 * SetData fills the lookup and charts the first step, using the initializing flag so the lookup's
 * change handler does not chart a second time. Later choices by the user go through that handler
 * to UpdateData, and the chart's dye filter is saved and restored through the user settings
 * methods.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Telvimex.DMCore.CUI;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.RawData.Views.MeltingFluorescenceTimeView;

namespace Telvimex.LC120.RawData
{
    /// <summary>
    /// Holds the chart and the step lookup. The chart fills the control and is sent to the back so
    /// that the lookup stays visible over it.
    /// </summary>
    [SmartPart]
    public class MeltingFluorescenceTimeView : DevExpress.XtraEditors.XtraUserControl, IMeltingFluorescenceTimeView, IUserSettingsSupport
    {
        #region fields

        /// <summary>
        /// Created in the constructor rather than in InitializeComponent. The controller, legend
        /// and settings members all pass through to this chart.
        /// </summary>
        private BasicAnalysisChartControl<RawDataSource, LcChart> chartControl;
        /// <summary>
        /// Rows from the last SetData call, kept so that UpdateData can chart them again for
        /// another melting step. SetData swaps a null source for an empty list.
        /// </summary>
        private BindingList<RawDataSource> data;
        /// <summary>
        /// True only while SetData runs. Setting the lookup there raises EditValueChanged, and this
        /// flag stops that event from charting before SetData's own UpdateData call.
        /// </summary>
        private bool initializing;
        private MeltingFluorescenceTimeViewPresenter _presenter;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource meltingStepsBindingSource;
        private DevExpress.XtraEditors.LookUpEdit meltingStepsLookUpEdit;

        #endregion fields

        #region properties

        /// <summary>
        /// Gets or sets the analytical views controller.
        /// </summary>
        /// <value>The analytical views controller.</value>
        public  Infrastructure.Interface.BusinessEntities.AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                return this.chartControl.AnalyticalViewsControllerBase;
            }
            set
            {
                this.chartControl.AnalyticalViewsControllerBase = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="LcChart"/> legend is visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the legend is visible; otherwise, <c>false</c>.
        /// </value>
        [DefaultValue(false)]
        public bool LegendVisible
        {
            get
            {
                return this.chartControl.Chart.IsLegendVisible;
            }
            set
            {
                this.chartControl.Chart.IsLegendVisible = value;
            }
        }

        /// <summary>
        /// CreateNew has the ObjectBuilder build and inject a new presenter. A null value keeps the
        /// current presenter, and in every case the presenter's View is pointed back at this
        /// control.
        /// </summary>
        [CreateNew]
        public MeltingFluorescenceTimeViewPresenter Presenter
        {
            set
            {
                if (value != null)
                {
                    this._presenter = value;
                }
                this._presenter.View = this;
            }
            get
            {
                return this._presenter;
            }
        }

        #endregion properties

        #region constructor

        public MeltingFluorescenceTimeView () 
        {
            // Required for Windows.Forms Class Composition Designer support
            InitializeComponent();
            this.chartControl = new BasicAnalysisChartControl<RawDataSource, LcChart>(
                                                                                      new LcChart());
            this.chartControl.Dock = DockStyle.Fill;
            this.chartControl.Chart.IsTimeChart = false;
            this.chartControl.Chart.AxisX.Title.Text = MeltingFluorescenceTimeResource.XAxisTitle;
            this.chartControl.Chart.AxisY.Title.Text = MeltingFluorescenceTimeResource.YAxisTitle;
            this.Controls.Add(this.chartControl);
            // Keeps the chart, which fills the control, behind the step lookup added by
            // InitializeComponent.
            this.chartControl.SendToBack();
        }

        #endregion constructor

        #region methods

        /// <summary>
        /// Throws ArgumentNullException for a null model. A model whose DataSource is null is
        /// charted as an empty list.
        /// </summary>
        public void SetData(RawDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }
            this.data = dataModel.DataSource;
            if (this.data == null)
            {
                this.data = new BindingList<RawDataSource>();
            }
            this.initializing = true;
            this.chartControl.Chart.DyeOrderDefinition = dataModel.DyeOrderDefinition;
            try
            {
                // The first step is always selected, but the lookup is shown only when there is
                // more than one step. For example, with two steps the lookup appears and the first
                // is charted. With one step the lookup is hidden and that step's Id and
                // PointsToLeaveOutCount still apply.
                if (dataModel.MeltingSteps != null && dataModel.MeltingSteps.Count() > 0)
                {
                    this.meltingStepsBindingSource.DataSource = dataModel.MeltingSteps;
                    this.meltingStepsLookUpEdit.EditValue = dataModel.MeltingSteps.First();
                    this.meltingStepsLookUpEdit.Visible = dataModel.MeltingSteps.Count() > 1;
                }
                else
                {
                    // With no steps, the lookup is cleared and hidden. UpdateData then charts with
                    // no step Id and zero points left out.
                    this.meltingStepsBindingSource.DataSource = Enumerable.Empty<Tuple<string, Guid?>>();
                    this.meltingStepsLookUpEdit.EditValue = null;
                    this.meltingStepsLookUpEdit.Visible = false;
                }

                // Needed explicitly because the initializing flag suppressed the lookup's change
                // event.
                this.UpdateData();
            }
            finally
            {
                // Cleared even if charting throws, so that later lookup changes still refresh the
                // chart.
                this.initializing = false;
            }
        }

        /// <summary>
        /// Setting the lookup raises EditValueChanged, which charts the data for that step before
        /// the image is taken. The bottom plot margin is 65 only while the bitmap is rendered and
        /// is restored in finally, even if rendering throws. The chosen step stays selected
        /// afterwards.
        /// </summary>
        public System.Drawing.Bitmap CreateChartBitmap(RawDataModel.MeltingStep meltingStep)
        {
            
            int bottomMargin = this.chartControl.Chart.PlotAreaMargin.Bottom;
            
            try
            {
                this.meltingStepsLookUpEdit.EditValue = meltingStep;
                this.chartControl.Chart.PlotAreaMargin.Bottom = 65;
                return this.chartControl.Chart.ChartToBitmap();
            }
            finally
            {
                this.chartControl.Chart.PlotAreaMargin.Bottom = bottomMargin;
            }
        }

        /// <summary>
        /// The presenter loads the data before the base raises Load, so a presenter must be
        /// injected by then.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this._presenter.OnViewReady();
            base.OnLoad(e);
        }

        private void MeltingStepsLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (!this.initializing)
            {
                this.UpdateData();
            }
        }

        /// <summary>
        /// Charts the stored rows for the selected step. Anything that is not a MeltingStep,
        /// including null, gives a creator with no step Id and zero points left out.
        /// </summary>
        private void UpdateData()
        {                
            RawDataModel.MeltingStep selectedStep = this.meltingStepsLookUpEdit.EditValue as RawDataModel.MeltingStep;
            if (selectedStep != null)
            {
                this.chartControl.SetData(this.data, new MeltingDataCreator<RawDataSource>(
                  selectedStep.Id,
                  selectedStep.PointsToLeaveOutCount));
            }
            else
            {
                this.chartControl.SetData(this.data, new MeltingDataCreator<RawDataSource>(null,0));
            }
        }

        /// <summary>
        /// Saves the chart's active dye filter as an array. With no active filter, SelectedDyes is
        /// left unset.
        /// </summary>
        public Infrastructure.Common.Controls.LayoutView.Settings.ViewUserSettingsBase GetUserSettings()
        { 
            var selected= this.chartControl.Chart.ActiveFilterValues;
            var settings = new LcChartUserSettings();
            if (selected != null)
            {
                settings.SelectedDyes = selected.ToArray();
            }
            return settings;
        }

        /// <summary>
        /// Settings of any other type, or with null SelectedDyes, leave the current filter
        /// unchanged.
        /// </summary>
        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            if (viewUserSettings is LcChartUserSettings && (viewUserSettings as LcChartUserSettings).SelectedDyes != null)
            {
                this.chartControl.Chart.ActiveFilterValues=(viewUserSettings as LcChartUserSettings).SelectedDyes;
            }
        }

        #endregion methods

        #region Component Designer generated code

        /// <summary>
        /// Binds the lookup to the binding source, shows each item's Name, and wires the change
        /// handler that sends user choices to UpdateData.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeltingFluorescenceTimeView));
            this.meltingStepsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.meltingStepsLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            ((System.ComponentModel.ISupportInitialize)(this.meltingStepsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.meltingStepsLookUpEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // meltingStepsLookUpEdit
            // 
            resources.ApplyResources(this.meltingStepsLookUpEdit, "meltingStepsLookUpEdit");
            this.meltingStepsLookUpEdit.Name = "meltingStepsLookUpEdit";
            this.meltingStepsLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("meltingStepsLookUpEdit.Properties.Buttons"))))});
            this.meltingStepsLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("meltingStepsLookUpEdit.Properties.Columns"), resources.GetString("meltingStepsLookUpEdit.Properties.Columns1"))});
            this.meltingStepsLookUpEdit.Properties.DataSource = this.meltingStepsBindingSource;
            this.meltingStepsLookUpEdit.Properties.DisplayMember = "Name";
            this.meltingStepsLookUpEdit.Properties.PopupFormMinSize = new System.Drawing.Size(100, 0);
            this.meltingStepsLookUpEdit.Properties.ShowFooter = false;
            this.meltingStepsLookUpEdit.Properties.ShowHeader = false;
            this.meltingStepsLookUpEdit.EditValueChanged += new System.EventHandler(this.MeltingStepsLookUpEdit_EditValueChanged);
            // 
            // MeltingFluorescenceTimeView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.meltingStepsLookUpEdit);
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "MeltingFluorescenceTimeView";
            ((System.ComponentModel.ISupportInitialize)(this.meltingStepsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.meltingStepsLookUpEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
        
        #region IDisposble

        /// <summary>
        /// On explicit disposal, disposes the presenter along with the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._presenter != null)
                {
                    this._presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion IDisposble
    }
}
