/*
 * Shows a fixed-size warning dialog with a message, the system warning icon and one check box. The
 * caller reads OptionSelected after the dialog closes to get the check box's final state.
 */
using System;
using System.Drawing;

using DevExpress.XtraEditors;

namespace Telvimex.LC120.ControlKit.Dialogs
{
  /// <exclude/>
  public partial class WarningOptionMessageBox : XtraForm
  {
    public bool OptionSelected
    {
      get { return optionCheckEdit.Checked; }
    }

    public WarningOptionMessageBox(string text, string caption, string optionText, bool initialOptionState)
    {
      InitializeComponent();

      this.warningLabelControl.Text = text;
      this.warningPictureBox.Image = SystemIcons.Warning.ToBitmap();
      this.optionCheckEdit.Text = optionText;

      // A null caption keeps the designer title "Warning".
      if (caption != null)
      {
        this.Text = caption;
      }
      
      optionCheckEdit.Checked = initialOptionState;
    }

    void OkSimpleButtonClick(object sender, EventArgs e)
    {
      this.Close();
    }
  }
}
