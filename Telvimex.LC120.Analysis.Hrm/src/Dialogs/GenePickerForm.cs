namespace Telvimex.LC120.Analysis.Hrm.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Controls;

    /// <summary>
    /// Modal dialog box to pick the gene (target) an HRM analysis analyses, from the genes of the
    /// experiment measured with an HRM dye.
    /// </summary>
    public partial class GenePickerForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenePickerForm" /> class.
        /// </summary>
        /// <param name="genes">The genes to pick from.</param>
        public GenePickerForm(IEnumerable<string> genes)
        {
            if (genes == null)
            {
                throw new ArgumentNullException("genes");
            }

            this.InitializeComponent();

            this.genesRadioGroup.Properties.Items.AddRange(genes.Select(g => new RadioGroupItem(g, g)).ToArray());
            // The first gene is preselected, so OK on a non-empty list always gives a gene.
            if (this.genesRadioGroup.Properties.Items.Count > 0)
            {
                this.genesRadioGroup.SelectedIndex = 0;
            }
            else
            {
                this.btnOk.Enabled = false;
            }
        }

        /// <summary>
        /// Gets the selected gene (null when there is none).
        /// </summary>
        public string Gene
        {
            get { return (string)this.genesRadioGroup.EditValue; }
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
