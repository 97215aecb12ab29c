namespace Telvimex.LC120.Infrastructure.Common.Controls.HeatMap {
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Panel to select the information (well name, gene name, condition) to display in the heat map wells
    /// </summary>
    public class DisplayedDetailsSelector : DevExpress.XtraEditors.XtraUserControl {
      #region Constructor

      /// <summary>
      /// Initializes a new instance of the <see cref="DisplayedDetailsSelector"/> class.
      /// </summary>
      public DisplayedDetailsSelector() {
        // Check box captions and layout come from the localized resources through ApplyResources.
        this.InitializeComponent();
      }

      #endregion

      #region Dispose
      /// <summary>
      /// Dispose of the control
      /// </summary>
      /// <param name="disposing">Indicates if the control should be disposing</param>
      protected override void Dispose(bool disposing) {
        if (disposing && (this.components != null)) {
          this.components.Dispose();
        }
        base.Dispose(disposing);
      }
      #endregion

      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent() {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(DisplayedDetailsSelector));
        this.chkbSampleName = new CheckBox();
        this.chkbGeneName = new CheckBox();
        this.chkbConditionName = new CheckBox();
        this.SuspendLayout();
        // 
        // chkbSampleName
        // 
        resources.ApplyResources(this.chkbSampleName, "chkbSampleName");
        this.chkbSampleName.Checked = true;
        this.chkbSampleName.CheckState = CheckState.Checked;
        this.chkbSampleName.Name = "chkbSampleName";
        this.chkbSampleName.UseVisualStyleBackColor = true;
        // 
        // chkbGeneName
        // 
        resources.ApplyResources(this.chkbGeneName, "chkbGeneName");
        this.chkbGeneName.Checked = true;
        this.chkbGeneName.CheckState = CheckState.Checked;
        this.chkbGeneName.Name = "chkbGeneName";
        this.chkbGeneName.UseVisualStyleBackColor = true;
        // 
        // chkbConditionName
        // 
        resources.ApplyResources(this.chkbConditionName, "chkbConditionName");
        this.chkbConditionName.Checked = true;
        this.chkbConditionName.CheckState = CheckState.Checked;
        this.chkbConditionName.Name = "chkbConditionName";
        this.chkbConditionName.UseVisualStyleBackColor = true;
        // 
        // DisplayedDetailsSelector
        // 
        this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
        this.Appearance.Options.UseBackColor = true;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.chkbConditionName);
        this.Controls.Add(this.chkbGeneName);
        this.Controls.Add(this.chkbSampleName);
        this.Name = "DisplayedDetailsSelector";
        this.ResumeLayout(false);
        this.PerformLayout();
      }
      #endregion
      #region Private Fields

      /// <summary>
      /// The check boxes below are public so the host reads their Checked state directly. All three
      /// start checked.
      /// </summary>
      private IContainer components = null;
      /// <summary>
      /// Displayed the details in the heatmap
      /// </summary>
      public CheckBox chkbSampleName;
      public CheckBox chkbGeneName;
      public CheckBox chkbConditionName;
      #endregion
    }    
}
