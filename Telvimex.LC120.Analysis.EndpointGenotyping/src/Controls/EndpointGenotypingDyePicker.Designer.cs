using Telvimex.DMCore.CUI;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
namespace Telvimex.LC120.Analysis.EndpointGenotyping.Controls
{
    partial class EndpointGenotypingDyePicker
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.RadioGroup rdgrpFirstDye;
        private DevExpress.XtraEditors.RadioGroup rdgrpSecondDye;
        private GroupPanel buttonPanel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EndpointGenotypingDyePicker));
            this.rdgrpFirstDye = new DevExpress.XtraEditors.RadioGroup();
            this.rdgrpSecondDye = new DevExpress.XtraEditors.RadioGroup();
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.rdgrpFirstDye.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdgrpSecondDye.Properties)).BeginInit();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // rdgrpFirstDye
            // 
            resources.ApplyResources(this.rdgrpFirstDye, "rdgrpFirstDye");
            this.rdgrpFirstDye.Name = "rdgrpFirstDye";
            this.rdgrpFirstDye.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rdgrpFirstDye.Properties.Appearance.Options.UseBackColor = true;
            this.rdgrpFirstDye.SelectedIndexChanged += new System.EventHandler(this.Rdgrp_SelectedIndexChanged);
            // 
            // rdgrpSecondDye
            // 
            resources.ApplyResources(this.rdgrpSecondDye, "rdgrpSecondDye");
            this.rdgrpSecondDye.Name = "rdgrpSecondDye";
            this.rdgrpSecondDye.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rdgrpSecondDye.Properties.Appearance.Options.UseBackColor = true;
            this.rdgrpSecondDye.SelectedIndexChanged += new System.EventHandler(this.Rdgrp_SelectedIndexChanged);
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.buttonPanel.Controls.Add(this.btnOk);
            this.buttonPanel.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Name = "buttonPanel";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            // 
            // EndpointGenotypingDyePicker
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.rdgrpSecondDye);
            this.Controls.Add(this.rdgrpFirstDye);
            this.Controls.Add(this.buttonPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EndpointGenotypingDyePicker";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.rdgrpFirstDye.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdgrpSecondDye.Properties)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
