using DevExpress.XtraEditors;
using Telvimex.DMCore.CUI;

namespace Telvimex.LC120.Analysis.Hrm
{
    partial class DifferencePlot
    {
        private System.ComponentModel.IContainer components;
        private SimpleButton referenceSamplesButton;
        private CUIButtonProvider cuiButtonProvider;
        private CUIStyleProvider cuiStyleProvider;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DifferencePlot));
            CUIColorScheme buttonColorScheme = new CUIColorScheme();
            CUIColorScheme viewColorScheme = new CUIColorScheme();
            this.referenceSamplesButton = new SimpleButton();
            this.cuiButtonProvider = new CUIButtonProvider();
            this.cuiStyleProvider = new CUIStyleProvider();
            this.SuspendLayout();
            // 
            // referenceSamplesButton
            // 
            resources.ApplyResources(this.referenceSamplesButton, "referenceSamplesButton");
            this.cuiButtonProvider.SetButtonKind(this.referenceSamplesButton, ButtonKind.Secondary);
            this.cuiStyleProvider.SetCUIColorScheme(this.referenceSamplesButton, buttonColorScheme);
            this.referenceSamplesButton.LookAndFeel.SkinName = "CUI 30";
            this.referenceSamplesButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.referenceSamplesButton.Name = "referenceSamplesButton";
            this.referenceSamplesButton.Click += new System.EventHandler(this.ReferenceSamplesButton_Click);
            // 
            // DifferencePlot
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.referenceSamplesButton);
            this.cuiStyleProvider.SetCUIColorScheme(this, viewColorScheme);
            this.Name = "DifferencePlot";
            this.ResumeLayout(false);
        }
    }
}
