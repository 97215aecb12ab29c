namespace Telvimex.DMCore.CUI
{
    public partial class CUIBaseAlarmArea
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            CUIColorScheme cuiColorScheme1 = new CUIColorScheme();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CUIBaseAlarmArea));
            CUIColorScheme cuiColorScheme2 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme3 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme4 = new CUIColorScheme();
            this.AlarmPanel = new System.Windows.Forms.Panel();
            this.AlarmButton = new Telvimex.DMCore.CUI.GlobalButton();
            this.cuiButtonProvider1 = new Telvimex.DMCore.CUI.CUIButtonProvider();
            this.cuiStyleProvider1 = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.pnlAlarmButton = new System.Windows.Forms.Panel();
            this.permissionProvider = new Telvimex.DMCore.CUI.PermissionProvider();
            ((System.ComponentModel.ISupportInitialize)(this.AlarmButton)).BeginInit();
            this.pnlAlarmButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // AlarmPanel
            // 
            this.AlarmPanel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.cuiStyleProvider1.SetCUIColorScheme(this.AlarmPanel, cuiColorScheme1);
            resources.ApplyResources(this.AlarmPanel, "AlarmPanel");
            this.AlarmPanel.Name = "AlarmPanel";
            // 
            // AlarmButton
            // 
            resources.ApplyResources(this.AlarmButton, "AlarmButton");
            this.AlarmButton.Appearance.Font = new System.Drawing.Font("Arial", 12F);
            this.AlarmButton.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.AlarmButton.Appearance.Options.UseFont = true;
            this.AlarmButton.Appearance.Options.UseForeColor = true;
            this.AlarmButton.ButtonIcon = ((System.Drawing.Image)(resources.GetObject("AlarmButton.ButtonIcon")));
            this.AlarmButton.ButtonIconBackColor = System.Drawing.Color.White;
            this.AlarmButton.ButtonIconForeColor = System.Drawing.Color.Black;
            this.cuiStyleProvider1.SetCUIColorScheme(this.AlarmButton, cuiColorScheme2);
            this.AlarmButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.AlarmButton.Name = "AlarmButton";
            // 
            // pnlAlarmButton
            // 
            this.pnlAlarmButton.Controls.Add(this.AlarmButton);
            this.cuiStyleProvider1.SetCUIColorScheme(this.pnlAlarmButton, cuiColorScheme3);
            resources.ApplyResources(this.pnlAlarmButton, "pnlAlarmButton");
            this.pnlAlarmButton.Name = "pnlAlarmButton";
            // 
            // permissionProvider
            // 
            this.permissionProvider.SetPermissionEnabled(this.pnlAlarmButton, "AlarmArea_Button_Enabled");
            this.permissionProvider.SetPermissionVisible(this.pnlAlarmButton, "AlarmArea_Button_Visible");
            // 
            // CUIBaseAlarmArea
            // 
            this.Controls.Add(this.AlarmPanel);
            this.Controls.Add(this.pnlAlarmButton);
            this.cuiStyleProvider1.SetCUIColorScheme(this, cuiColorScheme4);
            this.Name = "CUIBaseAlarmArea";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.AlarmButton)).EndInit();
            this.pnlAlarmButton.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.Panel AlarmPanel;
        protected GlobalButton AlarmButton;
        protected CUIStyleProvider cuiStyleProvider1;
        protected CUIButtonProvider cuiButtonProvider1;
        private PermissionProvider permissionProvider;
        protected System.Windows.Forms.Panel pnlAlarmButton;
    }
}
