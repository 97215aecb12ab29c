/*
 * Wraps a single WinForms radio button, placed at (3, 3), in a 101 by 25 DevExpress panel.
 */
namespace Telvimex.LC120.Infrastructure.Common.Controls.HeatMap {

    using System.ComponentModel;
    using System.Windows.Forms;
    /// <summary>
    /// A panel that contains a radio button.
    /// </summary>
    public class RadioButtonPanel : DevExpress.XtraEditors.PanelControl {
      private IContainer components = null;
      /// <summary>
      /// Public, so callers set its text and checked state and handle its events directly.
      /// </summary>
      public RadioButton rdBtn;

      #region Constructor
      /// <summary>
      /// Constructor
      /// </summary>
      public RadioButtonPanel() {
         this.InitializeComponent();
      }
      #endregion

      #region Dispose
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
        this.rdBtn = new RadioButton();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // rdBtn
        // 
        this.rdBtn.AutoSize = true;
        this.rdBtn.Location = new System.Drawing.Point(3, 3);
        this.rdBtn.Name = "rdBtn";
        this.rdBtn.Size = new System.Drawing.Size(85, 17);
        this.rdBtn.TabIndex = 0;
        this.rdBtn.TabStop = true;
        this.rdBtn.Text = "radioButton1";
        this.rdBtn.UseVisualStyleBackColor = true;
        // 
        // RadioButtonPanel
        // 
        this.Controls.Add(this.rdBtn);
        this.Size = new System.Drawing.Size(101, 25);
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
      }

      #endregion
   }
}
