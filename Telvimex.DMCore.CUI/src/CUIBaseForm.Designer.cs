using System.ComponentModel;

namespace Telvimex.DMCore.CUI
{
    public partial class CUIBaseForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Class Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CUIBaseForm));
            CUIColorScheme cuiColorScheme1 = new CUIColorScheme();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.SuspendLayout();
            // 
            // $this
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(195, 213, 233);
            this.Appearance.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.Appearance.Options.UseBackColor = true;
            this.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            cuiColorScheme1.Config = "Control.ActiveTab";
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "CUIBaseForm";
            this.ResumeLayout(false);

        }

        #endregion
        
        public CUIStyleProvider cuiStyleProvider;
    }
}
