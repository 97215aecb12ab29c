namespace Telvimex.LC120.Infrastructure.Common.Controls.HeatMap {
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Telvimex.LC120.ControlKit;

   /// <summary>
   /// This HeatMapLegend control can display a given number of color with their attached text.
   /// </summary>
   public class HeatMapLegendFixedValues : DevExpress.XtraEditors.XtraUserControl {
      #region Private constructs

      private IContainer components = null;
      /// <summary>
      /// Gap from a swatch's left edge to its label: 35 px swatch plus 10 px spacing.
      /// </summary>
      private const int OffsetX = 45;
      /// <summary>
      /// Row pitch. Swatches are 20 px high, so rows are 5 px apart.
      /// </summary>
      private const int OffsetY = 25;
      /// <summary>
      /// Scrollable control
      /// </summary>
      private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl;
      #endregion

      /// <summary>
      /// Get or set the backcolor of the control
      /// </summary>
      public override Color BackColor {
         get {
            return base.BackColor;
         }
         set {
            base.BackColor = value;
            // The scrollable control is docked to fill the whole legend, so it has to carry the
            // same color or it would hide the change.
            this.xtraScrollableControl.BackColor = value;
         }
      }

      /// <summary>
      /// positionX is never advanced, so items always stack in a single column.
      /// </summary>
      private int positionX = 10;
      private int positionY = 2;

      /// <summary>
      /// Intializes a HeatMapLegendFixedValues
      /// </summary>
      public HeatMapLegendFixedValues() {
         this.InitializeComponent();
      }

      /// <summary>
      /// Add a item to the legend
      /// </summary>
      /// <param name="color">Color of the checked case</param>
      /// <param name="text">Text associated to the case</param>
      public void AddLegendItem(Color color, string text) {
         string textFormatted = text;
         // The text is split over two lines only when the character at index 11 is a space. For a
         // 20-character text, line one holds characters 0 to 10 and line two holds characters 12 to
         // 19. The 24 px label is tall enough for two lines.
         if (!string.IsNullOrEmpty(text) && text.Length > 11 && text[11] == ' ')
         {
            textFormatted = text.Substring(0, 11) + System.Environment.NewLine + text.Substring(12,text.Length - 12);
         }
         Panel usedColorPanel = new Panel {
            BackColor = color,
            Width = 35,
            Height = 20,
            Location = new System.Drawing.Point(this.positionX, this.positionY)
         };

         // Width is fixed when the item is added. At the default width of 145 it is 145 - 45 - 10
         // - 20 = 70 px, and a later resize does not change it. The label sits 2 px above the
         // swatch.
         DevExpress.XtraEditors.LabelControl label = new DevExpress.XtraEditors.LabelControl {
            Text = textFormatted,
            AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None,
            AutoEllipsis = true,
            ToolTip = textFormatted,
            Size = new Size(this.Width - OffsetX - this.positionX - 20, 24),
            Location = new System.Drawing.Point(this.positionX + OffsetX, this.positionY + -2)
         };
         this.xtraScrollableControl.Controls.Add(usedColorPanel);
         this.xtraScrollableControl.Controls.Add(label);

         this.positionY += OffsetY;
      }

      /// <summary>
      /// Remove all items of the legend
      /// </summary>
      public void ClearItems() {
         // Resets both positions so the next item starts at the top again.
         this.xtraScrollableControl.Controls.Clear();
         this.positionX = 10;
         this.positionY = 2;
      }

      /// <summary>
      /// Set the content of the control with a items.
      /// </summary>
      /// <param name="items">Items with color and text to display in the control</param>
      public void SetLegendItems(System.Collections.Generic.Dictionary<string, Color> items) {
         // Layout is suspended while every item is rebuilt. Items appear in the dictionary's
         // enumeration order. A null dictionary leaves the legend empty.
         this.SuspendLayout();
         this.ClearItems();

         if (items != null) {
            foreach (KeyValuePair<string, Color> item in items) {
               this.AddLegendItem(item.Value, item.Key);
            }
         }
         this.ResumeLayout();
      }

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
        this.xtraScrollableControl = new DevExpress.XtraEditors.XtraScrollableControl();
        this.SuspendLayout();
        // 
        // xtraScrollableControl
        // 
        this.xtraScrollableControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.xtraScrollableControl.Location = new System.Drawing.Point(0, 0);
        this.xtraScrollableControl.Name = "xtraScrollableControl";
        this.xtraScrollableControl.Size = new System.Drawing.Size(145, 150);
        this.xtraScrollableControl.TabIndex = 0;
        //
        // HeatMapLegendFixedValues
        //
        this.Appearance.BackColor = Color.Transparent;
        this.Appearance.Options.UseBackColor = true;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.xtraScrollableControl);
        this.Name = "HeatMapLegendFixedValues";
        this.Size = new System.Drawing.Size(145, 150);
        this.ResumeLayout(false);
      }

      #endregion
   }
}
