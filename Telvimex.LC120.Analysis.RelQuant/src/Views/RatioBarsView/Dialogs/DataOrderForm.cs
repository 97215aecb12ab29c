/*
 * Shows a dialog where the user reorders three string lists: genes, samples and conditions. The
 * constructor wraps each caller list in a separate BindingList of OrderItem, pairing a display
 * Name with the original Value, and binds it through a BindingSource to a list box. The up and
 * down buttons swap the current item with its neighbour in that BindingSource only. OK writes the
 * Values back, in their new order, into the caller's own lists. Cancel closes the dialog and
 * leaves the caller's lists unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Telvimex.DMCore.CUI;
using Telvimex.LC120.ControlKit;

namespace Telvimex.LC120.Analysis.RelQuant.Views.RatioBarsView.Dialogs
{
    /// <summary>
    ///     Implements the data order form.
    /// </summary>
    public class DataOrderForm : XtraForm
    {
        /// <summary>
        /// Caller-owned list, held by reference and rewritten in place only when OK is clicked.
        /// </summary>
        private BindingList<string> originalConditions;
        private BindingList<string> originalGenes;
        private BindingList<string> originalSamples;
        /// <summary>
        /// Container for the three BindingSources, which are created with it, and disposed in
        /// Dispose.
        /// </summary>
        private IContainer components;
        private CUIStyleProvider cuiStyleProvider;
        private CUIButtonProvider cuiButtonProvider;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;
        private TableLayoutPanel tableLayoutPanel1;
        private LcPanel conditionOrderPanel;
        private LabelControl labelControl3;
        private LcPanel sampleOrderPanel;
        private LabelControl labelControl2;
        private LcPanel geneOrderPanel;
        private ListBoxControl lbGenes;
        private LabelControl labelControl1;
        private SimpleButton btnMoveConditionUp;
        private SimpleButton btnMoveConditionDown;
        private ListBoxControl lbConditions;
        private SimpleButton btnMoveSampleUp;
        private SimpleButton btnMoveSampleDown;
        private ListBoxControl lbSamples;
        private SimpleButton btnMoveGeneUp;
        private SimpleButton btnMoveGeneDown;
        private BindingSource conditionsBindingSource;
        private BindingSource samplesBindingSource;
        private BindingSource genesBindingSource;
        private LcGroupPanel contentPanel;
        private LcGroupPanel buttonPanel;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DataOrderForm" /> class.
        /// </summary>
        /// <param name="genes">The genes.</param>
        /// <param name="samples">The samples.</param>
        /// <param name="conditions">The conditions.</param>
        public DataOrderForm( BindingList<string> genes, BindingList<string> samples, BindingList<string> conditions)
        {
            if ( null == genes )
            {
                throw new ArgumentNullException( "genes" );
            }

            if ( null == samples )
            {
                throw new ArgumentNullException( "samples" );
            }

            if ( null == conditions )
            {
                throw new ArgumentNullException( "conditions" );
            }

            // Must run before the lines below, because it creates the panels and binding sources
            // they use.
            InitializeComponent();
            originalGenes = genes;
            originalSamples = samples;
            originalConditions = conditions;
            // A list is available when at least one entry is non-empty. For example, ["", ""]
            // gives false, so that panel's controls are disabled.
            bool genesAvailable = originalGenes.Any(g => !string.IsNullOrEmpty(g));
            // Sets Enabled on each child of the panel, meaning the label, the list box and both
            // move buttons.
            geneOrderPanel.Controls.OfType<Control>().ToList().ForEach(c => c.Enabled = genesAvailable);
            bool samplesAvailable = originalSamples.Any(s => !string.IsNullOrEmpty(s));
            sampleOrderPanel.Controls.OfType<Control>().ToList().ForEach(c => c.Enabled = samplesAvailable);
            bool conditionsAvailable = originalConditions.Any(c => !string.IsNullOrEmpty(c));
            conditionOrderPanel.Controls.OfType<Control>().ToList().ForEach(c => c.Enabled = conditionsAvailable);

            // A new list is built so that moving items never touches the caller's list before OK.
            // With genes ["A", ""], the empty entry is shown as the undefined-dimension label but
            // keeps Value "". When all entries are empty, no label is substituted.
            genesBindingSource.DataSource =
                new BindingList<OrderItem>(genes
                                               .Select(g => new OrderItem
                                                              {
                                                                  Name = string.IsNullOrEmpty(g) && genesAvailable ? Properties.Settings.Default.UndefinedDimensionLabel : g,
                                                                  Value = g
                                                              })
                                               .ToList());
            // Same mapping as for genes, using samplesAvailable.
            samplesBindingSource.DataSource =
                new BindingList<OrderItem>(samples
                                               .Select(g => new OrderItem
                                                              {
                                                                  Name = string.IsNullOrEmpty(g) && samplesAvailable ? Properties.Settings.Default.UndefinedDimensionLabel : g,
                                                                  Value = g
                                                              })
                                               .ToList());
            // Same mapping as for genes, using conditionsAvailable.
            conditionsBindingSource.DataSource =
                new BindingList<OrderItem>(conditions
                                               .Select(g => new OrderItem
                                                              {
                                                                  Name =
                                                                      string.IsNullOrEmpty(g) && conditionsAvailable ? Properties.Settings.Default.UndefinedDimensionLabel : g,
                                                                  Value = g
                                                              })
                                               .ToList());
        }

        #region Events

        /// <summary>
        /// Only the OrderItem copies were reordered, so closing here discards every move.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void BtnMoveConditionDown_Click(object sender, EventArgs e)
        {
            MoveCurrentDown(conditionsBindingSource);
        }

        private void BtnMoveConditionUp_Click(object sender, EventArgs e)
        {
            MoveCurrentUp(conditionsBindingSource);
        }

        private void BtnMoveGeneDown_Click(object sender, EventArgs e)
        {
            MoveCurrentDown(genesBindingSource);
        }

        private void BtnMoveGeneUp_Click(object sender, EventArgs e)
        {
            MoveCurrentUp(genesBindingSource);
        }

        private void BtnMoveSampleDown_Click(object sender, EventArgs e)
        {
            MoveCurrentDown(samplesBindingSource);
        }

        private void BtnMoveSampleUp_Click(object sender, EventArgs e)
        {
            MoveCurrentUp(samplesBindingSource);
        }

        /// <summary>
        /// The three lists are rebuilt one after another, in the order conditions, samples, genes.
        /// Each uses the same suppress, refill and reset sequence.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            /* Update conditions.*/
            originalConditions.RaiseListChangedEvents = false;
            // Clearing and refilling keeps the caller's list object, so anything bound to it sees
            // the new order.
            originalConditions.Clear();

            // DataSource is the BindingList of OrderItem set in the constructor. Value is written
            // back, not Name, so the substituted label never reaches the caller.
            foreach ( OrderItem item in ( BindingList<OrderItem> )conditionsBindingSource.DataSource )
            {
                originalConditions.Add( item.Value );
            }

            // With notifications suppressed, Clear and each Add raise no events. ResetBindings
            // then sends a single reset.
            originalConditions.RaiseListChangedEvents = true;
            originalConditions.ResetBindings();

            /* Update samples.*/
            originalSamples.RaiseListChangedEvents = false;
            originalSamples.Clear();

            foreach ( OrderItem item in ( BindingList<OrderItem> )samplesBindingSource.DataSource )
            {
                originalSamples.Add( item.Value );
            }

            originalSamples.RaiseListChangedEvents = true;
            originalSamples.ResetBindings();

            /* Update genes.*/
            originalGenes.RaiseListChangedEvents = false;
            originalGenes.Clear();

            foreach ( OrderItem item in ( BindingList<OrderItem> )genesBindingSource.DataSource )
            {
                originalGenes.Add( item.Value );
            }

            originalGenes.RaiseListChangedEvents = true;
            originalGenes.ResetBindings();


            // btnOk also carries DialogResult.OK, so the caller sees OK after this close.
            Close();
        }

        /// <summary>
        /// Up is enabled unless the current item is first, and down unless it is last. With Count
        /// 3: position 0 enables only down, and position 2 enables only up. With one item, both are
        /// off. An empty list has position -1 and Count 0, so both are off.
        /// </summary>
        private void ConditionsBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            btnMoveConditionUp.Enabled = conditionsBindingSource.Position > 0;
            btnMoveConditionDown.Enabled = conditionsBindingSource.Position < conditionsBindingSource.Count - 1;
        }

        /// <summary>
        /// Same rule as for conditions, applied to the gene buttons.
        /// </summary>
        private void GenesBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            btnMoveGeneUp.Enabled = genesBindingSource.Position > 0;
            btnMoveGeneDown.Enabled = genesBindingSource.Position < genesBindingSource.Count - 1;
        }

        #endregion

        /// <summary>
        ///     Moves the current item in the binding list downwards.
        /// </summary>
        /// <param name="bindingSource">The binding source.</param>
        private void MoveCurrentDown( BindingSource bindingSource)
        {
            // Expects a current item that is not last, which the down button's enabled state
            // keeps. Example: [A, B, C] at position 0 becomes [B, A, C] at position 1.
            OrderItem currentItem = (OrderItem)bindingSource.Current;
            // The index is read before the swap writes into the list.
            int currentIndex = bindingSource.Position;
            // The BindingSource indexer writes through to the underlying BindingList of OrderItem.
            bindingSource[ currentIndex ] = bindingSource[ currentIndex + 1 ];
            bindingSource[ currentIndex + 1 ] = currentItem;
            // The passed false means the data changed but the item shape did not, so the list box
            // only redraws.
            bindingSource.ResetBindings(false);
            // The selection follows the moved item. The CurrentChanged handler then recomputes the
            // button states.
            bindingSource.Position = currentIndex + 1;
        }

        /// <summary>
        ///     Moves the current item in the binding list upwards.
        /// </summary>
        /// <param name="bindingSource">The binding source.</param>
        private void MoveCurrentUp(BindingSource bindingSource)
        {
            // Mirror of MoveCurrentDown, expecting a current item that is not first. Example: [A,
            // B, C] at position 2 becomes [A, C, B] at position 1.
            OrderItem currentItem = ( OrderItem )bindingSource.Current;
            // The index is read before the swap writes into the list.
            int currentIndex = bindingSource.Position;
            // The BindingSource indexer writes through to the underlying BindingList of OrderItem.
            bindingSource[ currentIndex ] = bindingSource[ currentIndex - 1 ];
            bindingSource[ currentIndex - 1 ] = currentItem;
            // The passed false means the data changed but the item shape did not, so the list box
            // only redraws.
            bindingSource.ResetBindings( false );
            // The selection follows the moved item. The CurrentChanged handler then recomputes the
            // button states.
            bindingSource.Position = currentIndex - 1;
        }

        /// <summary>
        /// Same rule as for conditions, applied to the sample buttons.
        /// </summary>
        private void SamplesBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            btnMoveSampleUp.Enabled = samplesBindingSource.Position > 0;
            btnMoveSampleDown.Enabled = samplesBindingSource.Position < samplesBindingSource.Count - 1;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose( bool disposing)
        {
            // The components container exists only when disposing from code, so it is released
            // only then.
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity" )]
        [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling" )]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataOrderForm));
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme1 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme2 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme5 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme6 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme7 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme8 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme9 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme10 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme11 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme12 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme13 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme14 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme15 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme16 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme17 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme18 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme19 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme20 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme21 = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.contentPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.conditionOrderPanel = new Telvimex.LC120.ControlKit.LcPanel();
            this.btnMoveConditionUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnMoveConditionDown = new DevExpress.XtraEditors.SimpleButton();
            this.lbConditions = new DevExpress.XtraEditors.ListBoxControl();
            this.conditionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.sampleOrderPanel = new Telvimex.LC120.ControlKit.LcPanel();
            this.btnMoveSampleUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnMoveSampleDown = new DevExpress.XtraEditors.SimpleButton();
            this.lbSamples = new DevExpress.XtraEditors.ListBoxControl();
            this.samplesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.geneOrderPanel = new Telvimex.LC120.ControlKit.LcPanel();
            this.btnMoveGeneUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnMoveGeneDown = new DevExpress.XtraEditors.SimpleButton();
            this.lbGenes = new DevExpress.XtraEditors.ListBoxControl();
            this.genesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.cuiButtonProvider = new Telvimex.DMCore.CUI.CUIButtonProvider();
            this.contentPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.conditionOrderPanel)).BeginInit();
            this.conditionOrderPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbConditions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.conditionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleOrderPanel)).BeginInit();
            this.sampleOrderPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbSamples)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.samplesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.geneOrderPanel)).BeginInit();
            this.geneOrderPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbGenes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.genesBindingSource)).BeginInit();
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
            this.tableLayoutPanel1.Controls.Add(this.conditionOrderPanel, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.sampleOrderPanel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.geneOrderPanel, 0, 0);
            this.cuiStyleProvider.SetCUIColorScheme(this.tableLayoutPanel1, cuiColorScheme2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // conditionOrderPanel
            // 
            this.conditionOrderPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.conditionOrderPanel.Appearance.Options.UseBackColor = true;
            this.conditionOrderPanel.Controls.Add(this.btnMoveConditionUp);
            this.conditionOrderPanel.Controls.Add(this.btnMoveConditionDown);
            this.conditionOrderPanel.Controls.Add(this.lbConditions);
            this.conditionOrderPanel.Controls.Add(this.labelControl3);
            this.cuiStyleProvider.SetCUIColorScheme(this.conditionOrderPanel, cuiColorScheme3);
            resources.ApplyResources(this.conditionOrderPanel, "conditionOrderPanel");
            this.conditionOrderPanel.Name = "conditionOrderPanel";
            // 
            // btnMoveConditionUp
            // 
            resources.ApplyResources(this.btnMoveConditionUp, "btnMoveConditionUp");
            this.cuiStyleProvider.SetCUIColorScheme(this.btnMoveConditionUp, cuiColorScheme4);
            this.btnMoveConditionUp.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveConditionUp.Image")));
            this.btnMoveConditionUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnMoveConditionUp.LookAndFeel.SkinName = "CUI 30";
            this.btnMoveConditionUp.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnMoveConditionUp.Name = "btnMoveConditionUp";
            this.btnMoveConditionUp.Click += new System.EventHandler(this.BtnMoveConditionUp_Click);
            // 
            // btnMoveConditionDown
            // 
            resources.ApplyResources(this.btnMoveConditionDown, "btnMoveConditionDown");
            this.cuiStyleProvider.SetCUIColorScheme(this.btnMoveConditionDown, cuiColorScheme5);
            this.btnMoveConditionDown.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveConditionDown.Image")));
            this.btnMoveConditionDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnMoveConditionDown.LookAndFeel.SkinName = "CUI 30";
            this.btnMoveConditionDown.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnMoveConditionDown.Name = "btnMoveConditionDown";
            this.btnMoveConditionDown.Click += new System.EventHandler(this.BtnMoveConditionDown_Click);
            // 
            // lbConditions
            // 
            resources.ApplyResources(this.lbConditions, "lbConditions");
            this.cuiStyleProvider.SetCUIColorScheme(this.lbConditions, cuiColorScheme6);
            this.lbConditions.DataSource = this.conditionsBindingSource;
            this.lbConditions.DisplayMember = "Name";
            this.lbConditions.Name = "lbConditions";
            this.lbConditions.ValueMember = "Value";
            this.conditionsBindingSource.CurrentChanged += new System.EventHandler(this.ConditionsBindingSource_CurrentChanged);
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl3.Appearance.Options.UseFont = true;
            this.cuiStyleProvider.SetCUIColorScheme(this.labelControl3, cuiColorScheme7);
            this.labelControl3.Name = "labelControl3";
            // 
            // sampleOrderPanel
            // 
            this.sampleOrderPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.sampleOrderPanel.Appearance.Options.UseBackColor = true;
            this.sampleOrderPanel.Controls.Add(this.btnMoveSampleUp);
            this.sampleOrderPanel.Controls.Add(this.btnMoveSampleDown);
            this.sampleOrderPanel.Controls.Add(this.lbSamples);
            this.sampleOrderPanel.Controls.Add(this.labelControl2);
            this.cuiStyleProvider.SetCUIColorScheme(this.sampleOrderPanel, cuiColorScheme8);
            resources.ApplyResources(this.sampleOrderPanel, "sampleOrderPanel");
            this.sampleOrderPanel.Name = "sampleOrderPanel";
            // 
            // btnMoveSampleUp
            // 
            resources.ApplyResources(this.btnMoveSampleUp, "btnMoveSampleUp");
            this.cuiStyleProvider.SetCUIColorScheme(this.btnMoveSampleUp, cuiColorScheme9);
            this.btnMoveSampleUp.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveSampleUp.Image")));
            this.btnMoveSampleUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnMoveSampleUp.LookAndFeel.SkinName = "CUI 30";
            this.btnMoveSampleUp.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnMoveSampleUp.Name = "btnMoveSampleUp";
            this.btnMoveSampleUp.Click += new System.EventHandler(this.BtnMoveSampleUp_Click);
            // 
            // btnMoveSampleDown
            // 
            resources.ApplyResources(this.btnMoveSampleDown, "btnMoveSampleDown");
            this.cuiStyleProvider.SetCUIColorScheme(this.btnMoveSampleDown, cuiColorScheme10);
            this.btnMoveSampleDown.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveSampleDown.Image")));
            this.btnMoveSampleDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnMoveSampleDown.LookAndFeel.SkinName = "CUI 30";
            this.btnMoveSampleDown.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnMoveSampleDown.Name = "btnMoveSampleDown";
            this.btnMoveSampleDown.Click += new System.EventHandler(this.BtnMoveSampleDown_Click);
            // 
            // lbSamples
            // 
            resources.ApplyResources(this.lbSamples, "lbSamples");
            this.cuiStyleProvider.SetCUIColorScheme(this.lbSamples, cuiColorScheme11);
            this.lbSamples.DataSource = this.samplesBindingSource;
            this.lbSamples.DisplayMember = "Name";
            this.lbSamples.Name = "lbSamples";
            this.lbSamples.ValueMember = "Value";
            this.samplesBindingSource.CurrentChanged += new System.EventHandler(this.SamplesBindingSource_CurrentChanged);
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl2.Appearance.Options.UseFont = true;
            this.cuiStyleProvider.SetCUIColorScheme(this.labelControl2, cuiColorScheme12);
            this.labelControl2.Name = "labelControl2";
            // 
            // geneOrderPanel
            // 
            this.geneOrderPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.geneOrderPanel.Appearance.Options.UseBackColor = true;
            this.geneOrderPanel.Controls.Add(this.btnMoveGeneUp);
            this.geneOrderPanel.Controls.Add(this.btnMoveGeneDown);
            this.geneOrderPanel.Controls.Add(this.lbGenes);
            this.geneOrderPanel.Controls.Add(this.labelControl1);
            this.cuiStyleProvider.SetCUIColorScheme(this.geneOrderPanel, cuiColorScheme13);
            resources.ApplyResources(this.geneOrderPanel, "geneOrderPanel");
            this.geneOrderPanel.Name = "geneOrderPanel";
            // 
            // btnMoveGeneUp
            // 
            resources.ApplyResources(this.btnMoveGeneUp, "btnMoveGeneUp");
            this.cuiStyleProvider.SetCUIColorScheme(this.btnMoveGeneUp, cuiColorScheme14);
            this.btnMoveGeneUp.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveGeneUp.Image")));
            this.btnMoveGeneUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnMoveGeneUp.LookAndFeel.SkinName = "CUI 30";
            this.btnMoveGeneUp.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnMoveGeneUp.Name = "btnMoveGeneUp";
            this.btnMoveGeneUp.Click += new System.EventHandler(this.BtnMoveGeneUp_Click);
            // 
            // btnMoveGeneDown
            // 
            resources.ApplyResources(this.btnMoveGeneDown, "btnMoveGeneDown");
            this.cuiStyleProvider.SetCUIColorScheme(this.btnMoveGeneDown, cuiColorScheme15);
            this.btnMoveGeneDown.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveGeneDown.Image")));
            this.btnMoveGeneDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnMoveGeneDown.LookAndFeel.SkinName = "CUI 30";
            this.btnMoveGeneDown.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnMoveGeneDown.Name = "btnMoveGeneDown";
            this.btnMoveGeneDown.Click += new System.EventHandler(this.BtnMoveGeneDown_Click);
            // 
            // lbGenes
            // 
            resources.ApplyResources(this.lbGenes, "lbGenes");
            this.cuiStyleProvider.SetCUIColorScheme(this.lbGenes, cuiColorScheme16);
            this.lbGenes.DataSource = this.genesBindingSource;
            this.lbGenes.DisplayMember = "Name";
            this.lbGenes.Name = "lbGenes";
            this.lbGenes.ValueMember = "Value";
            this.genesBindingSource.CurrentChanged += new System.EventHandler(this.GenesBindingSource_CurrentChanged);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.cuiStyleProvider.SetCUIColorScheme(this.labelControl1, cuiColorScheme17);
            this.labelControl1.Name = "labelControl1";
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.buttonPanel.Controls.Add(this.btnOk);
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.cuiStyleProvider.SetCUIColorScheme(this.buttonPanel, cuiColorScheme18);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Name = "buttonPanel";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.cuiButtonProvider.SetButtonKind(this.btnOk, Telvimex.DMCore.CUI.ButtonKind.Standard);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, cuiColorScheme19);
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.cuiButtonProvider.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.Standard);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cuiColorScheme20);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // DataOrderForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.buttonPanel);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme21);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataOrderForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.contentPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.conditionOrderPanel)).EndInit();
            this.conditionOrderPanel.ResumeLayout(false);
            this.conditionOrderPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbConditions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.conditionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleOrderPanel)).EndInit();
            this.sampleOrderPanel.ResumeLayout(false);
            this.sampleOrderPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbSamples)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.samplesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.geneOrderPanel)).EndInit();
            this.geneOrderPanel.ResumeLayout(false);
            this.geneOrderPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbGenes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.genesBindingSource)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region Nested type: OrderItem

        /// <summary>
        ///     Represents and order item.
        /// </summary>
        public class OrderItem
        {
            #region Properties

            /// <summary>
            ///     Gets or sets the name.
            /// </summary>
            /// <value>The name.</value>
            public string Name { get; set; }

            /// <summary>
            ///     Gets or sets the value.
            /// </summary>
            /// <value>The value.</value>
            public string Value { get; set; }

            #endregion
        }

        #endregion
    }
}
