namespace Telvimex.LC120.Infrastructure.Shell.Dialogs
{
    using System;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using Telvimex.LC120.Infrastructure.Shell.Properties;

    /// <summary>
    /// Help > About: the logo, the program's name, version and copyright.
    /// </summary>
    public class AboutBox : XtraForm
    {
        public AboutBox()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            this.Text = "About " + Application.ProductName;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(420, 200);

            PictureEdit logo = new PictureEdit();
            logo.Image = Resources.telvimex_logo;
            // Squeeze shrinks a larger logo to fit the 100x100 box instead of cropping it.
            logo.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            logo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            logo.SetBounds(16, 16, 100, 100);

            LabelControl productLabel = new LabelControl();
            productLabel.Text = Application.ProductName;
            productLabel.Appearance.Font = new Font("Tahoma", 14F);
            productLabel.SetBounds(132, 20, 270, 26);

            LabelControl versionLabel = new LabelControl();
            versionLabel.Text = "Version " + assembly.GetName().Version;
            versionLabel.SetBounds(132, 56, 270, 18);

            AssemblyCopyrightAttribute copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute));
            LabelControl copyrightLabel = new LabelControl();
            copyrightLabel.Text = copyright != null ? copyright.Copyright : string.Empty;
            copyrightLabel.SetBounds(132, 80, 270, 18);

            SimpleButton okButton = new SimpleButton();
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.SetBounds(327, 160, 75, 25);

            this.Controls.AddRange(new Control[] { logo, productLabel, versionLabel, copyrightLabel, okButton });
            // Both Enter and Escape map to the single OK button, so either key closes the box.
            this.AcceptButton = okButton;
            this.CancelButton = okButton;
        }
    }
}
