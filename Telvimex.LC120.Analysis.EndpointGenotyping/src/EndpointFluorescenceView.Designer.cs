namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
    using System.ComponentModel;

    /// <summary>
    /// Part of the <see cref="EndpointFluorescenceView"/> class.
    /// </summary>
    public partial class EndpointFluorescenceView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Initialize the Component.
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(EndpointFluorescenceView));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            LookAndFeel.SkinName = "CUI 30";
            LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "EndpointFluorescenceView";
            this.ResumeLayout(false);
        }
    }
}
