using System;
using System.Windows.Forms;

namespace Telvimex.LC120.Analysis.EndpointGenotyping.Controls
{
    /// <summary>
    /// Form to edit the Genotype Name.
    /// </summary>
    public partial class GenotypeEditor : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Gets or sets the text of the embedded TextEdit control.
        /// </summary>
        /// <value>The note text.</value>
        public string NoteText
        {
            get { return tbGenotypeName.Text; }
            set { tbGenotypeName.Text = value; }
        }

        /// <summary>
        /// Gets or sets the text that is displayed if the edit value is empty.
        /// </summary>
        /// <value>The null value prompt.</value>
        public string NullValuePrompt
        {
            get { return tbGenotypeName.Properties.NullValuePrompt; }
            set { tbGenotypeName.Properties.NullValuePrompt = value; }
        }

        /// <summary>
        /// Opens with initialText already in the box so the user edits the current name; MaxLength
        /// of 256 does not limit text set from code, so a longer initialText stays whole.
        /// </summary>
        public GenotypeEditor(string initialText)
        {
            InitializeComponent();
            tbGenotypeName.Text = initialText;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Shown"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // With an empty name the caret just goes to the box; otherwise Select makes it the
            // active control.
            if (string.IsNullOrEmpty(NoteText))
            {
                tbGenotypeName.Focus();
            }
            else
            {
                tbGenotypeName.Select();
            }
        }

        #region Events

        private void BtnOkClick(object sender, EventArgs e)
        {
            // Writes the box text back to itself; the caller reads NoteText after the dialog
            // returns OK.
            NoteText = tbGenotypeName.Text;
        }

        #endregion
    }
}
