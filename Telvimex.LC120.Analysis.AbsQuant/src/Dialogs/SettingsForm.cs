/*
 * Edits a detached copy of absolute-quantification settings in two grids: one for per-gene values
 * and one for per-sample Removed flags. On OK or Apply, the edits are written back onto the data
 * model's settings. The constructor first works out a lower bound for EPFMin for each gene from
 * the dye thresholds. It then builds the controls, applies spin-editor limits from application
 * settings, and binds both grids to a clone. EPFMin validation stores a column error on the gene
 * view, and both commit buttons refuse to go on while that error is set. Committing copies edited
 * fields by name onto the original objects, raises one AllChanged notification, rebinds to a fresh
 * clone, and warns when a kept gene has lost all its trend-line points.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Telvimex.LC120.Analysis.AbsQuant.DataModel;
using Telvimex.LC120.Analysis.AbsQuant.Properties;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Dialogs;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Resources = Telvimex.LC120.Analysis.AbsQuant.Properties.Resources;

namespace Telvimex.LC120.Analysis.AbsQuant.Dialogs
{
    public class SettingsForm : XtraForm
    {
        #region Fields
        /// <summary>
        /// Keyed by gene name; each value is the smallest threshold among the dyes that gene was
        /// measured with. It is filled once in the constructor and read by EPFMin validation.
        /// </summary>
        private readonly Dictionary<string, double> minGeneThresholds;
        /// <summary>
        /// The model's live settings object; it is changed only in CommitChanges.
        /// </summary>
        private AbsQuantSettings originalSettings;
        /// <summary>
        /// Clone of originalSettings that the grids are bound to, so Cancel leaves the model
        /// untouched.
        /// </summary>
        private AbsQuantSettings settings;
        private readonly IWindowsProviderService windowsProvider;
        /// <summary>
        /// Assigned twice in the constructor and ends up holding the gene-grid handler. The
        /// sample-grid handler stays reachable through its event subscription.
        /// </summary>
        private MultiRowEditHandler multiRowEditHandler;

        private IContainer components;
        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
        private SimpleButton btnCancel;
        private SimpleButton btnOk;
        private SimpleButton btnApply;
        private XtraTabControl tabControl;
        private XtraTabPage tabPageGenes;
        private AddRemoveContextMenuGridControl gridControlGenes;
        private GridView gridViewGenes;
        private GridColumn colNumber;
        private GridColumn colName;
        private GridColumn colRemoved;
        private RepositoryItemCheckEdit repItemCheckEditRemoved;
        private GridColumn colEfficiency;
        private RepositoryItemButtonEdit repButtonEditEfficiency;
        private XtraTabPage tabPageSamples;
        private AddRemoveContextMenuGridControl gridControlSamples;
        private GridView gridView1;
        private GridColumn colSampleNumber;
        private GridColumn colSampleName;
        private GridColumn colSampleRemoved;
        private RepositoryItemCheckEdit repItemCheckEditSampleRemoved;
        private GridView gridView2;
        private GridColumn colGeneName;
        private GridColumn colPoints;
        private GridColumn colExcluded1;
        private GridColumn colIsEfficiencyFromStandardCurve;
        private GridColumn colEfficiencyFromStdCurve;
        private GridColumn colEfficiencyFromUser;
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider1;
        private BindingSource absQuantSampleBindingSource;
        private BindingSource absQuantGeneBindingSource;
        private GridColumn colCqMax;
        private GridColumn colMinSlope;
        private GridColumn colEPFMin;
        private RepositoryItemSpinEdit repItemSpinEditCqMax;
        private RepositoryItemSpinEdit repItemSpinEditSlopeMin;
        private RepositoryItemSpinEdit repItemSpinEditEPFMin;
        private Telvimex.LC120.ControlKit.LcGroupPanel buttonPanel;
        private Telvimex.LC120.ControlKit.LcGroupPanel contentPanel;
        #endregion

        #region Constructors, finalizers
        /// <summary>
        /// All three arguments are required. The thresholds are computed before any control exists
        /// because they depend only on the data model.
        /// </summary>
        public SettingsForm(AbsQuantDataModel dataModel, Dictionary<string, double> minDyeThresholds,
            IWindowsProviderService windowsProvider)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            if (minDyeThresholds == null)
            {
                throw new ArgumentNullException("minDyeThresholds");
            }

            if (windowsProvider == null)
            {
                throw new ArgumentNullException("windowsProvider");
            }

            minGeneThresholds = GetGeneThresholds(dataModel, minDyeThresholds);
            this.windowsProvider = windowsProvider;

            // InitializeComponent must run first: the next two calls set properties on repository
            // items and binding sources that it creates.
            InitializeComponent();
            InitializeEditorsConstraints();
            // Binds the grids to a clone of the model's settings.
            Initialize(dataModel.Settings);

            // Both grids get the same multi-row setup. Row selection, the shared mouse-down
            // helper, and a handler attached to the Removed check editor let a click act on the
            // selected rows.
            gridControlSamples.RemoveColumn = colSampleRemoved;
            gridView1.OptionsSelection.MultiSelect = true;
            gridView1.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
            gridView1.MouseDown += GridMultiSelectionHelper.GridViewMouseDown;
            multiRowEditHandler = new MultiRowEditHandler(gridView1, colSampleRemoved);
            repItemCheckEditSampleRemoved.EditValueChanged += multiRowEditHandler.CheckEditValueChanged;

            gridControlGenes.RemoveColumn = colRemoved;
            gridViewGenes.OptionsSelection.MultiSelect = true;
            gridViewGenes.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
            gridViewGenes.MouseDown += GridMultiSelectionHelper.GridViewMouseDown;
            multiRowEditHandler = new MultiRowEditHandler(gridViewGenes, colRemoved);
            repItemCheckEditRemoved.EditValueChanged += multiRowEditHandler.CheckEditValueChanged;
        }
        #endregion

        #region Methods
        #region Protected
        /// <summary>
        /// Disposing components also disposes the two binding sources that were created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private
        /// <summary>
        /// Called at construction and again after each commit, so the grids always edit a fresh
        /// clone detached from the live settings.
        /// </summary>
        private void Initialize(AbsQuantSettings newSettings)
        {
            originalSettings = newSettings;
            settings = (AbsQuantSettings)originalSettings.Clone();
            absQuantGeneBindingSource.DataSource = settings.GeneSettings;
            absQuantSampleBindingSource.DataSource = settings.SampleSettings;
        }

        /// <summary>
        /// Runs after InitializeComponent, so these application-setting limits replace the 0.01
        /// step set in the designer code.
        /// </summary>
        private void InitializeCqMaxEditorConstraints()
        {
            repItemSpinEditCqMax.MinValue = Settings.Default.SettingsCqMaxMinValue;
            repItemSpinEditCqMax.MaxValue = Settings.Default.SettingsCqMaxMaxValue;
            repItemSpinEditCqMax.Increment = Settings.Default.SettingsCqMaxIncrement;
        }

        /// <summary>
        /// Applies min, max and step for the three spin editors shared by every row of the gene
        /// grid.
        /// </summary>
        private void InitializeEditorsConstraints()
        {
            InitializeCqMaxEditorConstraints();
            InitializeSlopeMinEditorConstraints();
            InitializeEpfMinEditorConstraints();
        }

        private void InitializeEpfMinEditorConstraints()
        {
            repItemSpinEditEPFMin.MinValue = Settings.Default.SettingsEPFMinMinValue;
            repItemSpinEditEPFMin.MaxValue = Settings.Default.SettingsEPFMinMaxValue;
            repItemSpinEditEPFMin.Increment = Settings.Default.SettingsEPFMinIncrement;
        }

        private void InitializeSlopeMinEditorConstraints()
        {
            repItemSpinEditSlopeMin.MinValue = Settings.Default.SettingsSlopeMinMinValue;
            repItemSpinEditSlopeMin.MaxValue = Settings.Default.SettingsSlopeMinMaxValue;
            repItemSpinEditSlopeMin.Increment = Settings.Default.SettingsSlopeMinIncrement;
        }

        /// <summary>
        /// Same check as OK, but it commits without closing, so the user can keep editing the
        /// rebound copy.
        /// </summary>
        private void BtnApplyClick(object sender, EventArgs e)
        {
            // Only the gene view is checked, and only EPFMin validation sets a column error on it.
            if (gridViewGenes.HasColumnErrors)
            {
                ShowErrorMessage(CollectErrorMessages(), Settings.Default.ErrorCaption);
                return;
            }

            CommitChanges();
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            if (gridViewGenes.HasColumnErrors)
            {
                ShowErrorMessage(CollectErrorMessages(), Settings.Default.ErrorCaption);
                return;
            }

            CommitChanges();
            // Setting DialogResult before Close lets the caller of ShowDialog see OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Shared by both views. The unbound number columns show the row handle plus one, so handle
        /// 0 shows "1". Sorting is disabled in both views, so the numbers follow list order.
        /// </summary>
        private void GridViewCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column == colNumber || e.Column == colSampleNumber)
            {
                e.DisplayText = ((e.RowHandle + 1).ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Replaces the editor's generic invalid-value text with the message that EPFMin validation
        /// stored, when there is one.
        /// </summary>
        private void GridViewGenesInvalidValueException(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
        {
            string errorMessage = gridViewGenes.GetColumnError(colEPFMin);
            if (!string.IsNullOrEmpty(errorMessage))
            {
                e.ErrorText = errorMessage;
            }
        }

        /// <summary>
        /// The efficiency column is read-only, so this button is the only way to change it. The
        /// dialog works on the focused gene's current values.
        /// </summary>
        private void RepButtonEditEfficiencyButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var setting = gridViewGenes.GetFocusedRow() as AbsQuantGeneSettings;
            if (setting == null)
            {
                return;
            }
            using (var dialog = new EfficiencyEditor(setting.GeneName, setting.Efficiency, setting.IsEfficiencyUserDefined))
            {
                // The value is written back only on OK with a changed value. UpdateCurrentRow then
                // refreshes the grid row from the object.
                if ((dialog.ShowDialog() == DialogResult.OK) && (dialog.Efficiency != setting.Efficiency))
                {
                    setting.Efficiency = dialog.Efficiency;
                    gridViewGenes.UpdateCurrentRow();
                }
            }
        }

        /// <summary>
        /// Shared by both Removed check editors. The in-place editor's Parent is the grid control,
        /// and PostEditor pushes the toggled value into the bound object at once instead of waiting
        /// for the row to lose focus.
        /// </summary>
        private void RepItemEditValueChanged(object sender, EventArgs e)
        {
            var edit = sender as Control;
            if (edit == null)
            {
                return;
            }
            var owner = edit.Parent as GridControl;
            if (owner == null)
            {
                return;
            }
            owner.FocusedView.PostEditor();
        }

        /// <summary>
        /// Rejects an EPFMin below the gene's threshold. A gene missing from the dictionary gets a
        /// threshold of 0. Example: threshold 0.3; entering 0.2 cancels and sets the column error,
        /// while 0.3 passes and clears it. Empty text skips the comparison and also clears the
        /// error.
        /// </summary>
        private void RepItemSpinEditEpfMinValidating(object sender, CancelEventArgs e)
        {
            var gene = gridViewGenes.GetFocusedRow() as QuantGeneSettings;
            var spinEdit = sender as SpinEdit;
            if (gene == null || spinEdit == null)
            {
                return;
            }
            double minThreshold = 0.0;
            if (minGeneThresholds != null && minGeneThresholds.Keys.Contains(gene.GeneName))
            {
                minThreshold = minGeneThresholds[gene.GeneName];
            }
            if (!string.IsNullOrEmpty(spinEdit.Text) && minThreshold > Convert.ToDouble(spinEdit.Value))
            {
                e.Cancel = true;
                gridViewGenes.SetColumnError(colEPFMin, BuildValidationFailureNotification(gene.GeneName, minThreshold));
                return;
            }
            gridViewGenes.SetColumnError(colEPFMin, null);
        }

        /// <summary>
        /// Fills the resource text with the gene name and threshold, using the current culture.
        /// </summary>
        private string BuildValidationFailureNotification(string geneName, double minThreshold)
        {
            return string.Format(CultureInfo.CurrentCulture, Resources.MinEpfOutOfRangeWarningText, geneName, minThreshold);
        }

        /// <summary>
        /// Genes are matched by name. A gene absent from the original, or one now marked Removed,
        /// is ignored. The first gene whose point count went from nonzero to zero triggers a single
        /// warning.
        /// </summary>
        private void CheckStdCurveCalculationPossible(IEnumerable<AbsQuantGeneSettings> original, IEnumerable<AbsQuantGeneSettings> updated)
        {
            // find whether std curve calc. is get disabled
            bool notificarion = false;
            foreach (AbsQuantGeneSettings updatedGeneSettings in updated)
            {
                AbsQuantGeneSettings originalGeneSettings = original.FirstOrDefault(x => x.GeneName == updatedGeneSettings.GeneName);
                if ((originalGeneSettings != null) && !updatedGeneSettings.Removed)
                {
                    if ((originalGeneSettings.TrendLinePoints.Length > 0) && 
                        (updatedGeneSettings.TrendLinePoints.Length == 0))
                    {
                        notificarion = true;
                        break;
                    }
                }             
            }
            // notification method
            if (notificarion)
            {
                XtraMessageBox.Show(LookAndFeel, Settings.Default.AbsQuantStandardCurveCalculationNotPossibleNotification,
                    Settings.Default.AbsQuantStandardCurveCalculationNotPossibleCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The only error message collected is the one for the EPFMin column.
        /// </summary>
        private string CollectErrorMessages()
        {
            return gridViewGenes.GetColumnError(colEPFMin);
        }

        /// <summary>
        /// Writes the edited copy back onto the live settings, field by field, so the model keeps
        /// its own gene and sample objects.
        /// </summary>
        private void CommitChanges()
        {
            // Suppresses per-item list notifications while many fields change, so listeners get
            // the single AllChanged event raised below.
            originalSettings.GeneSettings.RaiseListChangedEvents = false;
            originalSettings.SampleSettings.RaiseListChangedEvents = false;
            // Snapshot taken before copying, so the trend-line points from before the commit can
            // be compared afterwards.
            AbsQuantSettings backupSettings = (AbsQuantSettings)originalSettings.Clone();
            foreach (AbsQuantGeneSettings gene in settings.GeneSettings)
            {
                // The working copy is a clone of originalSettings, so every gene name has a match.
                // First would throw if one did not.
                AbsQuantGeneSettings newGene = originalSettings.GeneSettings.First(x => x.GeneName == gene.GeneName);
                newGene.Removed = gene.Removed;
                newGene.Efficiency = gene.Efficiency;
                newGene.IsEfficiencyUserDefined = gene.IsEfficiencyUserDefined;
                newGene.CqMax = gene.CqMax;
                newGene.SlopeMin = gene.SlopeMin;
                newGene.EPFMin = gene.EPFMin;
            }
            foreach (AbsQuantSampleSettings sample in settings.SampleSettings)
            {
                AbsQuantSampleSettings newSample = originalSettings.SampleSettings.First(x => x.SampleName == sample.SampleName);
                newSample.Removed = sample.Removed;
            }
            originalSettings.GeneSettings.RaiseListChangedEvents = true;
            originalSettings.SampleSettings.RaiseListChangedEvents = true;
            // Notifies listeners once, after all genes and samples are updated and list events are
            // back on.
            originalSettings.NotifySettingsChanged(
                new AnalysisSettings<AbsQuantGeneSettings, AbsQuantSampleSettings>.SettingsChangedEventArgs(AnalysisSettingsChangeType.AllChanged));
            // Rebinds to a new clone of the just-updated settings, so further edits are detached
            // again.
            Initialize(originalSettings);
            // The backup is turned into an array and compared with the live genes, whose points
            // reflect the committed settings.
            CheckStdCurveCalculationPossible(backupSettings.GeneSettings.ToArray(), originalSettings.GeneSettings);
        }

        /// <summary>
        /// For each distinct gene in the data source, collects the dyes it appears with and takes
        /// the smallest threshold among them. Example: dyes X and Y with thresholds 0.4 and 0.2
        /// give 0.2. If none of a gene's dyes appears in minDyeThresholds, Min throws
        /// InvalidOperationException.
        /// </summary>
        private Dictionary<string, double> GetGeneThresholds(AbsQuantDataModel dataModel, Dictionary<string, double> minDyeThresholds)
        {
            var result = new Dictionary<string, double>();
            foreach (string geneName in dataModel.DataSource.Select(x => x.GeneName).Distinct().ToArray())
            {
                string name = geneName;
                string[] dyeNames = dataModel.DataSource.Where(x => x.GeneName == name).Select(x => x.DyeName).Distinct().ToArray();
                result.Add(name, minDyeThresholds.Where(x => dyeNames.Contains(x.Key)).Select(x => x.Value).Min());
            }
            return result;
        }

        /// <summary>
        /// Error display goes through the injected windows provider rather than a message box on
        /// this form.
        /// </summary>
        private void ShowErrorMessage(string text, string caption)
        {
            windowsProvider.ShowDetailedErrorMessage(text, caption);
        }

        /// <summary>
        /// Designer layout. The gene grid shows gridViewGenes as its main view, and gridView2 is
        /// only registered in its view collection. Cancel closes through DialogResult.Cancel
        /// without committing. AutoValidate EnableAllowFocusChange lets focus leave even when
        /// validation fails.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Generated code.")]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var cuiColorScheme1 = new Telvimex.DMCore.CUI.CUIColorScheme();
            var cuiColorScheme2 = new Telvimex.DMCore.CUI.CUIColorScheme();
            var resources = new ComponentResourceManager(typeof(SettingsForm));
            var cuiColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
            var cuiColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
            var cuiColorScheme5 = new Telvimex.DMCore.CUI.CUIColorScheme();
            var cuiColorScheme6 = new Telvimex.DMCore.CUI.CUIColorScheme();
            var cuiColorScheme7 = new Telvimex.DMCore.CUI.CUIColorScheme();
            var cuiColorScheme8 = new Telvimex.DMCore.CUI.CUIColorScheme();
            var serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            var cuiColorScheme9 = new Telvimex.DMCore.CUI.CUIColorScheme();
            var cuiColorScheme10 = new Telvimex.DMCore.CUI.CUIColorScheme();
            var cuiColorScheme11 = new Telvimex.DMCore.CUI.CUIColorScheme();
            cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            btnApply = new SimpleButton();
            btnOk = new SimpleButton();
            btnCancel = new SimpleButton();
            contentPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            tabControl = new XtraTabControl();
            tabPageGenes = new XtraTabPage();
            gridControlGenes = new AddRemoveContextMenuGridControl();
            absQuantGeneBindingSource = new BindingSource(components);
            gridViewGenes = new GridView();
            colNumber = new GridColumn();
            colName = new GridColumn();
            colRemoved = new GridColumn();
            repItemCheckEditRemoved = new RepositoryItemCheckEdit();
            colEfficiency = new GridColumn();
            repButtonEditEfficiency = new RepositoryItemButtonEdit();
            colCqMax = new GridColumn();
            repItemSpinEditCqMax = new RepositoryItemSpinEdit();
            colMinSlope = new GridColumn();
            repItemSpinEditSlopeMin = new RepositoryItemSpinEdit();
            colEPFMin = new GridColumn();
            repItemSpinEditEPFMin = new RepositoryItemSpinEdit();
            gridView2 = new GridView();
            colGeneName = new GridColumn();
            colPoints = new GridColumn();
            colExcluded1 = new GridColumn();
            colIsEfficiencyFromStandardCurve = new GridColumn();
            colEfficiencyFromStdCurve = new GridColumn();
            colEfficiencyFromUser = new GridColumn();
            tabPageSamples = new XtraTabPage();
            gridControlSamples = new AddRemoveContextMenuGridControl();
            absQuantSampleBindingSource = new BindingSource(components);
            gridView1 = new GridView();
            colSampleNumber = new GridColumn();
            colSampleName = new GridColumn();
            colSampleRemoved = new GridColumn();
            repItemCheckEditSampleRemoved = new RepositoryItemCheckEdit();
            cuiButtonProvider1 = new Telvimex.DMCore.CUI.CUIButtonProvider();
            buttonPanel.SuspendLayout();
            contentPanel.SuspendLayout();
            ((ISupportInitialize)tabControl).BeginInit();
            tabControl.SuspendLayout();
            tabPageGenes.SuspendLayout();
            ((ISupportInitialize)gridControlGenes).BeginInit();
            ((ISupportInitialize)absQuantGeneBindingSource).BeginInit();
            ((ISupportInitialize)gridViewGenes).BeginInit();
            ((ISupportInitialize)repItemCheckEditRemoved).BeginInit();
            ((ISupportInitialize)repButtonEditEfficiency).BeginInit();
            ((ISupportInitialize)repItemSpinEditCqMax).BeginInit();
            ((ISupportInitialize)repItemSpinEditSlopeMin).BeginInit();
            ((ISupportInitialize)repItemSpinEditEPFMin).BeginInit();
            ((ISupportInitialize)gridView2).BeginInit();
            tabPageSamples.SuspendLayout();
            ((ISupportInitialize)gridControlSamples).BeginInit();
            ((ISupportInitialize)absQuantSampleBindingSource).BeginInit();
            ((ISupportInitialize)gridView1).BeginInit();
            ((ISupportInitialize)repItemCheckEditSampleRemoved).BeginInit();
            SuspendLayout();
            // 
            // buttonPanel
            // 
            buttonPanel.BackColor = Color.FromArgb(212, 226, 239);
            buttonPanel.BorderColor = Color.FromArgb(250, 250, 250);
            buttonPanel.Controls.Add(btnApply);
            buttonPanel.Controls.Add(btnOk);
            buttonPanel.Controls.Add(btnCancel);
            cuiStyleProvider.SetCUIColorScheme(buttonPanel, cuiColorScheme1);
            resources.ApplyResources(buttonPanel, "buttonPanel");
            buttonPanel.HeaderColor = Color.FromArgb(228, 238, 245);
            buttonPanel.HeaderPanelHeight = 0;
            buttonPanel.Name = "buttonPanel";
            // 
            // btnApply
            // 
            cuiStyleProvider.SetCUIColorScheme(btnApply, cuiColorScheme2);
            resources.ApplyResources(btnApply, "btnApply");
            btnApply.LookAndFeel.SkinName = "CUI 30";
            btnApply.LookAndFeel.UseDefaultLookAndFeel = false;
            btnApply.Name = "btnApply";
            btnApply.Click += BtnApplyClick;
            // 
            // btnOk
            // 
            cuiButtonProvider1.SetButtonKind(btnOk, Telvimex.DMCore.CUI.ButtonKind.Secondary);
            cuiStyleProvider.SetCUIColorScheme(btnOk, cuiColorScheme3);
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.LookAndFeel.SkinName = "CUI 30";
            btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            btnOk.Name = "btnOk";
            btnOk.Click += BtnOkClick;
            // 
            // btnCancel
            // 
            cuiButtonProvider1.SetButtonKind(btnCancel, Telvimex.DMCore.CUI.ButtonKind.Secondary);
            cuiStyleProvider.SetCUIColorScheme(btnCancel, cuiColorScheme4);
            btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.LookAndFeel.SkinName = "CUI 30";
            btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            btnCancel.Name = "btnCancel";
            // 
            // contentPanel
            // 
            resources.ApplyResources(contentPanel, "contentPanel");
            contentPanel.BackColor = Color.FromArgb(212, 226, 239);
            contentPanel.BorderColor = Color.FromArgb(250, 250, 250);
            contentPanel.Controls.Add(tabControl);
            cuiStyleProvider.SetCUIColorScheme(contentPanel, cuiColorScheme5);
            contentPanel.HeaderColor = Color.FromArgb(228, 238, 245);
            contentPanel.HeaderPanelHeight = 0;
            contentPanel.Name = "contentPanel";
            // 
            // tabControl
            // 
            cuiStyleProvider.SetCUIColorScheme(tabControl, cuiColorScheme6);
            resources.ApplyResources(tabControl, "tabControl");
            tabControl.Name = "tabControl";
            tabControl.SelectedTabPage = tabPageGenes;
            tabControl.TabPages.AddRange(new XtraTabPage[] { tabPageGenes, tabPageSamples });
            // 
            // tabPageGenes
            // 
            tabPageGenes.Controls.Add(gridControlGenes);
            cuiStyleProvider.SetCUIColorScheme(tabPageGenes, cuiColorScheme7);
            tabPageGenes.Name = "tabPageGenes";
            resources.ApplyResources(tabPageGenes, "tabPageGenes");
            // 
            // gridControlGenes
            // 
            cuiColorScheme8.Config = "Control.SelectionColor";
            cuiStyleProvider.SetCUIColorScheme(gridControlGenes, cuiColorScheme8);
            gridControlGenes.DataSource = absQuantGeneBindingSource;
            resources.ApplyResources(gridControlGenes, "gridControlGenes");
            gridControlGenes.MainView = gridViewGenes;
            gridControlGenes.Name = "gridControlGenes";
            gridControlGenes.RemoveColumn = null;
            gridControlGenes.RepositoryItems.AddRange(new RepositoryItem[]
            {
                repButtonEditEfficiency, repItemCheckEditRemoved, repItemSpinEditCqMax, repItemSpinEditSlopeMin, repItemSpinEditEPFMin
            });
            gridControlGenes.ViewCollection.AddRange(new BaseView[] { gridViewGenes, gridView2 });
            // 
            // absQuantGeneBindingSource
            // 
            absQuantGeneBindingSource.DataSource = typeof(AbsQuantGeneSettings);
            // 
            // gridViewGenes
            // 
            gridViewGenes.BorderStyle = BorderStyles.NoBorder;
            gridViewGenes.Columns.AddRange(new GridColumn[]
            {
                colNumber, colName, colRemoved, colEfficiency, colCqMax, colMinSlope, colEPFMin
            });
            gridViewGenes.GridControl = gridControlGenes;
            gridViewGenes.Name = "gridViewGenes";
            gridViewGenes.OptionsCustomization.AllowColumnMoving = false;
            gridViewGenes.OptionsCustomization.AllowFilter = false;
            gridViewGenes.OptionsCustomization.AllowGroup = false;
            gridViewGenes.OptionsCustomization.AllowQuickHideColumns = false;
            gridViewGenes.OptionsCustomization.AllowSort = false;
            gridViewGenes.OptionsFilter.AllowColumnMRUFilterList = false;
            gridViewGenes.OptionsFilter.AllowFilterEditor = false;
            gridViewGenes.OptionsFilter.AllowMRUFilterList = false;
            gridViewGenes.OptionsSelection.MultiSelect = true;
            gridViewGenes.OptionsView.ShowGroupPanel = false;
            gridViewGenes.OptionsView.ShowIndicator = false;
            gridViewGenes.CustomColumnDisplayText += GridViewCustomColumnDisplayText;
            gridViewGenes.InvalidValueException += GridViewGenesInvalidValueException;
            // 
            // colNumber
            // 
            colNumber.AppearanceCell.Options.UseTextOptions = true;
            colNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(colNumber, "colNumber");
            colNumber.FieldName = "colNumber";
            colNumber.Name = "colNumber";
            colNumber.OptionsColumn.AllowEdit = false;
            colNumber.OptionsColumn.ReadOnly = true;
            colNumber.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            // 
            // colName
            // 
            resources.ApplyResources(colName, "colName");
            colName.FieldName = "GeneName";
            colName.Name = "colName";
            colName.OptionsColumn.AllowEdit = false;
            colName.OptionsColumn.ReadOnly = true;
            // 
            // colRemoved
            // 
            colRemoved.AppearanceHeader.Options.UseTextOptions = true;
            colRemoved.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(colRemoved, "colRemoved");
            colRemoved.ColumnEdit = repItemCheckEditRemoved;
            colRemoved.FieldName = "Removed";
            colRemoved.Name = "colRemoved";
            // 
            // repItemCheckEditRemoved
            // 
            resources.ApplyResources(repItemCheckEditRemoved, "repItemCheckEditRemoved");
            repItemCheckEditRemoved.Name = "repItemCheckEditRemoved";
            repItemCheckEditRemoved.EditValueChanged += RepItemEditValueChanged;
            // 
            // colEfficiency
            // 
            colEfficiency.AppearanceCell.Options.UseTextOptions = true;
            colEfficiency.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(colEfficiency, "colEfficiency");
            colEfficiency.ColumnEdit = repButtonEditEfficiency;
            colEfficiency.DisplayFormat.FormatString = "n2";
            colEfficiency.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colEfficiency.FieldName = "Efficiency";
            colEfficiency.Name = "colEfficiency";
            colEfficiency.OptionsColumn.ReadOnly = true;
            colEfficiency.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            // 
            // repButtonEditEfficiency
            // 
            repButtonEditEfficiency.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton(
                    (ButtonPredefines)resources.GetObject("repButtonEditEfficiency.Buttons"),
                    resources.GetString("repButtonEditEfficiency.Buttons1"),
                    (int)resources.GetObject("repButtonEditEfficiency.Buttons2"),
                    (bool)resources.GetObject("repButtonEditEfficiency.Buttons3"),
                    (bool)resources.GetObject("repButtonEditEfficiency.Buttons4"),
                    (bool)resources.GetObject("repButtonEditEfficiency.Buttons5"),
                    (ImageLocation)resources.GetObject("repButtonEditEfficiency.Buttons6"),
                    (Image)resources.GetObject("repButtonEditEfficiency.Buttons7"),
                    new DevExpress.Utils.KeyShortcut(Keys.None),
                    serializableAppearanceObject1,
                    resources.GetString("repButtonEditEfficiency.Buttons8"),
                    resources.GetObject("repButtonEditEfficiency.Buttons9"),
                    (DevExpress.Utils.SuperToolTip)resources.GetObject("repButtonEditEfficiency.Buttons10"),
                    (bool)resources.GetObject("repButtonEditEfficiency.Buttons11"))
            });
            repButtonEditEfficiency.DisplayFormat.FormatString = "n2";
            repButtonEditEfficiency.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            repButtonEditEfficiency.EditFormat.FormatString = "n2";
            repButtonEditEfficiency.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            repButtonEditEfficiency.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("repButtonEditEfficiency.Mask.UseMaskAsDisplayFormat");
            repButtonEditEfficiency.Name = "repButtonEditEfficiency";
            repButtonEditEfficiency.TextEditStyle = TextEditStyles.HideTextEditor;
            repButtonEditEfficiency.ButtonClick += RepButtonEditEfficiencyButtonClick;
            // 
            // colCqMax
            // 
            resources.ApplyResources(colCqMax, "colCqMax");
            colCqMax.ColumnEdit = repItemSpinEditCqMax;
            colCqMax.FieldName = "CqMax";
            colCqMax.Name = "colCqMax";
            colCqMax.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            // 
            // repItemSpinEditCqMax
            // 
            resources.ApplyResources(repItemSpinEditCqMax, "repItemSpinEditCqMax");
            repItemSpinEditCqMax.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            repItemSpinEditCqMax.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            repItemSpinEditCqMax.Mask.EditMask = resources.GetString("repItemSpinEditCqMax.Mask.EditMask");
            repItemSpinEditCqMax.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("repItemSpinEditCqMax.Mask.UseMaskAsDisplayFormat");
            repItemSpinEditCqMax.Name = "repItemSpinEditCqMax";
            // 
            // colMinSlope
            // 
            resources.ApplyResources(colMinSlope, "colMinSlope");
            colMinSlope.ColumnEdit = repItemSpinEditSlopeMin;
            colMinSlope.FieldName = "SlopeMin";
            colMinSlope.Name = "colMinSlope";
            colMinSlope.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            // 
            // repItemSpinEditSlopeMin
            // 
            resources.ApplyResources(repItemSpinEditSlopeMin, "repItemSpinEditSlopeMin");
            repItemSpinEditSlopeMin.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            repItemSpinEditSlopeMin.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            repItemSpinEditSlopeMin.Mask.EditMask = resources.GetString("repItemSpinEditSlopeMin.Mask.EditMask");
            repItemSpinEditSlopeMin.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("repItemSpinEditSlopeMin.Mask.UseMaskAsDisplayFormat");
            repItemSpinEditSlopeMin.Name = "repItemSpinEditSlopeMin";
            // 
            // colEPFMin
            // 
            resources.ApplyResources(colEPFMin, "colEPFMin");
            colEPFMin.ColumnEdit = repItemSpinEditEPFMin;
            colEPFMin.FieldName = "EPFMin";
            colEPFMin.Name = "colEPFMin";
            colEPFMin.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            // 
            // repItemSpinEditEPFMin
            // 
            resources.ApplyResources(repItemSpinEditEPFMin, "repItemSpinEditEPFMin");
            repItemSpinEditEPFMin.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            repItemSpinEditEPFMin.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            repItemSpinEditEPFMin.Mask.EditMask = resources.GetString("repItemSpinEditEPFMin.Mask.EditMask");
            repItemSpinEditEPFMin.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("repItemSpinEditEPFMin.Mask.UseMaskAsDisplayFormat");
            repItemSpinEditEPFMin.Name = "repItemSpinEditEPFMin";
            repItemSpinEditEPFMin.Validating += RepItemSpinEditEpfMinValidating;
            // 
            // gridView2
            // 
            gridView2.Columns.AddRange(new GridColumn[]
            {
                colGeneName, colPoints, colExcluded1, colIsEfficiencyFromStandardCurve, colEfficiencyFromStdCurve, colEfficiencyFromUser, colEfficiency
            });
            gridView2.GridControl = gridControlGenes;
            gridView2.Name = "gridView2";
            // 
            // colGeneName
            // 
            colGeneName.FieldName = "GeneName";
            colGeneName.Name = "colGeneName";
            resources.ApplyResources(colGeneName, "colGeneName");
            // 
            // colPoints
            // 
            colPoints.FieldName = "Points";
            colPoints.Name = "colPoints";
            resources.ApplyResources(colPoints, "colPoints");
            // 
            // colExcluded1
            // 
            colExcluded1.FieldName = "Excluded";
            colExcluded1.Name = "colExcluded1";
            resources.ApplyResources(colExcluded1, "colExcluded1");
            // 
            // colIsEfficiencyFromStandardCurve
            // 
            colIsEfficiencyFromStandardCurve.FieldName = "IsEfficiencyFromStandardCurve";
            colIsEfficiencyFromStandardCurve.Name = "colIsEfficiencyFromStandardCurve";
            resources.ApplyResources(colIsEfficiencyFromStandardCurve, "colIsEfficiencyFromStandardCurve");
            // 
            // colEfficiencyFromStdCurve
            // 
            colEfficiencyFromStdCurve.FieldName = "EfficiencyFromStdCurve";
            colEfficiencyFromStdCurve.Name = "colEfficiencyFromStdCurve";
            resources.ApplyResources(colEfficiencyFromStdCurve, "colEfficiencyFromStdCurve");
            // 
            // colEfficiencyFromUser
            // 
            colEfficiencyFromUser.FieldName = "EfficiencyFromUser";
            colEfficiencyFromUser.Name = "colEfficiencyFromUser";
            resources.ApplyResources(colEfficiencyFromUser, "colEfficiencyFromUser");
            // 
            // tabPageSamples
            // 
            tabPageSamples.Controls.Add(gridControlSamples);
            cuiStyleProvider.SetCUIColorScheme(tabPageSamples, cuiColorScheme9);
            tabPageSamples.Name = "tabPageSamples";
            resources.ApplyResources(tabPageSamples, "tabPageSamples");
            // 
            // gridControlSamples
            // 
            cuiColorScheme10.Config = "Control.SelectionColor";
            cuiStyleProvider.SetCUIColorScheme(gridControlSamples, cuiColorScheme10);
            gridControlSamples.DataSource = absQuantSampleBindingSource;
            resources.ApplyResources(gridControlSamples, "gridControlSamples");
            gridControlSamples.MainView = gridView1;
            gridControlSamples.Name = "gridControlSamples";
            gridControlSamples.RemoveColumn = null;
            gridControlSamples.RepositoryItems.AddRange(new RepositoryItem[] { repItemCheckEditSampleRemoved });
            gridControlSamples.ViewCollection.AddRange(new BaseView[] { gridView1 });
            // 
            // absQuantSampleBindingSource
            // 
            absQuantSampleBindingSource.DataSource = typeof(AbsQuantSampleSettings);
            // 
            // gridView1
            // 
            gridView1.BorderStyle = BorderStyles.NoBorder;
            gridView1.Columns.AddRange(new GridColumn[] { colSampleNumber, colSampleName, colSampleRemoved });
            gridView1.GridControl = gridControlSamples;
            gridView1.Name = "gridView1";
            gridView1.OptionsCustomization.AllowColumnMoving = false;
            gridView1.OptionsCustomization.AllowFilter = false;
            gridView1.OptionsCustomization.AllowGroup = false;
            gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            gridView1.OptionsCustomization.AllowSort = false;
            gridView1.OptionsFilter.AllowColumnMRUFilterList = false;
            gridView1.OptionsFilter.AllowFilterEditor = false;
            gridView1.OptionsFilter.AllowMRUFilterList = false;
            gridView1.OptionsView.ShowGroupPanel = false;
            gridView1.OptionsView.ShowIndicator = false;
            gridView1.CustomColumnDisplayText += GridViewCustomColumnDisplayText;
            // 
            // colSampleNumber
            // 
            resources.ApplyResources(colSampleNumber, "colSampleNumber");
            colSampleNumber.Name = "colSampleNumber";
            colSampleNumber.OptionsColumn.AllowEdit = false;
            colSampleNumber.OptionsColumn.ReadOnly = true;
            colSampleNumber.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            // 
            // colSampleName
            // 
            resources.ApplyResources(colSampleName, "colSampleName");
            colSampleName.FieldName = "SampleName";
            colSampleName.Name = "colSampleName";
            colSampleName.OptionsColumn.AllowEdit = false;
            colSampleName.OptionsColumn.ReadOnly = true;
            // 
            // colSampleRemoved
            // 
            colSampleRemoved.AppearanceHeader.Options.UseTextOptions = true;
            colSampleRemoved.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(colSampleRemoved, "colSampleRemoved");
            colSampleRemoved.ColumnEdit = repItemCheckEditSampleRemoved;
            colSampleRemoved.FieldName = "Removed";
            colSampleRemoved.Name = "colSampleRemoved";
            // 
            // repItemCheckEditSampleRemoved
            // 
            resources.ApplyResources(repItemCheckEditSampleRemoved, "repItemCheckEditSampleRemoved");
            repItemCheckEditSampleRemoved.Name = "repItemCheckEditSampleRemoved";
            repItemCheckEditSampleRemoved.EditValueChanged += RepItemEditValueChanged;
            // 
            // SettingsForm
            // 
            AcceptButton = btnOk;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            AutoValidate = AutoValidate.EnableAllowFocusChange;
            CancelButton = btnCancel;
            Controls.Add(contentPanel);
            Controls.Add(buttonPanel);
            cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme11);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            LookAndFeel.SkinName = "CUI 30";
            LookAndFeel.UseDefaultLookAndFeel = false;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SettingsForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            buttonPanel.ResumeLayout(false);
            contentPanel.ResumeLayout(false);
            ((ISupportInitialize)tabControl).EndInit();
            tabControl.ResumeLayout(false);
            tabPageGenes.ResumeLayout(false);
            ((ISupportInitialize)gridControlGenes).EndInit();
            ((ISupportInitialize)absQuantGeneBindingSource).EndInit();
            ((ISupportInitialize)gridViewGenes).EndInit();
            ((ISupportInitialize)repItemCheckEditRemoved).EndInit();
            ((ISupportInitialize)repButtonEditEfficiency).EndInit();
            ((ISupportInitialize)repItemSpinEditCqMax).EndInit();
            ((ISupportInitialize)repItemSpinEditSlopeMin).EndInit();
            ((ISupportInitialize)repItemSpinEditEPFMin).EndInit();
            ((ISupportInitialize)gridView2).EndInit();
            tabPageSamples.ResumeLayout(false);
            ((ISupportInitialize)gridControlSamples).EndInit();
            ((ISupportInitialize)absQuantSampleBindingSource).EndInit();
            ((ISupportInitialize)gridView1).EndInit();
            ((ISupportInitialize)repItemCheckEditSampleRemoved).EndInit();
            ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
