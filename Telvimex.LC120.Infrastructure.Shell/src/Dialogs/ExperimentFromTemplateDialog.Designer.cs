using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Telvimex.DMCore.CUI;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Library;
using Telvimex.LC120.Infrastructure.Shell.Controls;
using Telvimex.LC120.Infrastructure.Shell.Properties;

namespace Telvimex.LC120.Infrastructure.Shell.Dialogs
{
    public class ExperimentFromTemplateDialog : XtraForm, IManageableAcceptButton
    {


        private Telvimex.LC120.Infrastructure.Shell.Controls.TemplatesDirectoryBrowser telvimexTemplatesDirectoryBrowser;
        private IContainer components;
        private Telvimex.DMCore.CUI.GroupPanel buttonPanel;
        private SimpleButton btnOpen;
        private Telvimex.DMCore.CUI.GroupPanel groupPanel1;
        private SimpleButton btnCancel;
        private CUIButtonProvider cuiButtonProvider1;
        private Telvimex.DMCore.CUI.GroupPanel groupPanel2;

        public ExperimentFromTemplateDialog()
        {
            InitializeComponent();
            InitializeFileBrowserControl();
        }

        private void InitializeFileBrowserControl()
        {
            telvimexTemplatesDirectoryBrowser = new TemplatesDirectoryBrowser
                                           {
                                                   Name = "telvimexTemplatesDirectoryBrowser",
                                                   RelativePath = Settings.Default.TelvimexTemplatesFolderName,
                                                   Parent = groupPanel2
                                           };
            telvimexTemplatesDirectoryBrowser.ItemDoubleClicked += 
                TelvimexTemplatesDirectoryBrowserItemDoubleClicked;
            groupPanel2.Controls.Add(telvimexTemplatesDirectoryBrowser);
        }

        private void TelvimexTemplatesDirectoryBrowserItemDoubleClicked(object sender, 
            LogicNP.FileViewControl.FileViewCancelEventArgs e)
        {
            if (System.IO.File.Exists(e.Item.Path))
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }
            Close();
        }

        public bool OpenButtonEnabled
        {
            get { return btnOpen.Enabled; }
            set { btnOpen.Enabled = value; }
        }
        public string SelectedTemplate
        {
            get
            {
                if (System.IO.File.Exists(telvimexTemplatesDirectoryBrowser.SelectedFile))
                {
                    return telvimexTemplatesDirectoryBrowser.SelectedFile;
                }

                return string.Empty;
            }
        }

        #region IManageableAcceptButton Members


        public bool AcceptButtonEnabled
        {
            get
            {
                return btnOpen.Enabled;
            }
            set
            {
                btnOpen.Enabled = value;
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExperimentFromTemplateDialog));
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.btnCancel = new global::DevExpress.XtraEditors.SimpleButton();
            this.btnOpen = new global::DevExpress.XtraEditors.SimpleButton();
            this.cuiButtonProvider1 = new global::Telvimex.DMCore.CUI.CUIButtonProvider();
            this.groupPanel1 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.groupPanel2 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.buttonPanel.SuspendLayout();
            this.groupPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.buttonPanel.Controls.Add(this.btnOpen);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Name = "buttonPanel";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.cuiButtonProvider1.SetButtonKind(this.btnCancel, global::Telvimex.DMCore.CUI.ButtonKind.Action);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOpen
            // 
            resources.ApplyResources(this.btnOpen, "btnOpen");
            this.cuiButtonProvider1.SetButtonKind(this.btnOpen, global::Telvimex.DMCore.CUI.ButtonKind.Action);
            this.btnOpen.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOpen.LookAndFeel.SkinName = "CUI 30";
            this.btnOpen.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOpen.Name = "btnOpen";
            // 
            // groupPanel1
            // 
            this.groupPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.groupPanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.groupPanel1.Controls.Add(this.groupPanel2);
            resources.ApplyResources(this.groupPanel1, "groupPanel1");
            this.groupPanel1.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.groupPanel1.HeaderPanelHeight = 0;
            this.groupPanel1.Name = "groupPanel1";
            // 
            // groupPanel2
            // 
            this.groupPanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.groupPanel2.BorderColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.groupPanel2, "groupPanel2");
            this.groupPanel2.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.groupPanel2.HeaderPanelHeight = 0;
            this.groupPanel2.Name = "groupPanel2";
            // 
            // ExperimentFromTemplateDialog
            // 
            this.AcceptButton = this.btnOpen;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.groupPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExperimentFromTemplateDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.buttonPanel.ResumeLayout(false);
            this.groupPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
