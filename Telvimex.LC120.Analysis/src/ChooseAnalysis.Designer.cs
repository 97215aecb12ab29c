namespace Telvimex.LC120.Analysis
{
  public partial class ChooseAnalysis
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseAnalysis));
      Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme1 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme2 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme5 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme6 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme7 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme8 = new Telvimex.DMCore.CUI.CUIColorScheme();
      this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
      this.btnOk = new DevExpress.XtraEditors.SimpleButton();
      this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
      this.tbTabName = new System.Windows.Forms.TextBox();
      this.lblAnalysis = new System.Windows.Forms.Label();
      this.pnAvailableAnalysis = new System.Windows.Forms.Panel();
      this.buttonPanel = new Telvimex.DMCore.CUI.GroupPanel();
      this.groupPanel1 = new Telvimex.DMCore.CUI.GroupPanel();
      this.cuiButtonProvider1 = new Telvimex.DMCore.CUI.CUIButtonProvider();
      this.buttonPanel.SuspendLayout();
      this.groupPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnCancel
      // 
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.cuiButtonProvider1.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.Standard);
      this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cuiColorScheme1);
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.LookAndFeel.SkinName = "CUI 30";
      this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.TabStop = false;
      // 
      // btnOk
      // 
      resources.ApplyResources(this.btnOk, "btnOk");
      this.cuiButtonProvider1.SetButtonKind(this.btnOk, Telvimex.DMCore.CUI.ButtonKind.Standard);
      this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, cuiColorScheme2);
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOk.LookAndFeel.SkinName = "CUI 30";
      this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
      this.btnOk.Name = "btnOk";
      this.btnOk.TabStop = false;
      // 
      // tbTabName
      // 
      resources.ApplyResources(this.tbTabName, "tbTabName");
      this.cuiStyleProvider.SetCUIColorScheme(this.tbTabName, cuiColorScheme3);
      this.tbTabName.HideSelection = false;
      this.tbTabName.Name = "tbTabName";
      // 
      // lblAnalysis
      // 
      resources.ApplyResources(this.lblAnalysis, "lblAnalysis");
      this.cuiStyleProvider.SetCUIColorScheme(this.lblAnalysis, cuiColorScheme4);
      this.lblAnalysis.Name = "lblAnalysis";
      // 
      // pnAvailableAnalysis
      // 
      resources.ApplyResources(this.pnAvailableAnalysis, "pnAvailableAnalysis");
      this.cuiStyleProvider.SetCUIColorScheme(this.pnAvailableAnalysis, cuiColorScheme5);
      this.pnAvailableAnalysis.Name = "pnAvailableAnalysis";
      // 
      // buttonPanel
      // 
      this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
      this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
      this.buttonPanel.Controls.Add(this.btnCancel);
      this.buttonPanel.Controls.Add(this.btnOk);
      this.cuiStyleProvider.SetCUIColorScheme(this.buttonPanel, cuiColorScheme6);
      resources.ApplyResources(this.buttonPanel, "buttonPanel");
      this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
      this.buttonPanel.HeaderPanelHeight = 0;
      this.buttonPanel.Name = "buttonPanel";
      this.buttonPanel.TabStop = false;
      // 
      // groupPanel1
      // 
      this.groupPanel1.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
      this.groupPanel1.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
      this.groupPanel1.Controls.Add(this.pnAvailableAnalysis);
      this.groupPanel1.Controls.Add(this.tbTabName);
      this.groupPanel1.Controls.Add(this.lblAnalysis);
      this.cuiStyleProvider.SetCUIColorScheme(this.groupPanel1, cuiColorScheme7);
      resources.ApplyResources(this.groupPanel1, "groupPanel1");
      this.groupPanel1.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
      this.groupPanel1.HeaderPanelHeight = 0;
      this.groupPanel1.Name = "groupPanel1";
      // 
      // ChooseAnalysis
      // 
      this.AcceptButton = this.btnOk;
      this.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
      this.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Appearance.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
      this.Appearance.Options.UseBackColor = true;
      this.Appearance.Options.UseFont = true;
      this.Appearance.Options.UseForeColor = true;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.Controls.Add(this.groupPanel1);
      this.Controls.Add(this.buttonPanel);
      cuiColorScheme8.Config = "Control.GroupLevel1";
      this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme8);
      this.cuiStyleProvider.SetCUIFont(this, "WorkingArea");
      this.DoubleBuffered = true;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.LookAndFeel.SkinName = "CUI 30";
      this.LookAndFeel.UseDefaultLookAndFeel = false;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ChooseAnalysis";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.buttonPanel.ResumeLayout(false);
      this.groupPanel1.ResumeLayout(false);
      this.groupPanel1.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion

    private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
    private DevExpress.XtraEditors.SimpleButton btnOk;
    private DevExpress.XtraEditors.SimpleButton btnCancel;
    private System.Windows.Forms.TextBox tbTabName;
    private System.Windows.Forms.Label lblAnalysis;
    private System.Windows.Forms.Panel pnAvailableAnalysis;
    private Telvimex.DMCore.CUI.GroupPanel buttonPanel;
    private Telvimex.DMCore.CUI.GroupPanel groupPanel1;
    private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider1;
  }
}
