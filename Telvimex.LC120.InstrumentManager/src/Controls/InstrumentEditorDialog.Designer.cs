namespace Telvimex.LC120.InstrumentManager.Controls
{
    using System;
    using System.Text;
    using System.Windows.Forms;
    using System.ComponentModel;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using Telvimex.LC120.ControlKit;
    using Telvimex.LC120.InstrumentManager.Resources;

    /// <summary>
    /// Dialog for the editing an instrument's settings.
    /// </summary>
    partial class InstrumentEditorDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme1 = new Telvimex.DMCore.CUI.CUIColorScheme();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstrumentEditorDialog));
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme2 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme5 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme6 = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.buttonPanel = new LcPanel();
            this.cuiButtonProvider1 = new Telvimex.DMCore.CUI.CUIButtonProvider();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.instrumentEditor = new Telvimex.LC120.InstrumentManager.Controls.InstrumentEditor();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).BeginInit();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureEdit1
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.pictureEdit1, cuiColorScheme1);
            resources.ApplyResources(this.pictureEdit1, "pictureEdit1");
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.Appearance.Options.UseBorderColor = true;
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Properties.NullText = resources.GetString("pictureEdit1.Properties.NullText");
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.cuiButtonProvider1.SetButtonKind(this.btnOk, Telvimex.DMCore.CUI.ButtonKind.ApplicationButton);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, cuiColorScheme2);
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.OkButtonClick);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.cuiButtonProvider1.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.ApplicationButton);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cuiColorScheme3);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.CancelClick);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.buttonPanel.Appearance.Options.UseBackColor = true;
            this.buttonPanel.Controls.Add(this.btnOk);
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.cuiStyleProvider.SetCUIColorScheme(this.buttonPanel, cuiColorScheme4);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.LookAndFeel.SkinName = "CUI 30";
            this.buttonPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.buttonPanel.Name = "buttonPanel";
            // 
            // instrumentEditor
            // 
            this.instrumentEditor.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.instrumentEditor.Appearance.Options.UseBackColor = true;
            this.instrumentEditor.CommentsText = "";
            this.instrumentEditor.Communicator = null;
            this.cuiStyleProvider.SetCUIColorScheme(this.instrumentEditor, cuiColorScheme5);
            resources.ApplyResources(this.instrumentEditor, "instrumentEditor");
            this.instrumentEditor.HostText = "";
            this.instrumentEditor.LocationText = "";
            this.instrumentEditor.LookAndFeel.SkinName = "CUI 30";
            this.instrumentEditor.LookAndFeel.UseDefaultLookAndFeel = false;
            this.instrumentEditor.Name = "instrumentEditor";
            // 
            // InstrumentEditorDialog
            // 
            this.AcceptButton = this.btnOk;
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.instrumentEditor);
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.pictureEdit1);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme6);
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InstrumentEditorDialog";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private PictureEdit pictureEdit1;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;
        private LcPanel buttonPanel;
        private InstrumentEditor instrumentEditor;
        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider1;
    }
}
