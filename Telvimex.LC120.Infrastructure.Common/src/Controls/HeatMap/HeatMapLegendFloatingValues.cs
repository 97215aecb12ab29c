/*
 * Builds a vertical heat-map legend from an embedded ColorScale gradient, value labels at its top
 * and bottom, and a swatch with text for values that have none. ColorResolver and ReverseColors
 * pass straight through to the ColorScale, which keeps the gradient colors. SetLegend only
 * rewrites the two value labels. The swatch color lives in noneColor and is drawn by
 * PaintNoneColorPanel, so NoneColor must go through the property to be repainted.
 */
namespace Telvimex.LC120.Infrastructure.Common.Controls.HeatMap {

    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Forms;
    using Telvimex.LC120.Infrastructure.Interface.Services;
    using System.Drawing;
    /// <summary>
    /// This HeatMapLegend control displays a color scale with the minimal and maximal values.
    /// </summary>
    public class HeatMapLegendFloatingValues : DevExpress.XtraEditors.XtraUserControl {
      /// <summary>
      /// Gray is drawn until NoneColor is set; the swatch's designer back color of White is always
      /// painted over.
      /// </summary>
      private Color noneColor = Color.Gray;
      /// <summary>
      /// Intializes a HeatMapLegendFloatingValues
      /// </summary>
      public HeatMapLegendFloatingValues() {
         this.InitializeComponent();
         // Must follow InitializeComponent, because noneColorPanel is only created there.
         this.noneColorPanel.Paint += new PaintEventHandler(this.PaintNoneColorPanel);
      }

      /// <summary>
      /// Set the colorResolver for this control
      /// </summary>
      public IColorResolvers ColorResolver {
         set {
            // The ColorScale setter rebuilds its 101-step gradient at once; null clears it and the
            // scale then paints with Color.Empty.
            this.colorScale1.ColorResolver = value;
         }
         get { return this.colorScale1.ColorResolver; }
      }

      /// <summary>
      /// Set the color to display for non calculated values
      /// </summary>
      public Color NoneColor {
         get {
            return this.noneColor;
         }
         set {
            this.noneColor = value;
            // Refresh repaints the child controls, so the swatch shows the new color at once.
            this.Refresh();
         }
      }

      /// <summary>
      /// Test to display for non calculated values
      /// </summary>
      public string NoneText {
         get {
            return this.noneLabel.Text;
         }
         set {
            this.noneLabel.Text = value;
         }
      }

      /// <summary>
      /// Reverse the colors on the scale
      /// </summary>
      public void ReverseColors() {
         // Reverses the scale's color array in place, so a second call restores the order. Setting
         // ColorResolver again rebuilds the gradient in its default order.
         this.colorScale1.ReverseColors();
      }

      /// <summary>
      /// Set the minimal and maximal values shown in the legend.
      /// </summary>
      /// <param name="minimalValue">The minimal calculated value shown in the legend</param>
      /// <param name="maximalValue">The maximal calculated value shown in the legend</param>
      /// <param name="formatMinValue">The format of the minimal calculated value shown in the legend</param>
      /// <param name="formatMaxValue">The format of the maximal calculated value shown in the legend</param>
      public void SetLegend(double? minimalValue, double? maximalValue, string formatMinValue = "f", string formatMaxValue = "f") {
         // Uses the invariant culture, so 3.14159 with the default "f" shows as "3.14" in every
         // locale. A null value blanks its label.
         this.lblMaxValue.Text = maximalValue.HasValue ? maximalValue.Value.ToString(formatMaxValue, CultureInfo.InvariantCulture) : string.Empty;
         this.lblMinValue.Text = minimalValue.HasValue ? minimalValue.Value.ToString(formatMinValue, CultureInfo.InvariantCulture) : string.Empty;
      }

      #region private members
      private void PaintNoneColorPanel(object sender, System.Windows.Forms.PaintEventArgs e) {
         // Fills only the clip rectangle, which is the area being repainted.
         e.Graphics.FillRectangle(new SolidBrush(this.noneColor), e.ClipRectangle);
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
         this.noneColorPanel = new Telvimex.LC120.ControlKit.LcPanel();
         this.lblMaxValue = new DevExpress.XtraEditors.LabelControl();
         this.lblMinValue = new DevExpress.XtraEditors.LabelControl();
         this.noneLabel = new DevExpress.XtraEditors.LabelControl();
         this.colorScale1 = new Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.ColorScale();
         ((System.ComponentModel.ISupportInitialize)(this.noneColorPanel)).BeginInit();
         this.SuspendLayout();
         // 
         // noneColorPanel
         // 
         this.noneColorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.noneColorPanel.Appearance.BackColor = System.Drawing.Color.White;
         this.noneColorPanel.Appearance.Options.UseBackColor = true;
         this.noneColorPanel.Location = new System.Drawing.Point(15, 125);
         this.noneColorPanel.Name = "noneColorPanel";
         this.noneColorPanel.Size = new System.Drawing.Size(35, 20);
         this.noneColorPanel.TabIndex = 1;
         // 
         // lblMaxValue
         // 
         this.lblMaxValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)));
         this.lblMaxValue.Location = new System.Drawing.Point(55, 0);
         this.lblMaxValue.Name = "lblMaxValue";
         this.lblMaxValue.Size = new System.Drawing.Size(0, 13);
         this.lblMaxValue.TabIndex = 2;
         // 
         // lblMinValue
         // 
         this.lblMinValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.lblMinValue.Location = new System.Drawing.Point(55, 95);
         this.lblMinValue.Name = "lblMinValue";
         this.lblMinValue.Size = new System.Drawing.Size(0, 13);
         this.lblMinValue.TabIndex = 3;
         // 
         // noneLabel
         // 
         this.noneLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.noneLabel.Location = new System.Drawing.Point(55, 130);
         this.noneLabel.Name = "noneLabel";
         this.noneLabel.Size = new System.Drawing.Size(18, 13);
         this.noneLabel.TabIndex = 4;
         this.noneLabel.Text = "N/A";
         // 
         // colorScale1
         // 
         this.colorScale1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)));
         this.colorScale1.ColorResolver = null;
         this.colorScale1.Location = new System.Drawing.Point(15, 0);
         this.colorScale1.Name = "colorScale1";
         this.colorScale1.Size = new System.Drawing.Size(35, 110);
         this.colorScale1.TabIndex = 5;
         // 
         // HeatMapLegendFloatingValues
         //
         this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
         this.Appearance.Options.UseBackColor = true;
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.colorScale1);
         this.Controls.Add(this.noneLabel);
         this.Controls.Add(this.lblMinValue);
         this.Controls.Add(this.lblMaxValue);
         this.Controls.Add(this.noneColorPanel);
         this.LookAndFeel.SkinName = "CUI 30";
         this.LookAndFeel.UseDefaultLookAndFeel = false;
         this.Name = "HeatMapLegendFloatingValues";
         this.Size = new System.Drawing.Size(100, 160);
         ((System.ComponentModel.ISupportInitialize)(this.noneColorPanel)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion

      #region Private Fields

      private IContainer components = null;
      private Telvimex.LC120.ControlKit.LcPanel noneColorPanel;
      private DevExpress.XtraEditors.LabelControl lblMaxValue;
      private DevExpress.XtraEditors.LabelControl lblMinValue;
      private DevExpress.XtraEditors.LabelControl noneLabel;
      private ColorScale colorScale1;
      #endregion
   }
}
