using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// A <see cref="CUIBaseSplashForm"/> is used to display initialization text to the user at application start.
    /// </summary>
    public class CUIBaseSplashForm : CUIBaseForm
    { 
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Initializes a new instance of the <see cref="CUIBaseSplashForm"/> class.
        /// </summary>
        protected CUIBaseSplashForm()
        {
            // The constructor is protected, so only derived splash forms can be created.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This runs after the CUIBaseForm constructor, so the inherited cuiStyleProvider already
        /// exists. TopMost and no taskbar entry keep the splash in front during start-up.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CUIBaseSplashForm));
            CUIColorScheme cuiColorScheme1 = new CUIColorScheme();
            this.SuspendLayout();
            // 
            // $this
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(195, 213, 233);
            this.Appearance.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.Appearance.Options.UseBackColor = true;
            this.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this, "$this");
            cuiColorScheme1.Config = "Control.ActiveTab";
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CUIBaseSplashForm";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
