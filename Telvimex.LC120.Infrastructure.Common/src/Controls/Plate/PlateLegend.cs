namespace Telvimex.LC120.Infrastructure.Common.Controls.Plate {
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Telvimex.DMCore.CUI;

    /// <summary>
    /// Legend that lays its items out in one horizontal row, each item sized to fit its text.
    /// </summary>
    public class PlateLegend : DevExpress.XtraEditors.XtraUserControl {
      private IContainer components = null;
      private CUIStyleProvider cuiStyleProvider;
      private const int OffsetX = 20;
      /// <summary>
      /// Never changes from 0, so all items share a single row.
      /// </summary>
      private int positionY;

      /// <summary>
      /// Get or set the backcolor of the control
      /// </summary>
      public override Color BackColor {
         get {
            return base.BackColor;
         }
         set {
            base.BackColor = value;
         }
      }

      private int positionX = 15;

      /// <summary>
      /// Intializes a PlateLegend
      /// </summary>
      public PlateLegend() {
         this.InitializeComponent();
      }

      /// <summary>
      /// Add a item to the legend
      /// </summary>
      /// <param name="color">Color of the checked case</param>
      /// <param name="text">Text associated to the case</param>
      public void AddLegendItem(Color color, string text) {
         Panel usedColorPanel = new Panel {
            BackColor = color,
            Width = 35,
            Height = 20,
            Location = new System.Drawing.Point(this.positionX, this.positionY),
            Margin = new System.Windows.Forms.Padding(0, 0, 5, 0)
         };
         this.Controls.Add(usedColorPanel);
         this.Refresh();

         DevExpress.XtraEditors.LabelControl label = new DevExpress.XtraEditors.LabelControl {
            Text = text,
            AutoEllipsis = true,
            ToolTip = text,
            Location = new System.Drawing.Point(this.positionX + usedColorPanel.Size.Width + 5, this.positionY + 4),
            Size = new System.Drawing.Size(40, 12)
         };
         // Horizontal autosize lets the label widen to fit its text once it has been added to the
         // control.
         label.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
         this.Controls.Add(label);

         Size size = label.Size;
         // The fitted width is then frozen, so later text changes do not move the items that
         // follow.
         label.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
         label.Size = size;

         // Next item's x. For the first item, the swatch is at 15 and the label at 15 + 35 + 5 =
         // 55. With a 60 px label, the next swatch starts at 55 + 60 + 20 = 135.
         this.positionX = label.Location.X + label.Size.Width + OffsetX;
      }

      /// <summary>
      /// Remove all items of the legend
      /// </summary>
      public void ClearItems() {
         // Every child control comes from AddLegendItem, so clearing them empties the legend.
         this.Controls.Clear();
         this.positionX = 15;
         this.positionY = 0;
      }

      /// <summary>
      /// Set the content of the control with a items.
      /// </summary>
      /// <param name="items">Items with color and text to display in the control</param>
      public void SetLegendItems(System.Collections.Generic.Dictionary<string, Color> items) {
         this.ClearItems();

         if (items != null) {
            foreach (KeyValuePair<string, Color> item in items) {
               this.AddLegendItem(item.Value, item.Key);
            }
         }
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
        ComponentResourceManager resources = new ComponentResourceManager(typeof(PlateLegend));
        CUIColorScheme cuiColorScheme1 = new CUIColorScheme();
        this.cuiStyleProvider = new CUIStyleProvider();
        this.SuspendLayout();
        // 
        // $this
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme1);
        this.LookAndFeel.SkinName = "CUI 30";
        this.LookAndFeel.UseDefaultLookAndFeel = false;
        this.Name = "PlateLegend";
        this.ResumeLayout(false);
      }
      #endregion
   }
}
