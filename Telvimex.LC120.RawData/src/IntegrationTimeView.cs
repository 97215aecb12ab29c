/*
 * Shows a read-only grid of program, dye and integration time rows taken from an experiment. The
 * presenter is injected through the Presenter setter and is notified on load. It then fills the
 * grid by calling SetDataSource. Right-clicking a row builds a popup menu the first time, whose
 * only item copies the selected rows to the clipboard. The menu objects stay null until that first
 * right-click, and later clicks reuse them.
 */
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using DevExpress.XtraGrid.Columns;
using Telvimex.DMCore.CUI;
using System.Linq;
namespace Telvimex.LC120.RawData
{
    /// <summary>
    /// View showing the integration time for a given sample (well / dye) in the experiment
    /// (in Raw Data)
    /// </summary>
    [SmartPart]
    public class IntegrationTimeView : DevExpress.XtraEditors.XtraUserControl, IIntegrationTimeView
    {
        #region Popup menu manager and creator
        /// <summary>
        /// Created only in CreatePopupMenu, so it stays null until the first context-menu request
        /// on a row area.
        /// </summary>
        private BarManager barManager;

        private PopupMenu popupMenu;

        /// <summary>
        /// Builds the manager and menu between BeginInit and EndInit and wires the copy item. The
        /// manager's Form is taken from FindForm at this moment, which can be null if the control
        /// is not yet on a form; the grid menu handler sets it again later.
        /// </summary>
        private void CreatePopupMenu()
        {
            barManager = new BarManager();
            popupMenu = new PopupMenu();

            ((System.ComponentModel.ISupportInitialize)(barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(popupMenu)).BeginInit();

            BarButtonItem copyToClipBoardButtonItem;
            copyToClipBoardButtonItem = new BarButtonItem()
            {
                Caption = Properties.Settings.Default.CopyToClipboardCaption,
                Id = 0,
                Name = "copyToClipBoardButtonItem"
            };
            // Attached once, because CreatePopupMenu runs only while popupMenu is null.
            copyToClipBoardButtonItem.ItemClick += CopyToClipBoardButtonItemItemClick;

            //Bacause barmanager is a property of this control,
            //Otherwise all barItems default  manager will be this barmaneger.
            //It will cause => this control come with a menu action like srting...
            barManager.Form = FindForm();
            //All barItems should add into barmanager.
            barManager.Items.Add(copyToClipBoardButtonItem);
            //All barItems should add to PopupMenu
            //Otherwise you can not see the popupMenu but a mess if you use two different popupMenu on one control.
            popupMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new LinkPersistInfo(copyToClipBoardButtonItem) });
            // ShowPopup needs a manager with a Form set, which the grid menu handler makes sure of
            // before showing.
            popupMenu.Manager = barManager;
            popupMenu.Name = "popupMenu";
            ((System.ComponentModel.ISupportInitialize)(barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(popupMenu)).EndInit();
        }
        #endregion

        /// <summary>
        /// The grid menu hook must come after InitializeComponent, because gridView1 does not exist
        /// before it.
        /// </summary>
        public IntegrationTimeView()
        {
            InitializeComponent();

            gridView1.ShowGridMenu += SamplesTableViewShowGridMenu;
        }

        /// <summary>
        /// The presenter is told before base.OnLoad raises the Load event, so _presenter must
        /// already be set through the Presenter setter.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);
        }


        #region IIntegrationTimeView members

        /// <summary>
        /// If either argument is null, the grid keeps whatever data source it had before.
        /// </summary>
        public void SetDataSource(DimExperiment experiment, DomainModelContainer domainModelContainer)
        {
            if (experiment == null || domainModelContainer == null)
                return;
            
            // Makes one row for each pair of detection format and real integration time whose
            // ThermalProgram is set. Exposure is rounded to a whole number with Math.Round's
            // default to-even rule, so 12.5 becomes 12 and 13.5 becomes 14. FirstStepNumber is the
            // smallest non-null step number, so steps numbered 3, null and 1 give 1. A program
            // with no numbered steps gets 0.
            var dyeIntegrationTimeData = experiment.FactDetectionFormat.SelectMany(detForm => detForm.FactRealIntegrationTime, (detForm, realIntegTime) => new { detForm, realIntegTime })
                                                                       .Where(d => d.realIntegTime.ThermalProgram != null)
                                                                       .Select(d =>
                                                                        new ProgramDyeIntegrationTime()
                                                                        {
                                                                            ProgramName = d.realIntegTime.ThermalProgram.Name,
                                                                            DyeName = d.detForm.DimCategory.Name,
                                                                            IntegrationTime = Math.Round(d.realIntegTime.ExposureTime, 0),
                                                                            FirstStepNumber =
                                                                                d.realIntegTime.ThermalProgram.Step.Any(s => s.Number.HasValue) ? 
                                                                                d.realIntegTime.ThermalProgram.Step
                                                                                              .Where(s => s.Number.HasValue)
                                                                                              .OrderBy(s => s.Number.Value)
                                                                                              .First().Number.Value : 0
                                                                        }
                                                                       );

            // Rows are sorted by the dye order from the container's definition and then by first
            // step number, so a dye's programs follow their step order. ToArray makes a fixed
            // snapshot, so the grid does not run the query again.
            programDyeIntegrationTimeBindingSource.DataSource = dyeIntegrationTimeData
                                                                .OrderBy(p => p.DyeName, new PredefinedStringComparer(domainModelContainer.GetDyeOrderDefinition().ToList()))
                                                                .ThenBy(p => p.FirstStepNumber)
                                                                .ToArray();
        }

        #endregion

        #region Private event handlers

        /// <summary>
        /// copy to clip board method.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyToClipBoardButtonItemItemClick(object sender, ItemClickEventArgs e)
        {
            // MultiSelect is enabled on the view, so every selected row is copied, not only the
            // focused one.
            gridView1.CopyToClipboard();
        }
        /// <summary>
        /// Show Gridview's context menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SamplesTableViewShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Builds the menu the first time it is needed.
            if (popupMenu == null) CreatePopupMenu();

            GridView view = (GridView)sender;
            Point pt = e.Point;
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = view.CalcHitInfo(pt);
            // The custom menu shows only when the click lands on a row or a cell.
            if (info.InRow || info.InRowCell)
            {
                // The Form stays null when the menu was built before the control was placed on a
                // form.
                if (popupMenu.Manager.Form == null)
                    //Change PopupMenu's form, thus we can invoked the PopupMenu. 
            {
                popupMenu.Manager.Form = FindForm();
            }
                // e.Point is converted to screen coordinates through this control before the popup
                // is shown.
                popupMenu.ShowPopup(PointToScreen(pt));
            }
        }

        #endregion

        #region Cleanup

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The presenter and designer components are disposed only on an explicit Dispose, not
            // from a finalizer.
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            CUIColorScheme cuiColorScheme1 = new CUIColorScheme();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntegrationTimeView));
            CUIColorScheme cuiColorScheme2 = new CUIColorScheme();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.programDyeIntegrationTimeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colProgram = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDyeName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIntegrationTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cuiStyleProvider1 = new CUIStyleProvider();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.programDyeIntegrationTimeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl
            // 
            cuiColorScheme1.Config = "Control.SelectionColor";
            this.cuiStyleProvider1.SetCUIColorScheme(this.gridControl, cuiColorScheme1);
            this.gridControl.DataSource = this.programDyeIntegrationTimeBindingSource;
            resources.ApplyResources(this.gridControl, "gridControl");
            this.gridControl.LookAndFeel.SkinName = "CUI 30";
            this.gridControl.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gridControl.MainView = this.gridView1;
            this.gridControl.Name = "gridControl";
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // programDyeIntegrationTimeBindingSource
            // 
            this.programDyeIntegrationTimeBindingSource.DataSource = typeof(Telvimex.LC120.RawData.ProgramDyeIntegrationTime);
            // 
            // gridView1
            // 
            this.gridView1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colProgram,
            this.colDyeName,
            this.colIntegrationTime});
            this.gridView1.GridControl = this.gridControl;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsBehavior.ReadOnly = true;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsSelection.UseIndicatorForSelection = false;
            this.gridView1.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            // 
            // colProgram
            // 
            resources.ApplyResources(this.colProgram, "colProgram");
            this.colProgram.FieldName = "ProgramName";
            this.colProgram.Name = "colProgram";
            this.colProgram.OptionsColumn.AllowEdit = false;
            this.colProgram.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colProgram.OptionsColumn.ReadOnly = true;
            // 
            // colDyeName
            // 
            resources.ApplyResources(this.colDyeName, "colDyeName");
            this.colDyeName.FieldName = "DyeName";
            this.colDyeName.Name = "colDyeName";
            this.colDyeName.OptionsColumn.AllowEdit = false;
            this.colDyeName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colDyeName.OptionsColumn.ReadOnly = true;
            // 
            // colIntegrationTime
            // 
            resources.ApplyResources(this.colIntegrationTime, "colIntegrationTime");
            this.colIntegrationTime.FieldName = "IntegrationTime";
            this.colIntegrationTime.Name = "colIntegrationTime";
            this.colIntegrationTime.OptionsColumn.AllowEdit = false;
            this.colIntegrationTime.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colIntegrationTime.OptionsColumn.ReadOnly = true;
            // 
            // IntegrationTimeView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl);
            this.cuiStyleProvider1.SetCUIColorScheme(this, cuiColorScheme2);
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "IntegrationTimeView";
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.programDyeIntegrationTimeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Fields

        /// <summary>
        /// Set through the Presenter property and used in OnLoad and Dispose.
        /// </summary>
        private IntegrationTimeViewPresenter _presenter;
        private System.ComponentModel.IContainer components;

        #endregion

        #region Properties

        /// <summary>
        /// For setting the presenter to the featurelist.
        /// </summary>
        [CreateNew]
        public IntegrationTimeViewPresenter Presenter
        {
            // A null value keeps the presenter injected earlier, which still has its View set to
            // this control.
            set
            {
                if (value != null) _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion

        #region Designer fields

        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private CUIStyleProvider cuiStyleProvider1;
        private GridColumn colProgram;
        private GridColumn colDyeName;
        private GridColumn colIntegrationTime;

        /// <summary>
        /// Typed to ProgramDyeIntegrationTime at design time, so the three columns bind to the
        /// ProgramName, DyeName and IntegrationTime properties. FirstStepNumber has no column and
        /// only affects the sort order.
        /// </summary>
        private BindingSource programDyeIntegrationTimeBindingSource;
        #endregion
    }
}
