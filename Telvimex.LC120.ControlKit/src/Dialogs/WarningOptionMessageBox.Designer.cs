using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using Telvimex.DMCore.CUI;

namespace Telvimex.LC120.ControlKit.Dialogs
{
  partial class WarningOptionMessageBox
  {
    System.ComponentModel.IContainer components;
    CUIButtonProvider cuiButtonProvider1;
    CUIStyleProvider cuiStyleProvider;
    LcGroupPanel bottomPanel;
    SimpleButton okSimpleButton;
    LcGroupPanel groupPanel1;
    TableLayoutPanel tableLayoutPanel;
    protected LabelControl warningLabelControl;
    protected PictureBox warningPictureBox;
    CheckEdit optionCheckEdit;

    /// <summary>
    /// Releases the resources used by the form.
    /// </summary>
    /// <param name="disposing"><see langword="true"/> to release managed resources.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    void InitializeComponent()
    {
      var bottomPanelColorScheme = new CUIColorScheme();
      var okSimpleButtonColorScheme = new CUIColorScheme();
      var groupPanel1ColorScheme = new CUIColorScheme();
      var tableLayoutPanelColorScheme = new CUIColorScheme();
      var warningLabelControlColorScheme = new CUIColorScheme();
      var warningPictureBoxColorScheme = new CUIColorScheme();
      var optionCheckEditColorScheme = new CUIColorScheme();
      var formColorScheme = new CUIColorScheme();
      this.cuiButtonProvider1 = new CUIButtonProvider();
      this.cuiStyleProvider = new CUIStyleProvider();
      this.bottomPanel = new LcGroupPanel();
      this.okSimpleButton = new SimpleButton();
      this.groupPanel1 = new LcGroupPanel();
      this.tableLayoutPanel = new TableLayoutPanel();
      this.warningLabelControl = new LabelControl();
      this.warningPictureBox = new PictureBox();
      this.optionCheckEdit = new CheckEdit();
      this.bottomPanel.SuspendLayout();
      this.groupPanel1.SuspendLayout();
      this.tableLayoutPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.warningPictureBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.optionCheckEdit.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // bottomPanel
      // 
      this.bottomPanel.BackColor = Color.FromArgb(212, 226, 239);
      this.bottomPanel.BorderColor = Color.FromArgb(250, 250, 250);
      this.bottomPanel.Controls.Add(this.optionCheckEdit);
      this.bottomPanel.Controls.Add(this.okSimpleButton);
      this.cuiStyleProvider.SetCUIColorScheme(this.bottomPanel, bottomPanelColorScheme);
      this.bottomPanel.Dock = DockStyle.Bottom;
      this.bottomPanel.HeaderColor = Color.FromArgb(228, 238, 245);
      this.bottomPanel.HeaderPanelHeight = 0;
      this.bottomPanel.Location = new Point(0, 73);
      this.bottomPanel.Name = "bottomPanel";
      this.bottomPanel.Padding = new Padding(12, 6, 10, 2);
      this.bottomPanel.Size = new Size(609, 36);
      this.bottomPanel.TabIndex = 1;
      // 
      // okSimpleButton
      // 
      this.okSimpleButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.cuiButtonProvider1.SetButtonKind(this.okSimpleButton, ButtonKind.Primary);
      this.cuiStyleProvider.SetCUIColorScheme(this.okSimpleButton, okSimpleButtonColorScheme);
      this.okSimpleButton.DialogResult = DialogResult.OK;
      this.okSimpleButton.Location = new Point(510, 7);
      this.okSimpleButton.LookAndFeel.SkinName = "CUI 30";
      this.okSimpleButton.LookAndFeel.UseDefaultLookAndFeel = false;
      this.okSimpleButton.Margin = new Padding(3, 0, 3, 0);
      this.okSimpleButton.Name = "okSimpleButton";
      this.okSimpleButton.Size = new Size(90, 23);
      this.okSimpleButton.TabIndex = 1;
      this.okSimpleButton.Text = "OK";
      this.okSimpleButton.Click += new System.EventHandler(this.OkSimpleButtonClick);
      // 
      // groupPanel1
      // 
      this.groupPanel1.BackColor = Color.FromArgb(212, 226, 239);
      this.groupPanel1.BorderColor = Color.FromArgb(250, 250, 250);
      this.groupPanel1.Controls.Add(this.tableLayoutPanel);
      this.cuiStyleProvider.SetCUIColorScheme(this.groupPanel1, groupPanel1ColorScheme);
      this.groupPanel1.Dock = DockStyle.Fill;
      this.groupPanel1.HeaderColor = Color.FromArgb(228, 238, 245);
      this.groupPanel1.HeaderPanelHeight = 0;
      this.groupPanel1.Location = new Point(0, 0);
      this.groupPanel1.Name = "groupPanel1";
      this.groupPanel1.Padding = new Padding(0);
      this.groupPanel1.Size = new Size(609, 73);
      this.groupPanel1.TabIndex = 2;
      // 
      // tableLayoutPanel
      // 
      this.tableLayoutPanel.ColumnCount = 2;
      this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
      this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      this.tableLayoutPanel.Controls.Add(this.warningLabelControl, 1, 0);
      this.tableLayoutPanel.Controls.Add(this.warningPictureBox, 0, 0);
      this.cuiStyleProvider.SetCUIColorScheme(this.tableLayoutPanel, tableLayoutPanelColorScheme);
      this.tableLayoutPanel.Dock = DockStyle.Fill;
      this.tableLayoutPanel.Location = new Point(0, 0);
      this.tableLayoutPanel.Name = "tableLayoutPanel";
      this.tableLayoutPanel.RowCount = 1;
      this.tableLayoutPanel.RowStyles.Add(new RowStyle());
      this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 76F));
      this.tableLayoutPanel.Size = new Size(609, 73);
      this.tableLayoutPanel.TabIndex = 3;
      // 
      // warningLabelControl
      // 
      this.warningLabelControl.Anchor = AnchorStyles.Left;
      this.warningLabelControl.AutoSizeMode = LabelAutoSizeMode.Vertical;
      this.cuiStyleProvider.SetCUIColorScheme(this.warningLabelControl, warningLabelControlColorScheme);
      this.warningLabelControl.Location = new Point(73, 22);
      this.warningLabelControl.Name = "warningLabelControl";
      this.warningLabelControl.Padding = new Padding(5, 8, 5, 8);
      this.warningLabelControl.Size = new Size(518, 29);
      this.warningLabelControl.TabIndex = 1;
      this.warningLabelControl.Text = "Warning text...";
      // 
      // warningPictureBox
      // 
      this.warningPictureBox.Anchor = AnchorStyles.None;
      this.cuiStyleProvider.SetCUIColorScheme(this.warningPictureBox, warningPictureBoxColorScheme);
      this.warningPictureBox.ImeMode = ImeMode.NoControl;
      this.warningPictureBox.Location = new Point(19, 20);
      this.warningPictureBox.Name = "warningPictureBox";
      this.warningPictureBox.Size = new Size(32, 32);
      this.warningPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
      this.warningPictureBox.TabIndex = 0;
      this.warningPictureBox.TabStop = false;
      // 
      // optionCheckEdit
      // 
      this.cuiStyleProvider.SetCUIColorScheme(this.optionCheckEdit, optionCheckEditColorScheme);
      this.optionCheckEdit.Location = new Point(18, 8);
      this.optionCheckEdit.Name = "optionCheckEdit";
      this.optionCheckEdit.Properties.Caption = "checkEdit1";
      this.optionCheckEdit.Size = new Size(485, 19);
      this.optionCheckEdit.TabIndex = 2;
      // 
      // WarningOptionMessageBox
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(609, 109);
      this.Controls.Add(this.groupPanel1);
      this.Controls.Add(this.bottomPanel);
      this.cuiStyleProvider.SetCUIColorScheme(this, formColorScheme);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "WarningOptionMessageBox";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Warning";
      this.bottomPanel.ResumeLayout(false);
      this.groupPanel1.ResumeLayout(false);
      this.tableLayoutPanel.ResumeLayout(false);
      this.tableLayoutPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.warningPictureBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.optionCheckEdit.Properties)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
