namespace Telvimex.LC120.Analysis.EndpointGenotyping.Controls
{
    partial class GenotypeEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenotypeEditor));
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme2 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme5 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme6 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme7 = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.panel1 = new Telvimex.LC120.ControlKit.LcPanel();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.cuiButtonProvider1 = new Telvimex.DMCore.CUI.CUIButtonProvider();
            this.groupPanel1 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.tbGenotypeName = new DevExpress.XtraEditors.TextEdit();
            this.lblEnterNewName = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbGenotypeName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.panel1.Appearance.Options.UseBackColor = true;
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOk);
            this.cuiStyleProvider.SetCUIColorScheme(this.panel1, cuiColorScheme1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.cuiButtonProvider1.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.labelButton);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cuiColorScheme2);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.cuiButtonProvider1.SetButtonKind(this.btnOk, Telvimex.DMCore.CUI.ButtonKind.labelButton);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, cuiColorScheme3);
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // groupPanel1
            // 
            this.groupPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.groupPanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.groupPanel1.Controls.Add(this.tbGenotypeName);
            this.groupPanel1.Controls.Add(this.lblEnterNewName);
            this.cuiStyleProvider.SetCUIColorScheme(this.groupPanel1, cuiColorScheme4);
            resources.ApplyResources(this.groupPanel1, "groupPanel1");
            this.groupPanel1.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.groupPanel1.HeaderPanelHeight = 0;
            this.groupPanel1.Name = "groupPanel1";
            // 
            // tbGenotypeName
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.tbGenotypeName, cuiColorScheme5);
            resources.ApplyResources(this.tbGenotypeName, "tbGenotypeName");
            this.tbGenotypeName.Name = "tbGenotypeName";
            this.tbGenotypeName.Properties.Appearance.Options.UseTextOptions = true;
            this.tbGenotypeName.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.tbGenotypeName.Properties.LookAndFeel.SkinName = "CUI 30";
            this.tbGenotypeName.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.tbGenotypeName.Properties.MaxLength = 256;
            // 
            // lblEnterNewName
            // 
            resources.ApplyResources(this.lblEnterNewName, "lblEnterNewName");
            this.cuiStyleProvider.SetCUIColorScheme(this.lblEnterNewName, cuiColorScheme6);
            this.lblEnterNewName.Name = "lblEnterNewName";
            // 
            // GenotypeEditor
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.groupPanel1);
            this.Controls.Add(this.panel1);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme7);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GenotypeEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.groupPanel1.ResumeLayout(false);
            this.groupPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbGenotypeName.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telvimex.LC120.ControlKit.LcPanel panel1;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider1;
        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
        private Telvimex.LC120.ControlKit.LcGroupPanel groupPanel1;
        private DevExpress.XtraEditors.TextEdit tbGenotypeName;
        private System.Windows.Forms.Label lblEnterNewName;

    }
}
