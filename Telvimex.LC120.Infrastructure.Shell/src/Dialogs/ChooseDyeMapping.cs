/*
 * Builds the dye mapping dialog in code. The constructor copies the available dyes into an array
 * and fills a drop-down with their names in the same order, so a combo index is also an index into
 * the array. ChosenDye reads the selection back after the dialog has closed.
 */
namespace Telvimex.LC120.Infrastructure.Shell.Dialogs
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using Telvimex.LC120.Infrastructure.Interface.DomainModel;

    /// <summary>
    /// Asks which of the program's dyes a dye of an imported file stands for; ChosenDye is the
    /// chosen dye, null when the user cancels.
    /// </summary>
    public class ChooseDyeMapping : XtraForm
    {
        private readonly ComboBox dyeComboBox = new ComboBox();
        /// <summary>
        /// Same order as the combo items; ChosenDye relies on this to map the selected index back
        /// to a category.
        /// </summary>
        private readonly DimCategory[] dyes;

        public ChooseDyeMapping(string storedDyeId, IEnumerable<DimCategory> availableDyes)
        {
            this.dyes = availableDyes.ToArray();
            this.Text = "Dye mapping";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(380, 130);

            LabelControl question = new LabelControl();
            // Vertical auto-size lets the question grow in height when the file's dye id is long.
            question.AutoSizeMode = LabelAutoSizeMode.Vertical;
            question.Text = string.Format(CultureInfo.CurrentCulture, "The file uses the dye \"{0}\", which is not known. Choose the dye it stands for:", storedDyeId);
            question.SetBounds(12, 12, 356, 36);

            // DropDownList blocks typing, so the selection is one of the listed names or nothing.
            this.dyeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.dyeComboBox.Items.AddRange(this.dyes.Select(d => (object)d.Name).ToArray());
            // With no dyes nothing is selected, SelectedIndex stays -1, and ChosenDye is null even
            // after OK.
            if (this.dyes.Length > 0)
            {
                this.dyeComboBox.SelectedIndex = 0;
            }
            this.dyeComboBox.SetBounds(12, 56, 356, 21);

            SimpleButton okButton = new SimpleButton();
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.SetBounds(212, 94, 75, 25);
            SimpleButton cancelButton = new SimpleButton();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(293, 94, 75, 25);

            this.Controls.AddRange(new Control[] { question, this.dyeComboBox, okButton, cancelButton });
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
        }

        public DimCategory ChosenDye
        {
            get
            {
                // E.g. dyes [FAM, VIC, HEX] with the second item picked gives index 1 and returns
                // VIC; Cancel, or any other close than OK, gives null.
                return this.DialogResult == DialogResult.OK && this.dyeComboBox.SelectedIndex >= 0 ? this.dyes[this.dyeComboBox.SelectedIndex] : null;
            }
        }
    }
}
