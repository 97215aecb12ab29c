namespace Telvimex.LC120.Analysis.Hrm
{
    partial class AmplificationFluorescence
    {
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AmplificationFluorescence));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "AmplificationFluorescence";
            this.ResumeLayout(false);
        }
    }
}
