/*
 * A passive scroll-position indicator: a white panel fills the control, and a thumb panel on top
 * of it is moved up and down in proportion to Value over MaxValue. Setting either property, or
 * resizing the control, recomputes the thumb's Top. Nothing here handles input, so callers drive
 * the thumb by setting Value. ThumbButtonColor reads and writes the thumb panel's BackColor
 * directly.
 */
using System;
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Drawing;
using Telvimex.DMCore.CUI;
using System.Windows.Forms;

namespace Telvimex.DMCore.CUI.TouchScreen
{
    [ToolboxItem(false)]
    public class ScrollBar : XtraUserControl
    {
        private System.ComponentModel.IContainer components = null;
        private PanelControl ScrollPanel;
        private PanelControl scrollThumbButton;
        private int fValue;
        private int fMaxValue = 100;

        public ScrollBar()
        {
            InitializeComponent();
        }

        public int MaxValue
        {
            get { return fMaxValue; }
            set
            {
                fMaxValue = value;
                SetThumbButtonPos();
            }
        }

        public int Value
        {
            get { return fValue; }
            set
            {
                fValue = value;
                SetThumbButtonPos();
            }
        }

        public Color ThumbButtonColor
        {
            get { return scrollThumbButton.BackColor; }
            set { scrollThumbButton.BackColor = value; }
        }
        
        private void SetThumbButtonPos()
        {
            double totalHeight = this.Height - scrollThumbButton.Height;
            int newPos;
            // If the thumb is as tall as the control or taller, there is no travel and the thumb
            // is placed at 0, which then becomes 1.
            if (totalHeight > 0)
            {
                // Example: Height 329 and thumb height 43 give totalHeight 286; Value 50 with
                // MaxValue 100 gives Top 143.
                newPos = (int)(totalHeight * fValue / fMaxValue);
            }
            else
            {
                newPos = 0;
            }

            // Top 0 is moved to 1, and an exact bottom position of totalHeight is moved to
            // totalHeight - 1, so the thumb sits one pixel inside both ends.
            if (newPos == 0)
            {
                newPos += 1;
            }
            else if (newPos == totalHeight)
            {
                newPos -= 1;
            }

            scrollThumbButton.Top = newPos;

        }

        /// <summary>
        /// totalHeight depends on Height, so the thumb must be placed again whenever the control is
        /// resized.
        /// </summary>
        private void ScrollBar_Resize(object sender, EventArgs e)
        {
            SetThumbButtonPos();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ScrollPanel = new DevExpress.XtraEditors.PanelControl();
            this.scrollThumbButton = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ScrollPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scrollThumbButton)).BeginInit();
            this.SuspendLayout();
            // 
            // ScrollPanel
            // 
            this.ScrollPanel.Appearance.BackColor = System.Drawing.Color.White;
            this.ScrollPanel.Appearance.BorderColor = System.Drawing.Color.Black;
            this.ScrollPanel.Appearance.ForeColor = System.Drawing.Color.Transparent;
            this.ScrollPanel.Appearance.Options.UseBackColor = true;
            this.ScrollPanel.Appearance.Options.UseBorderColor = true;
            this.ScrollPanel.Appearance.Options.UseForeColor = true;
            this.ScrollPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.ScrollPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScrollPanel.Location = new System.Drawing.Point(0, 0);
            this.ScrollPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.ScrollPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.ScrollPanel.Name = "ScrollPanel";
            this.ScrollPanel.Size = new System.Drawing.Size(99, 329);
            this.ScrollPanel.TabIndex = 1;
            // 
            // scrollThumbButton
            // 
            this.scrollThumbButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.scrollThumbButton.Appearance.BackColor = System.Drawing.Color.White;
            this.scrollThumbButton.Appearance.BorderColor = System.Drawing.Color.Black;
            this.scrollThumbButton.Appearance.ForeColor = System.Drawing.Color.Transparent;
            this.scrollThumbButton.Appearance.Options.UseBackColor = true;
            this.scrollThumbButton.Appearance.Options.UseBorderColor = true;
            this.scrollThumbButton.Appearance.Options.UseForeColor = true;
            this.scrollThumbButton.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.scrollThumbButton.Location = new System.Drawing.Point(1, 88);
            this.scrollThumbButton.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.scrollThumbButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.scrollThumbButton.Name = "scrollThumbButton";
            this.scrollThumbButton.Size = new System.Drawing.Size(97, 43);
            this.scrollThumbButton.TabIndex = 2;
            // 
            // ScrollBar
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.scrollThumbButton);
            this.Controls.Add(this.ScrollPanel);
            this.Name = "ScrollBar";
            this.Size = new System.Drawing.Size(99, 329);
            this.Resize += new System.EventHandler(this.ScrollBar_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.ScrollPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scrollThumbButton)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
