namespace Telvimex.LC120.Infrastructure.Common.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Controls;
    using Interface.DomainModel;

    /// <summary>
    /// Model dialog box to pick a melt step from of a collection of melt steps.
    /// </summary>
    public partial class MeltingPickerForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MeltingPickerForm" /> class.
        /// </summary>
        /// <param name="meltingSteps">The collection of melt steps to pick from.</param>
        public MeltingPickerForm(IEnumerable<Step> meltingSteps)
        {
            this.InitializeComponent();

            // Each item stores the Step itself as its value and shows the thermal program name as
            // its caption. This lets SelectedMeltingStep return the Step straight from EditValue.
            this.meltingsRadioGroup.Properties.Items.AddRange(
                meltingSteps.Select(m => new RadioGroupItem(m, m.ThermalProgram.Name)).ToArray());
            // The first step is preselected, so a non-empty list always has a step chosen without
            // any user action.
            this.meltingsRadioGroup.SelectedIndex = 0;
        }

        /// <summary>
        /// Gets or sets a text describing the the dialog task.
        /// </summary>
        public string MeltingSelectionText
        {
            get { return this.meltingSelectionLabelControl.Text; }
            set { this.meltingSelectionLabelControl.Text = value; }
        }

        /// <summary>
        /// Gets the selected step.
        /// </summary>
        public Step SelectedMeltingStep
        {
            // This returns one of the Step objects passed to the constructor, taken from the
            // checked radio item.
            get { return (Step)this.meltingsRadioGroup.EditValue; }
        }

        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Handles the Click event of the cancelButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
