/*
 * Shows the instrument's IpHost in one label on a coloured strip. The label is filled on
 * RefreshView, updated when the instrument reports an IpHost change, and cleared when no
 * instrument is set.
 */
namespace Telvimex.LC120.InstrumentManager.Controls
{
   using System;
   using System.ComponentModel;
   using System.Drawing;
   using System.Windows.Forms;

   public class InstrumentHeader : InstrumentPropertyViewer
   {
      private IContainer components;
      private Label headerText;

      public InstrumentHeader()
      {
         this.InitializeComponent();
      }

      public override void RefreshView()
      {
         base.RefreshView();

         if (this.Instrument != null)
         {
            this.headerText.Text = this.Instrument.IpHost;
         }
         else
         {
            this.headerText.Text = String.Empty;
         }
      }

      protected override void OnInstrumentPropertyChanged(Object sender, PropertyChangedEventArgs e)
      {
         base.OnInstrumentPropertyChanged(sender, e);

         if (e != null)
         {
            // Only "IpHost" is acted on; any other property name is ignored.
            switch (e.PropertyName)
            {
               case "IpHost":
                  this.headerText.Text = this.Instrument.IpHost;
                  break;
            }
         }
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && this.components != null)
         {
            this.components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// The label is AutoSize and left-anchored, so its width follows the host text and starts at
      /// zero.
      /// </summary>
      private void InitializeComponent()
      {
         this.headerText = new Label();
         this.SuspendLayout();
         // 
         // headerText
         // 
         this.headerText.Anchor = AnchorStyles.Left;
         this.headerText.AutoSize = true;
         this.headerText.Location = new Point(15, 12);
         this.headerText.Name = "headerText";
         this.headerText.Size = new Size(0, 13);
         this.headerText.TabIndex = 0;
         // 
         // InstrumentHeader
         // 
         this.Appearance.BackColor = Color.FromArgb(195, 213, 233);
         this.Appearance.Options.UseBackColor = true;
         this.AutoScaleDimensions = new SizeF(6F, 13F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.Controls.Add(this.headerText);
         this.Name = "InstrumentHeader";
         this.Size = new Size(530, 37);
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }
}
