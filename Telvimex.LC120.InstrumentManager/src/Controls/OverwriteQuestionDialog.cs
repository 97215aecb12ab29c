namespace Telvimex.LC120.InstrumentManager.Controls {
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    using Telvimex.LC120.InstrumentManager.Properties;

    /// <summary>
    /// A form for asking the user to overwrite data, when importing experiments.
    /// </summary>
    public partial class OverwriteQuestionDialog : DevExpress.XtraEditors.XtraForm {

        /// <summary>
        /// Initializes a new instance of the <see cref="OverwriteQuestionDialog"/> class.
        /// </summary>
        /// <param name="experimentName">
        /// The name of the experiment being imported.
        /// </param>
        public OverwriteQuestionDialog(string experimentName) {
            // Checked before InitializeComponent so a null name fails fast instead of formatting
            // an empty question.
            if (experimentName == null) {
                throw new ArgumentNullException("experimentName");
            }
            InitializeComponent();
            // The warning icon is set in code rather than from the form resources, so it follows
            // the system's icon.
            this.warningPictureBox.Image = SystemIcons.Warning.ToBitmap();
            this.overwriteQuestionLabelControl.Text = string.Format(
                CultureInfo.CurrentCulture,
                Resources.OverwriteQuestionMessageFormat,
                experimentName);
        }

        /// <summary>
        /// Closes the form when any button is clicked
        /// </summary>
        /// <param name="sender">The clicked button</param>
        /// <param name="e">The event arguments</param>
        private void ButtonClick(object sender, EventArgs e) {
            // Each button carries its own DialogResult (Yes, No, or OK for overwrite all), so
            // closing here leaves that result for ShowDialog to return.
            this.Close();
        }
    }
}
