using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Telvimex.DMCore.CUI;

namespace Telvimex.LC120.Analysis.EndpointGenotyping.Controls
{
    partial class CycleSelector
    {
        private IContainer components;
        private CUIStyleProvider cuiStyleProvider;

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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme1 = new Telvimex.DMCore.CUI.CUIColorScheme();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CycleSelector));
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme2 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.trackBarControl = new DevExpress.XtraEditors.TrackBarControl();
            this.lblCycles = new DevExpress.XtraEditors.LabelControl();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.lblCycleNr = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControl.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cuiStyleProvider
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.trackBarControl, cuiColorScheme1);
            // 
            // trackBarControl
            // 
            resources.ApplyResources(this.trackBarControl, "trackBarControl");
            this.trackBarControl.Name = "trackBarControl";
            this.trackBarControl.Properties.HighlightSelectedRange = false;
            this.trackBarControl.Properties.LookAndFeel.SkinName = "The Asphalt World";
            this.trackBarControl.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.trackBarControl.Properties.Maximum = 40;
            this.trackBarControl.Properties.Minimum = 1;
            this.trackBarControl.Properties.ShowValueToolTip = true;
            this.trackBarControl.Properties.TickFrequency = 5;
            this.trackBarControl.Value = 1;
            this.trackBarControl.EditValueChanged += new System.EventHandler(this.TrackBarControlEditValueChanged);
            // 
            // lblCycles
            // 
            resources.ApplyResources(this.lblCycles, "lblCycles");
            this.cuiStyleProvider.SetCUIColorScheme(this.lblCycles, cuiColorScheme2);
            this.lblCycles.Name = "lblCycles";
            // 
            // timer
            // 
            this.timer.Interval = 500;
            this.timer.Tick += new System.EventHandler(this.TimerTick);
            // 
            // lblCycleNr
            // 
            resources.ApplyResources(this.lblCycleNr, "lblCycleNr");
            this.cuiStyleProvider.SetCUIColorScheme(this.lblCycleNr, cuiColorScheme3);
            this.lblCycleNr.Name = "lblCycleNr";
            // 
            // $this
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.trackBarControl);
            this.Controls.Add(this.lblCycles);
            this.Controls.Add(this.lblCycleNr);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme4);
            this.DoubleBuffered = true;
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "CycleSelector";
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private TrackBarControl trackBarControl;
        private LabelControl lblCycles;
        private Timer timer;
        private LabelControl lblCycleNr;
    }
}
