namespace Telvimex.LC120.SampleEditor.Controls {
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraBars;
    using System.Drawing;
    using DevExpress.Data;
    using DevExpress.Utils;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraBars.Utils;
    using DevExpress.XtraGrid;
    using CABDevExpress.ExtensionKit;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using DevExpress.XtraPrinting;


    public partial class TableView : global::DevExpress.XtraEditors.XtraUserControl {
        
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableView));
            this.samplesTableControl = new DevExpress.XtraGrid.GridControl();
            this.samplesTableView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.notesEditor = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.famGeneEditor = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.famConcEditor = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.reactionColorEditor = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
            this.printingSystem = new DevExpress.XtraPrinting.PrintingSystem(this.components);
            this.gridControlPrintableComponentLink = new DevExpress.XtraPrinting.PrintableComponentLink(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.samplesTableControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.samplesTableView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.notesEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.famGeneEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.famConcEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reactionColorEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem)).BeginInit();
            this.SuspendLayout();
            // 
            // samplesTableControl
            // 
            resources.ApplyResources(this.samplesTableControl, "samplesTableControl");
            this.samplesTableControl.LookAndFeel.SkinName = "CUI 30";
            this.samplesTableControl.LookAndFeel.UseDefaultLookAndFeel = false;
            this.samplesTableControl.MainView = this.samplesTableView;
            this.samplesTableControl.Name = "samplesTableControl";
            this.samplesTableControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.notesEditor,
            this.famGeneEditor,
            this.famConcEditor,
            this.reactionColorEditor});
            this.samplesTableControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.samplesTableView});
            // 
            // samplesTableView
            // 
            this.samplesTableView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.samplesTableView.GridControl = this.samplesTableControl;
            this.samplesTableView.Name = "samplesTableView";
            this.samplesTableView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDownFocused;
            this.samplesTableView.OptionsSelection.MultiSelect = true;
            this.samplesTableView.OptionsView.EnableAppearanceEvenRow = true;
            this.samplesTableView.OptionsView.RowAutoHeight = true;
            this.samplesTableView.OptionsView.ShowGroupPanel = false;
            // 
            // notesEditor
            // 
            this.notesEditor.Appearance.Options.UseTextOptions = true;
            this.notesEditor.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.notesEditor.LinesCount = 1;
            this.notesEditor.MaxLength = 1000;
            this.notesEditor.Name = "notesEditor";
            // 
            // famGeneEditor
            // 
            resources.ApplyResources(this.famGeneEditor, "famGeneEditor");
            this.famGeneEditor.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("famGeneEditor.Buttons"))))});
            this.famGeneEditor.Name = "famGeneEditor";
            this.famGeneEditor.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            // 
            // famConcEditor
            // 
            this.famConcEditor.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.famConcEditor.Appearance.ForeColor = System.Drawing.Color.Silver;
            this.famConcEditor.Appearance.Options.UseBackColor = true;
            this.famConcEditor.Appearance.Options.UseForeColor = true;
            this.famConcEditor.AppearanceDisabled.BackColor = System.Drawing.Color.Silver;
            this.famConcEditor.AppearanceDisabled.Options.UseBackColor = true;
            this.famConcEditor.AppearanceFocused.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.famConcEditor.AppearanceFocused.ForeColor = System.Drawing.Color.Silver;
            this.famConcEditor.AppearanceFocused.Options.UseBackColor = true;
            this.famConcEditor.AppearanceFocused.Options.UseForeColor = true;
            this.famConcEditor.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.famConcEditor.AppearanceReadOnly.ForeColor = System.Drawing.Color.Silver;
            this.famConcEditor.AppearanceReadOnly.Options.UseBackColor = true;
            this.famConcEditor.AppearanceReadOnly.Options.UseForeColor = true;
            resources.ApplyResources(this.famConcEditor, "famConcEditor");
            this.famConcEditor.Mask.EditMask = resources.GetString("famConcEditor.Mask.EditMask");
            this.famConcEditor.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("famConcEditor.Mask.MaskType")));
            this.famConcEditor.Name = "famConcEditor";
            this.famConcEditor.ReadOnly = true;
            // 
            // reactionColorEditor
            // 
            resources.ApplyResources(this.reactionColorEditor, "reactionColorEditor");
            this.reactionColorEditor.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("reactionColorEditor.Buttons"))))});
            this.reactionColorEditor.Name = "reactionColorEditor";
            this.reactionColorEditor.ReadOnly = true;
            // 
            // printingSystem
            // 
            this.printingSystem.Links.AddRange(new object[] {
            this.gridControlPrintableComponentLink});
            // 
            // gridControlPrintableComponentLink
            // 
            this.gridControlPrintableComponentLink.Component = this.samplesTableControl;
            this.gridControlPrintableComponentLink.ImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("gridControlPrintableComponentLink.ImageCollection.ImageStream")));
            this.gridControlPrintableComponentLink.PrintingSystem = this.printingSystem;
            this.gridControlPrintableComponentLink.PrintingSystemBase = this.printingSystem;
            // 
            // TableView
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.samplesTableControl);
            this.Name = "TableView";
            ((System.ComponentModel.ISupportInitialize)(this.samplesTableControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.samplesTableView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.notesEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.famGeneEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.famConcEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reactionColorEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem)).EndInit();
            this.ResumeLayout(false);

        }
        private global::DevExpress.XtraGrid.GridControl samplesTableControl;
        
        private global::DevExpress.XtraGrid.Views.Grid.GridView samplesTableView;
        
        private global::DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit notesEditor;
        
        private global::DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit famGeneEditor;
        
        private global::DevExpress.XtraEditors.Repository.RepositoryItemTextEdit famConcEditor;
        
        private global::DevExpress.XtraEditors.Repository.RepositoryItemColorEdit reactionColorEditor;
        
        private global::DevExpress.XtraPrinting.PrintingSystem printingSystem;
        
        private global::DevExpress.XtraPrinting.PrintableComponentLink gridControlPrintableComponentLink;
    }
}
