using System.ComponentModel;
using DevExpress.XtraEditors;

namespace Telvimex.LC120.Infrastructure.Shell.Controls
{
    public partial class CreatorEmailConfigurationEditor
    {

        private Telvimex.LC120.ControlKit.LcGroupPanel grpPnlCreatorEmail;
        private DevExpress.XtraEditors.TextEdit textEditEmailAddress;
        private DevExpress.XtraEditors.LabelControl lblEmailAddressTitle;

        #region Designer

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CreatorEmailConfigurationEditor));
            this.grpPnlCreatorEmail = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.textEditEmailAddress = new DevExpress.XtraEditors.TextEdit();
            this.lblEmailAddressTitle = new DevExpress.XtraEditors.LabelControl();
            this.grpPnlCreatorEmail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditEmailAddress.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // grpPnlCreatorEmail
            // 
            resources.ApplyResources(this.grpPnlCreatorEmail, "grpPnlCreatorEmail");
            this.grpPnlCreatorEmail.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.grpPnlCreatorEmail.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.grpPnlCreatorEmail.Controls.Add(this.textEditEmailAddress);
            this.grpPnlCreatorEmail.Controls.Add(this.lblEmailAddressTitle);
            this.grpPnlCreatorEmail.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.grpPnlCreatorEmail.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.grpPnlCreatorEmail.Name = "grpPnlCreatorEmail";
            // 
            // textEditEmailAddress
            // 
            resources.ApplyResources(this.textEditEmailAddress, "textEditEmailAddress");
            this.textEditEmailAddress.Name = "textEditEmailAddress";
            this.textEditEmailAddress.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("textEditEmailAddress.Properties.Mask.ShowPlaceHolders")));
            // 
            // lblEmailAddressTitle
            // 
            resources.ApplyResources(this.lblEmailAddressTitle, "lblEmailAddressTitle");
            this.lblEmailAddressTitle.Name = "lblEmailAddressTitle";
            // 
            // CreatorEmailConfigurationEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpPnlCreatorEmail);
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "CreatorEmailEditor";
            this.grpPnlCreatorEmail.ResumeLayout(false);
            this.grpPnlCreatorEmail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditEmailAddress.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
