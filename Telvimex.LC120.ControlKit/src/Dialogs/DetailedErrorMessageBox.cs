/*
 * Error dialog built on DetailedMessageBox. Its details box holds either the supplied text or the
 * log content read once, when the dialog is constructed. The base parameterless constructor builds
 * all the controls first. This class's InitializeComponent then changes the form size and skin,
 * and the constructor fills the label, the details and the caption.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telvimex.LC120.Core;

namespace Telvimex.LC120.ControlKit.Dialogs
{
    /// <summary>
    /// Error message box whose details show the given text or the current log content.
    /// </summary>
    /// 
    /// Category: Dialogs
    public class DetailedErrorMessageBox : DetailedMessageBox
    {
        private IContainer components;

        public DetailedErrorMessageBox(string errorMessage, string caption)
        {
            InitializeComponent();

            errorLabelControl.Text = errorMessage;
            // The log is read only here, so entries written after construction do not appear in
            // the details.
            detailsMemoEdit.Text = LogHelpers.GetCurrentLogContent();
            
            // A null caption keeps the title that initialization already set.
            if (caption != null)
            {
                Text = caption;
            }
        }

        public DetailedErrorMessageBox(string errorMessage, string details, string caption)
        {
            InitializeComponent();

            errorLabelControl.Text = errorMessage;
            detailsMemoEdit.Text = details;

            if (caption != null)
            {
                Text = caption;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs after the base constructor, so detailsMemoEdit already exists. The sizes set here
        /// are what the base Load handler records as the collapsed size.
        /// </summary>
        private void InitializeComponent()
        {
            ((ISupportInitialize)detailsMemoEdit.Properties).BeginInit();
            SuspendLayout();

            //
            // $this
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(594, 112);
            LookAndFeel.SkinName = "CUI 30";
            LookAndFeel.UseDefaultLookAndFeel = false;
            MinimumSize = new Size(598, 131);
            Name = "DetailedErrorMessageBox";
            ((ISupportInitialize)detailsMemoEdit.Properties).EndInit();
            ResumeLayout(false);
        }
    }
}
