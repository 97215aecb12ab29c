/*
 * Warning dialog that swaps the base error icon for the system warning icon and leaves the button
 * set as the base configured it. The base constructor builds the controls first. This class's
 * InitializeComponent then applies this type's form resources, and the constructor fills the
 * message, the details and the caption.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telvimex.LC120.ControlKit.Dialogs
{
    /// <summary>
    /// Category: Dialogs
    /// </summary>
    public class DetailedWarningMessageBox : DetailedMessageBox
    {
        private IContainer components;

        public DetailedWarningMessageBox(string errorMessage, string details, string caption)
        {
            InitializeComponent();

            errorLabelControl.Text = errorMessage;
            // Replaces the error icon that the base InitializeComponent assigned.
            errorPictureBox.Image = SystemIcons.Warning.ToBitmap();
            detailsMemoEdit.Text = details;
            if (caption != null)
            {
                Text = caption;
            }
        }

        public DetailedWarningMessageBox(string errorMessage, string details) : this(errorMessage, details, null)
        { }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DetailedWarningMessageBox));

            ((ISupportInitialize)detailsMemoEdit.Properties).BeginInit();
            SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            LookAndFeel.SkinName = "CUI 30";
            LookAndFeel.UseDefaultLookAndFeel = false;
            Name = "DetailedWarningMessageBox";
            ((ISupportInitialize)detailsMemoEdit.Properties).EndInit();
            ResumeLayout(false);
        }
    }
}
