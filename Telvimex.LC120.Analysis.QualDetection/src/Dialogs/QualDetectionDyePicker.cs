using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Telvimex.LC120.Analysis.QualDetection.Dialogs
{
    /// <summary>
    /// Asks, when a Qual Detection analysis is created on an experiment with several dyes, whether
    /// the wells of one dye are the internal control of the other dyes' wells in the same well
    /// (the default assignment), and which dye that is. Without it the internal controls are
    /// assigned per gene in the analysis settings.
    /// </summary>
    public class QualDetectionDyePicker : XtraForm
    {
        private CheckEdit useDefaultAssignmentCheckEdit;
        private RadioGroup dyesRadioGroup;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;

        /// <summary>
        /// Initializes a new instance of the <see cref="QualDetectionDyePicker"/> class.
        /// </summary>
        /// <param name="dyes">The dyes of the experiment, ordered by wave length.</param>
        public QualDetectionDyePicker(string[] dyes)
        {
            if (dyes == null)
            {
                throw new ArgumentNullException("dyes");
            }

            this.InitializeComponent();

            this.dyesRadioGroup.Properties.Items.AddRange(dyes.Select(d => new RadioGroupItem(d, d)).ToArray());
            this.dyesRadioGroup.SelectedIndex = 0;
        }

        /// <summary>
        /// Gets a value indicating whether the wells of the selected dye are the internal controls.
        /// </summary>
        public bool UseDefaultAssignment
        {
            get { return this.useDefaultAssignmentCheckEdit.Checked; }
        }

        /// <summary>
        /// Gets the dye of the internal controls.
        /// </summary>
        public string SelectedDye
        {
            get { return (string)this.dyesRadioGroup.EditValue; }
        }

        private void UseDefaultAssignmentCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.dyesRadioGroup.Enabled = this.useDefaultAssignmentCheckEdit.Checked;
        }

        private void InitializeComponent()
        {
            this.useDefaultAssignmentCheckEdit = new CheckEdit();
            this.dyesRadioGroup = new RadioGroup();
            this.btnOk = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            // 
            // useDefaultAssignmentCheckEdit
            // 
            this.useDefaultAssignmentCheckEdit.Location = new System.Drawing.Point(12, 12);
            this.useDefaultAssignmentCheckEdit.Name = "useDefaultAssignmentCheckEdit";
            this.useDefaultAssignmentCheckEdit.Properties.Caption = "The wells of this dye are the internal control of their well:";
            this.useDefaultAssignmentCheckEdit.Size = new System.Drawing.Size(330, 19);
            this.useDefaultAssignmentCheckEdit.Checked = true;
            this.useDefaultAssignmentCheckEdit.CheckedChanged += new EventHandler(this.UseDefaultAssignmentCheckEdit_CheckedChanged);
            // 
            // dyesRadioGroup
            // 
            this.dyesRadioGroup.Location = new System.Drawing.Point(12, 40);
            this.dyesRadioGroup.Name = "dyesRadioGroup";
            this.dyesRadioGroup.Size = new System.Drawing.Size(330, 110);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(186, 162);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(267, 162);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            // 
            // QualDetectionDyePicker
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(354, 197);
            this.Controls.Add(this.useDefaultAssignmentCheckEdit);
            this.Controls.Add(this.dyesRadioGroup);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QualDetectionDyePicker";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Internal Control Dye";
            this.ResumeLayout(false);
        }
    }
}
