/*
 * The dialog edits a DataVisualizationSettings clone held by
 * dataVisualizationSettingsBindingSource, and the radio groups and check box bind to it by
 * EditValue. dimensionOrderBindingSource is chained to that source and lists the clone's
 * DimensionOrder in gridOrder. GridViewOrder_CustomColumnDisplayText supplies both cell texts. The
 * move buttons swap entries of that list in place, then reset and reposition the child source,
 * whose CurrentChanged handler keeps both buttons' enabled states in step. OK copies the clone
 * into the caller's instance. Cancel only closes.
 */
namespace Telvimex.LC120.Analysis.RelQuant.Views.RatioBarsView.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Resources;
    using System.Windows.Forms;
    using Telvimex.DMCore.CUI;
    using Telvimex.LC120.Analysis.RelQuant.Views.RatioBarsView.DataModel;
    using Telvimex.LC120.Infrastructure.Interface;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    
    /// <summary>
    /// Edits a clone of the settings and writes it back to the caller's instance only when OK is
    /// pressed. Closing through Cancel leaves the caller's settings as they were.
    /// </summary>
    public class DataVisualizationForm : XtraForm
    {
        #region Private Fields
        /// <summary>
        /// BtnOk_Click is the only place that writes to this instance, through Initialize. No
        /// control or binding reads it.
        /// </summary>
        private DataVisualizationSettings originalSettings;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Assigns a color scheme to each control in InitializeComponent.
        /// </summary>
        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
        /// <summary>
        /// Marks dataOrderButton as a custom button, and marks btnOk and btnCancel as accept
        /// buttons.
        /// </summary>
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// EditValue is bound to the clone's DisplayRatio. Its items are added in the constructor,
        /// after InitializeComponent.
        /// </summary>
        private DevExpress.XtraEditors.RadioGroup rgDisplayRatio;
        /// <summary>
        /// EditValue is bound to the clone's AxisYScaling. Its items are filled from the enum in
        /// the constructor.
        /// </summary>
        private DevExpress.XtraEditors.RadioGroup rgYAxisScaling;
        /// <summary>
        /// EditValue is bound to the clone's ShowErrorBars.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit chShowErrorBars;
        private DevExpress.XtraGrid.GridControl gridOrder;
        /// <summary>
        /// Read-only view. It has no add or delete rows, no sorting, filtering or grouping, and no
        /// column menus, so the list order changes only through the move buttons.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewOrder;
        private DevExpress.XtraGrid.Columns.GridColumn gcPosition;
        private DevExpress.XtraGrid.Columns.GridColumn gcDimension;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repItemCheckEditSelectedChannel1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repItemSpinEditQuantFactorChannel1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repItemSpinEditMeltFactorChannel1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repItemSpinEditIntegrationTimeChannel1;
        private DevExpress.XtraEditors.SimpleButton dataOrderButton;
        private DevExpress.XtraEditors.SimpleButton btnMoveUp;
        private DevExpress.XtraEditors.SimpleButton btnMoveDown;
        /// <summary>
        /// After the constructor runs, its DataSource is the clone. Before that, it is the settings
        /// Type set by the designer.
        /// </summary>
        private System.Windows.Forms.BindingSource dataVisualizationSettingsBindingSource;
        /// <summary>
        /// Child of dataVisualizationSettingsBindingSource through the DimensionOrder member. It
        /// feeds gridOrder, and its CurrentChanged drives the move-button states.
        /// </summary>
        private System.Windows.Forms.BindingSource dimensionOrderBindingSource;
        private Telvimex.LC120.ControlKit.LcGroupPanel contentPanel;
        private Telvimex.LC120.ControlKit.LcGroupPanel buttonPanel;
        private Telvimex.LC120.ControlKit.LcGroupPanel gplYScaling;
        private Telvimex.LC120.ControlKit.LcGroupPanel gplDisplayRatio;
        private Telvimex.LC120.ControlKit.LcGroupPanel gplOrderBy;
        private Telvimex.LC120.ControlKit.LcGroupPanel gplErrorBars;
        #endregion Private Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DataVisualizationForm"/> class.
        /// </summary>
        public DataVisualizationForm(DataVisualizationSettings settings)
        {
            // The argument is checked before any control is created, so a null caller gets an
            // exception without a half-built form.
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            // Must run first, because the next statements use the binding sources and radio groups
            // it creates.
            InitializeComponent();

            // The caller's instance is kept only as the write-back target for OK. All bindings
            // work on the clone below.
            this.originalSettings = settings;

            // Bind the view to a copy of the original settings.
            this.dataVisualizationSettingsBindingSource.DataSource =
                settings.Clone();

            // The dimension order list is read again from the settings now bound: Mono's
            // BindingSource, given its data member during initialization, lists the parent's
            // settings object instead of its DimensionOrder.
            this.dimensionOrderBindingSource.DataMember = "DimensionOrder";

            // Each item's value is the enum member itself, so the EditValue binding to
            // AxisYScaling matches an item. The caption comes from the member's description.
            this.rgYAxisScaling.Properties.Items.AddRange(
                Enum.GetValues(typeof(DataVisualizationSettings.AxisScaling))
                    .OfType<DataVisualizationSettings.AxisScaling>()
                    .Select(
                        e =>
                        new RadioGroupItem(e, e.GetDescription())).ToArray());

            // Built the same way so the binding to DisplayRatio matches an item by enum value.
            this.rgDisplayRatio.Properties.Items.AddRange(
                Enum.GetValues(typeof(DataVisualizationSettings.DisplayRatioType))
                    .OfType<DataVisualizationSettings.DisplayRatioType>()
                    .Select(
                        e =>
                        new RadioGroupItem(e, e.GetDescription())).ToArray());
            
            // Runs the handler once by hand so the move buttons reflect the first row before any
            // selection change.
            this.DimensionOrderBindingSource_CurrentChanged(
                this, EventArgs.Empty);
        }
        #endregion Constructors

        #region Private Properties
        /// <summary>
        /// Gets the Settings.
        /// </summary>
        private DataVisualizationSettings Settings
        {
            // The designer sets DataSource to a Type, so this cast yields null until the
            // constructor assigns the clone.
            get
            {
                // Every handler reads and writes the clone through this property. They assume the
                // constructor has already assigned the DataSource.
                if (this.dataVisualizationSettingsBindingSource.DataSource != null)
                    return
                        this.dataVisualizationSettingsBindingSource.DataSource as
                        DataVisualizationSettings;
                return null;
            }
        }
        #endregion Private Properties

        #region Private Event handlers
        /// <summary>
        /// Attached to btnCancel.Click in InitializeComponent. btnCancel is also the form's
        /// CancelButton, so Escape reaches the same path.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel's DialogResult is Cancel, so the caller's ShowDialog returns Cancel. The
            // edited clone is then dropped unused.
            this.Close();
        }

        private void BtnMoveDown_Click(object sender, EventArgs e)
        {
            // Assumes the current row is a Dimension. IndexOf takes the first match, so
            // DimensionOrder is expected to hold each dimension once.
            var dimension = (DataVisualizationSettings.Dimension)this.dimensionOrderBindingSource.Current;
            var index = this.Settings.DimensionOrder.IndexOf(dimension);
            // When the current row is already last, the list is left unchanged. For [A, B, C] with
            // C current, index 2 is not below Count - 1 = 2. Down is also disabled on that row.
            if (index < this.Settings.DimensionOrder.Count - 1)
            {
                // Swaps the item with its successor in place. For example, [A, B, C] with B
                // current becomes [A, C, B].
                this.Settings.DimensionOrder[index] = this.Settings.DimensionOrder[index + 1];
                this.Settings.DimensionOrder[index + 1] = dimension;
            }

            // Rereads the list after the in-place swap. Setting Position afterwards keeps the
            // moved item selected and raises CurrentChanged, which refreshes the button states.
            this.dimensionOrderBindingSource.ResetBindings(false);
            this.dimensionOrderBindingSource.Position = index + 1;
        }

        private void BtnMoveUp_Click(object sender, EventArgs e)
        {
            // Same rules as moving down: the current row must be a Dimension, and the first
            // matching entry is the one moved.
            var dimension = (DataVisualizationSettings.Dimension)this.dimensionOrderBindingSource.Current;
            var index = this.Settings.DimensionOrder.IndexOf(dimension);
            // Index 0 fails this test, so the first row is never swapped. Up is disabled there as
            // well.
            if (index > 0)
            {
                // Swaps the item with its predecessor. For example, [A, B, C] with B current
                // becomes [B, A, C].
                this.Settings.DimensionOrder[index] = this.Settings.DimensionOrder[index - 1];
                this.Settings.DimensionOrder[index - 1] = dimension;
            }

            this.dimensionOrderBindingSource.ResetBindings(false);
            // For [A, B, C] with B at index 1 moved up, Position becomes 0. That raises
            // CurrentChanged, which disables Up.
            this.dimensionOrderBindingSource.Position = index - 1;
        }

        /// <summary>
        /// btnOk is the form's AcceptButton, so Enter also runs this copy-back.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            // Suppresses notifications while Initialize copies the edited values. The single
            // NotifyChange afterwards announces the whole update at once.
            this.originalSettings.ChangeNotificationSuspended = true;
            // Copies from the edited clone, which is what Settings returns, into the caller's
            // instance.
            this.originalSettings.Initialize(this.Settings);
            this.originalSettings.ChangeNotificationSuspended = false;
            this.originalSettings.NotifyChange();
            // btnOk's DialogResult is OK, so after this Close the caller's ShowDialog returns OK.
            this.Close();
        }

        /// <summary>
        /// The sub-dialog receives the clone's gene, sample and condition lists. Anything it
        /// changes there stays in the copy until OK.
        /// </summary>
        private void DataOrderButton_Click(object sender, EventArgs e)
        {
            using
                (var dataOrderForm = new DataOrderForm(this.Settings.GeneOrder, this.Settings.SampleOrder,
                                                       this.Settings.
                                                           ConditionOrder))
            {
                // The sub-dialog's result is not checked. The using block disposes the form once
                // it closes.
                dataOrderForm.ShowDialog();
            }
        }

        /// <summary>
        /// Wired to dimensionOrderBindingSource.CurrentChanged. The constructor calls it once after
        /// the clone is bound, and the move handlers trigger it again when they set Position.
        /// </summary>
        private void DimensionOrderBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Up is disabled on the first row and Down on the last. With an empty list, Count - 1
            // is -1, so both are disabled.
            this.btnMoveUp.Enabled = this.dimensionOrderBindingSource.Position > 0;
            // Compares against the clone's own list count. With three entries, Position 2 gives 2
            // < 2, which is false, so Down is disabled on the last row. Position 1 leaves both
            // buttons enabled.
            this.btnMoveDown.Enabled = this.dimensionOrderBindingSource.Position
                                       < this.Settings.DimensionOrder.Count - 1;
        }

        private void GridViewOrder_CustomColumnDisplayText(
            object sender, CustomColumnDisplayTextEventArgs e)
        {
            // Raised for each displayed cell. Only these two columns get custom text, and any
            // other column keeps its default.
            if (e.Column == this.gcPosition)
            {
                // Shows a 1-based row number: row handle 0 displays "1".
                e.DisplayText = (e.RowHandle + 1).ToString(CultureInfo.CurrentCulture);
            }
            else if (e.Column == this.gcDimension)
            {
                // This column has no FieldName, so its text comes from the row's enum value.
                var row =
                    (DataVisualizationSettings.Dimension)
                    this.gridViewOrder.GetRow(e.RowHandle);
                // Gives the enum member's name, not the description text that the radio groups
                // show through GetDescription.
                e.DisplayText = row.ToString();
            }
        }
        #endregion Private Event handlers
        
        #region Designer created code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose and only when it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs in both cases, so XtraForm still releases its own resources when disposing is
            // false.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Designer generated code.")]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataVisualizationForm));
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme1 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme2 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme5 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme6 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme7 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme8 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme9 = new Telvimex.DMCore.CUI.CUIColorScheme();
            DevExpress.Utils.SerializableAppearanceObject appearance = new DevExpress.Utils.SerializableAppearanceObject();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme10 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme11 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme12 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme13 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme14 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme15 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme16 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme17 = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.contentPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gplDisplayRatio = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.rgDisplayRatio = new DevExpress.XtraEditors.RadioGroup();
            this.dataVisualizationSettingsBindingSource = new System.Windows.Forms.BindingSource();
            this.gplOrderBy = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.dataOrderButton = new DevExpress.XtraEditors.SimpleButton();
            this.btnMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.gridOrder = new DevExpress.XtraGrid.GridControl();
            this.dimensionOrderBindingSource = new System.Windows.Forms.BindingSource();
            this.gridViewOrder = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcPosition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDimension = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemCheckEditSelectedChannel1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repItemSpinEditQuantFactorChannel1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repItemSpinEditMeltFactorChannel1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repItemSpinEditIntegrationTimeChannel1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gplYScaling = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.rgYAxisScaling = new DevExpress.XtraEditors.RadioGroup();
            this.gplErrorBars = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.chShowErrorBars = new DevExpress.XtraEditors.CheckEdit();
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.cuiButtonProvider = new Telvimex.DMCore.CUI.CUIButtonProvider();
            this.contentPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gplDisplayRatio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgDisplayRatio.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataVisualizationSettingsBindingSource)).BeginInit();
            this.gplOrderBy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dimensionOrderBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditSelectedChannel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditQuantFactorChannel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditMeltFactorChannel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditIntegrationTimeChannel1)).BeginInit();
            this.gplYScaling.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgYAxisScaling.Properties)).BeginInit();
            this.gplErrorBars.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chShowErrorBars.Properties)).BeginInit();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            resources.ApplyResources(this.contentPanel, "contentPanel");
            this.contentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.contentPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.contentPanel.Controls.Add(this.tableLayoutPanel1);
            this.cuiStyleProvider.SetCUIColorScheme(this.contentPanel, cuiColorScheme1);
            this.contentPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.contentPanel.HeaderPanelHeight = 0;
            this.contentPanel.Name = "contentPanel";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.gplDisplayRatio, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.gplOrderBy, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.gplYScaling, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gplErrorBars, 1, 0);
            this.cuiStyleProvider.SetCUIColorScheme(this.tableLayoutPanel1, cuiColorScheme2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // gplDisplayRatio
            // 
            this.gplDisplayRatio.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.gplDisplayRatio.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.gplDisplayRatio.Controls.Add(this.rgDisplayRatio);
            this.cuiStyleProvider.SetCUIColorScheme(this.gplDisplayRatio, cuiColorScheme3);
            resources.ApplyResources(this.gplDisplayRatio, "gplDisplayRatio");
            this.gplDisplayRatio.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.gplDisplayRatio.HeaderPanelHeight = 20;
            this.gplDisplayRatio.Name = "gplDisplayRatio";
            // 
            // rgDisplayRatio
            // 
            this.rgDisplayRatio.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dataVisualizationSettingsBindingSource, "DisplayRatio", true));
            this.cuiStyleProvider.SetCUIColorScheme(this.rgDisplayRatio, cuiColorScheme4);
            resources.ApplyResources(this.rgDisplayRatio, "rgDisplayRatio");
            this.rgDisplayRatio.Name = "rgDisplayRatio";
            this.rgDisplayRatio.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rgDisplayRatio.Properties.Appearance.Options.UseBackColor = true;
            this.rgDisplayRatio.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // 
            // dataVisualizationSettingsBindingSource
            // 
            this.dataVisualizationSettingsBindingSource.DataSource = typeof(Telvimex.LC120.Analysis.RelQuant.Views.RatioBarsView.DataModel.DataVisualizationSettings);
            // 
            // gplOrderBy
            // 
            this.gplOrderBy.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.gplOrderBy.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.gplOrderBy.Controls.Add(this.dataOrderButton);
            this.gplOrderBy.Controls.Add(this.btnMoveUp);
            this.gplOrderBy.Controls.Add(this.btnMoveDown);
            this.gplOrderBy.Controls.Add(this.gridOrder);
            this.cuiStyleProvider.SetCUIColorScheme(this.gplOrderBy, cuiColorScheme5);
            this.gplOrderBy.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            resources.ApplyResources(this.gplOrderBy, "gplOrderBy");
            this.gplOrderBy.HeaderPanelHeight = 20;
            this.gplOrderBy.Name = "gplOrderBy";
            // 
            // dataOrderButton
            // 
            resources.ApplyResources(this.dataOrderButton, "dataOrderButton");
            this.cuiButtonProvider.SetButtonKind(this.dataOrderButton, Telvimex.DMCore.CUI.ButtonKind.CustomButton);
            this.cuiStyleProvider.SetCUIColorScheme(this.dataOrderButton, cuiColorScheme6);
            this.dataOrderButton.LookAndFeel.SkinName = "CUI 30";
            this.dataOrderButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.dataOrderButton.Name = "dataOrderButton";
            this.dataOrderButton.Click += new System.EventHandler(this.DataOrderButton_Click);
            // 
            // btnMoveUp
            // 
            resources.ApplyResources(this.btnMoveUp, "btnMoveUp");
            this.cuiStyleProvider.SetCUIColorScheme(this.btnMoveUp, cuiColorScheme7);
            this.btnMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveUp.Image")));
            this.btnMoveUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnMoveUp.LookAndFeel.SkinName = "CUI 30";
            this.btnMoveUp.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Click += new System.EventHandler(this.BtnMoveUp_Click);
            // 
            // btnMoveDown
            // 
            resources.ApplyResources(this.btnMoveDown, "btnMoveDown");
            this.cuiStyleProvider.SetCUIColorScheme(this.btnMoveDown, cuiColorScheme8);
            this.btnMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveDown.Image")));
            this.btnMoveDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnMoveDown.LookAndFeel.SkinName = "CUI 30";
            this.btnMoveDown.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Click += new System.EventHandler(this.BtnMoveDown_Click);
            // 
            // gridOrder
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.gridOrder, cuiColorScheme9);
            this.gridOrder.DataSource = this.dimensionOrderBindingSource;
            resources.ApplyResources(this.gridOrder, "gridOrder");
            this.gridOrder.LookAndFeel.SkinName = "CUI 30";
            this.gridOrder.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gridOrder.MainView = this.gridViewOrder;
            this.gridOrder.Name = "gridOrder";
            this.gridOrder.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
                                                                                                               this.
                                                                                                                   repItemCheckEditSelectedChannel1,
                                                                                                               this.
                                                                                                                   repItemSpinEditQuantFactorChannel1
                                                                                                               ,
                                                                                                               this.
                                                                                                                   repItemSpinEditMeltFactorChannel1
                                                                                                               ,
                                                                                                               this.
                                                                                                                   repItemSpinEditIntegrationTimeChannel1
                                                                                                               });
            this.gridOrder.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                                                                                                   this.gridViewOrder});
            // 
            // dimensionOrderBindingSource
            // 
            this.dimensionOrderBindingSource.DataMember = "DimensionOrder";
            this.dimensionOrderBindingSource.DataSource = this.dataVisualizationSettingsBindingSource;
            this.dimensionOrderBindingSource.CurrentChanged += new System.EventHandler(this.DimensionOrderBindingSource_CurrentChanged);
            // 
            // gridViewOrder
            // 
            this.gridViewOrder.ActiveFilterEnabled = false;
            this.gridViewOrder.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                                                                                                 this.gcPosition,
                                                                                                 this.gcDimension});
            this.gridViewOrder.GridControl = this.gridOrder;
            this.gridViewOrder.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.Hidden;
            this.gridViewOrder.Name = "gridViewOrder";
            this.gridViewOrder.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewOrder.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewOrder.OptionsBehavior.Editable = false;
            this.gridViewOrder.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewOrder.OptionsCustomization.AllowColumnResizing = false;
            this.gridViewOrder.OptionsCustomization.AllowFilter = false;
            this.gridViewOrder.OptionsCustomization.AllowGroup = false;
            this.gridViewOrder.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewOrder.OptionsCustomization.AllowSort = false;
            this.gridViewOrder.OptionsDetail.EnableMasterViewMode = false;
            this.gridViewOrder.OptionsDetail.ShowDetailTabs = false;
            this.gridViewOrder.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewOrder.OptionsFilter.AllowFilterEditor = false;
            this.gridViewOrder.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewOrder.OptionsMenu.EnableColumnMenu = false;
            this.gridViewOrder.OptionsMenu.EnableFooterMenu = false;
            this.gridViewOrder.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewOrder.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewOrder.OptionsView.ShowDetailButtons = false;
            this.gridViewOrder.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewOrder.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewOrder.OptionsView.ShowGroupPanel = false;
            this.gridViewOrder.OptionsView.ShowIndicator = false;
            this.gridViewOrder.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridViewOrder_CustomColumnDisplayText);
            // 
            // gcPosition
            // 
            this.gcPosition.AppearanceCell.Options.UseTextOptions = true;
            this.gcPosition.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gcPosition, "gcPosition");
            this.gcPosition.FieldName = "Position";
            this.gcPosition.Name = "gcPosition";
            this.gcPosition.OptionsColumn.AllowEdit = false;
            this.gcPosition.OptionsColumn.AllowFocus = false;
            // 
            // gcDimension
            // 
            resources.ApplyResources(this.gcDimension, "gcDimension");
            this.gcDimension.Name = "gcDimension";
            this.gcDimension.OptionsColumn.AllowEdit = false;
            this.gcDimension.OptionsColumn.AllowFocus = false;
            // 
            // repItemCheckEditSelectedChannel1
            // 
            resources.ApplyResources(this.repItemCheckEditSelectedChannel1, "repItemCheckEditSelectedChannel1");
            this.repItemCheckEditSelectedChannel1.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this.repItemCheckEditSelectedChannel1.Name = "repItemCheckEditSelectedChannel1";
            this.repItemCheckEditSelectedChannel1.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            // 
            // repItemSpinEditQuantFactorChannel1
            // 
            resources.ApplyResources(this.repItemSpinEditQuantFactorChannel1, "repItemSpinEditQuantFactorChannel1");
            this.repItemSpinEditQuantFactorChannel1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                                            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repItemSpinEditQuantFactorChannel1.DisplayFormat.FormatString = "0.00";
            this.repItemSpinEditQuantFactorChannel1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repItemSpinEditQuantFactorChannel1.EditFormat.FormatString = "0.00";
            this.repItemSpinEditQuantFactorChannel1.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repItemSpinEditQuantFactorChannel1.Increment = new decimal(new int[] {
                                                                                          5,
                                                                                          0,
                                                                                          0,
                                                                                          131072});
            this.repItemSpinEditQuantFactorChannel1.Mask.EditMask = resources.GetString("repItemSpinEditQuantFactorChannel1.Mask.EditMask");
            this.repItemSpinEditQuantFactorChannel1.MaxValue = new decimal(new int[] {
                                                                                         9990,
                                                                                         0,
                                                                                         0,
                                                                                         65536});
            this.repItemSpinEditQuantFactorChannel1.MinValue = new decimal(new int[] {
                                                                                         10,
                                                                                         0,
                                                                                         0,
                                                                                         65536});
            this.repItemSpinEditQuantFactorChannel1.Name = "repItemSpinEditQuantFactorChannel1";
            this.repItemSpinEditQuantFactorChannel1.ValidateOnEnterKey = true;
            // 
            // repItemSpinEditMeltFactorChannel1
            // 
            resources.ApplyResources(this.repItemSpinEditMeltFactorChannel1, "repItemSpinEditMeltFactorChannel1");
            this.repItemSpinEditMeltFactorChannel1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                                           new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repItemSpinEditMeltFactorChannel1.DisplayFormat.FormatString = "0.00";
            this.repItemSpinEditMeltFactorChannel1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repItemSpinEditMeltFactorChannel1.EditFormat.FormatString = "0.00";
            this.repItemSpinEditMeltFactorChannel1.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repItemSpinEditMeltFactorChannel1.Increment = new decimal(new int[] {
                                                                                         5,
                                                                                         0,
                                                                                         0,
                                                                                         131072});
            this.repItemSpinEditMeltFactorChannel1.Mask.EditMask = resources.GetString("repItemSpinEditMeltFactorChannel1.Mask.EditMask");
            this.repItemSpinEditMeltFactorChannel1.MaxValue = new decimal(new int[] {
                                                                                        9990,
                                                                                        0,
                                                                                        0,
                                                                                        65536});
            this.repItemSpinEditMeltFactorChannel1.MinValue = new decimal(new int[] {
                                                                                        10,
                                                                                        0,
                                                                                        0,
                                                                                        65536});
            this.repItemSpinEditMeltFactorChannel1.Name = "repItemSpinEditMeltFactorChannel1";
            this.repItemSpinEditMeltFactorChannel1.ValidateOnEnterKey = true;
            // 
            // repItemSpinEditIntegrationTimeChannel1
            // 
            resources.ApplyResources(this.repItemSpinEditIntegrationTimeChannel1, "repItemSpinEditIntegrationTimeChannel1");
            this.repItemSpinEditIntegrationTimeChannel1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                                                new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repItemSpinEditIntegrationTimeChannel1.Buttons"))), resources.GetString("repItemSpinEditIntegrationTimeChannel1.Buttons1"), ((int)(resources.GetObject("repItemSpinEditIntegrationTimeChannel1.Buttons2"))), ((bool)(resources.GetObject("repItemSpinEditIntegrationTimeChannel1.Buttons3"))), ((bool)(resources.GetObject("repItemSpinEditIntegrationTimeChannel1.Buttons4"))), ((bool)(resources.GetObject("repItemSpinEditIntegrationTimeChannel1.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("repItemSpinEditIntegrationTimeChannel1.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("repItemSpinEditIntegrationTimeChannel1.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), appearance, resources.GetString("repItemSpinEditIntegrationTimeChannel1.Buttons8"), resources.GetObject("repItemSpinEditIntegrationTimeChannel1.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("repItemSpinEditIntegrationTimeChannel1.Buttons10"))), ((bool)(resources.GetObject("repItemSpinEditIntegrationTimeChannel1.Buttons11"))))});
            this.repItemSpinEditIntegrationTimeChannel1.DisplayFormat.FormatString = "0.0";
            this.repItemSpinEditIntegrationTimeChannel1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repItemSpinEditIntegrationTimeChannel1.EditFormat.FormatString = "0.0";
            this.repItemSpinEditIntegrationTimeChannel1.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repItemSpinEditIntegrationTimeChannel1.Increment = new decimal(new int[] {
                                                                                              25,
                                                                                              0,
                                                                                              0,
                                                                                              131072});
            this.repItemSpinEditIntegrationTimeChannel1.Mask.EditMask = resources.GetString("repItemSpinEditIntegrationTimeChannel1.Mask.EditMask");
            this.repItemSpinEditIntegrationTimeChannel1.MaxValue = new decimal(new int[] {
                                                                                             10,
                                                                                             0,
                                                                                             0,
                                                                                             0});
            this.repItemSpinEditIntegrationTimeChannel1.MinValue = new decimal(new int[] {
                                                                                             1,
                                                                                             0,
                                                                                             0,
                                                                                             65536});
            this.repItemSpinEditIntegrationTimeChannel1.Name = "repItemSpinEditIntegrationTimeChannel1";
            this.repItemSpinEditIntegrationTimeChannel1.ValidateOnEnterKey = true;
            // 
            // gplYScaling
            // 
            this.gplYScaling.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.gplYScaling.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.gplYScaling.Controls.Add(this.rgYAxisScaling);
            this.cuiStyleProvider.SetCUIColorScheme(this.gplYScaling, cuiColorScheme10);
            this.gplYScaling.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            resources.ApplyResources(this.gplYScaling, "gplYScaling");
            this.gplYScaling.HeaderPanelHeight = 20;
            this.gplYScaling.Name = "gplYScaling";
            // 
            // rgYAxisScaling
            // 
            this.rgYAxisScaling.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dataVisualizationSettingsBindingSource, "AxisYScaling", true));
            this.cuiStyleProvider.SetCUIColorScheme(this.rgYAxisScaling, cuiColorScheme11);
            resources.ApplyResources(this.rgYAxisScaling, "rgYAxisScaling");
            this.rgYAxisScaling.Name = "rgYAxisScaling";
            this.rgYAxisScaling.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rgYAxisScaling.Properties.Appearance.Options.UseBackColor = true;
            this.rgYAxisScaling.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // 
            // gplErrorBars
            // 
            this.gplErrorBars.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.gplErrorBars.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.gplErrorBars.Controls.Add(this.chShowErrorBars);
            this.cuiStyleProvider.SetCUIColorScheme(this.gplErrorBars, cuiColorScheme12);
            this.gplErrorBars.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            resources.ApplyResources(this.gplErrorBars, "gplErrorBars");
            this.gplErrorBars.HeaderPanelHeight = 20;
            this.gplErrorBars.Name = "gplErrorBars";
            // 
            // chShowErrorBars
            // 
            this.chShowErrorBars.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dataVisualizationSettingsBindingSource, "ShowErrorBars", true));
            this.cuiStyleProvider.SetCUIColorScheme(this.chShowErrorBars, cuiColorScheme13);
            resources.ApplyResources(this.chShowErrorBars, "chShowErrorBars");
            this.chShowErrorBars.Name = "chShowErrorBars";
            this.chShowErrorBars.Properties.Caption = resources.GetString("chShowErrorBars.Properties.Caption");
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.buttonPanel.Controls.Add(this.btnOk);
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.cuiStyleProvider.SetCUIColorScheme(this.buttonPanel, cuiColorScheme14);
            this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Name = "buttonPanel";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.cuiButtonProvider.SetButtonKind(this.btnOk, Telvimex.DMCore.CUI.ButtonKind.AcceptButton);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, cuiColorScheme15);
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.cuiButtonProvider.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.AcceptButton);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cuiColorScheme16);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // DataVisualizationForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.buttonPanel);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme17);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataVisualizationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.contentPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.gplDisplayRatio.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgDisplayRatio.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataVisualizationSettingsBindingSource)).EndInit();
            this.gplOrderBy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dimensionOrderBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditSelectedChannel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditQuantFactorChannel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditMeltFactorChannel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditIntegrationTimeChannel1)).EndInit();
            this.gplYScaling.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgYAxisScaling.Properties)).EndInit();
            this.gplErrorBars.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chShowErrorBars.Properties)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
