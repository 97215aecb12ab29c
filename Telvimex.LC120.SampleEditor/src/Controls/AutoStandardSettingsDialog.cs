/*
 * Collects the settings for an automatically generated standard dilution series in a modal dialog,
 * and the dialog itself then serves as those settings. GetParameter resets the editors to
 * defaults, picks which group panels to show for the selection type and dye count, stacks the
 * visible ones, and shows the dialog. On OK it returns the dialog, whose properties read the
 * controls' current state. Each group panel's Tag marks whether OrganizeEditors places it, so Tag
 * and Visible are always set together. The highest-concentration text is checked on Enter and on
 * losing focus, and a pending error keeps OK from closing the dialog.
 */
#pragma warning disable 1591
namespace Telvimex.LC120.SampleEditor.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;

    using Model;

    using SampleEditor.Bussiness_Model.AutoStandardCurve;

    public partial class AutoStandardSettingsDialog : XtraForm, IAutoStandardParameterProvider, IAutoStandardParameter
    {
        /// <summary>
        /// Group panels in the order they are stacked from top to bottom; OrganizeEditors lays them
        /// out by walking this array.
        /// </summary>
        private Control[] editors;

        public AutoStandardSettingsDialog()
        {
            InitializeComponent();
            editors = new Control[]
            {
                this.groupConcentration, 
                this.groupStartSerie, 
                this.groupReplicates, 
                this.groupOrientation,
                this.groupDye,
                this.groupOrientationInfo
            };
            // Fills in defaults, with no dyes and a single replicate choice of 1, so the controls
            // hold usable values before GetParameter fills them again.
            this.InitializeEditors(null, new[]{1}, AutoStandardSelectionType.Square);
            this.OrganizeEditors();
        }
        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.tbHighestConcentration.LostFocus += this.HighestConcentrationLostFocus;
            // btnOk has no DialogResult of its own in the designer, so only OkClicked can close
            // the dialog with OK.
            btnOk.Click += OkClicked;
            tbHighestConcentration.KeyPress+=HighestConcentrationKeyPress;
        }



        private void OkClicked(object sender, EventArgs e)
        {
          // An error left by the concentration checks keeps the dialog open until the user enters
          // a value that parses.
          if (dxErrorProvider.HasErrors)
          {
              return;
          }
          DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Places each panel whose Tag is null or true at x=10, starting at y=10 and moving down by
        /// the panel's height plus 7. For example, panels 60 and 45 high land at y=10 and y=77, and
        /// the next one at y=129. Panels whose Tag is false keep their old location. Passing true
        /// marks and shows every panel first.
        /// </summary>
        private void OrganizeEditors(bool forceAllVisible = false)
        {
            if (forceAllVisible)
            {
                foreach (var editor in this.editors)
                {
                    editor.Tag = true;
                    editor.Visible = true;
                }
            }
            var startX = 10;
            var startY = 10;
            foreach (var editor in this.editors)
            {
                if (editor.Tag == null || (bool)editor.Tag)
                {
                    editor.Location = new System.Drawing.Point(startX, startY);
                    startY += editor.Height + 7;
                }
            }
        }

        private void InitializeEditors(IEnumerable<IDye> dyes, IEnumerable<int> maxNumberOfReplicates, AutoStandardSelectionType selectionType)
        {
            // Defaults are a highest concentration of 1.000E+8, a dilution factor of 10 and a
            // series that starts high.
            this.tbHighestConcentration.Text = "1.000E+8";
            this.spinDilutionFactor.Text = "10";
            this.radioHighConcetration.Checked = true;

            this.cmbReplicates.Properties.Items.Clear();
            if (maxNumberOfReplicates != null && maxNumberOfReplicates.Any())
            {
                foreach (var count in maxNumberOfReplicates)
                {
                    this.cmbReplicates.Properties.Items.Add(count);
                }
                // The first entry is preselected, so ReplicatesPerDilution returns the first count
                // passed in unless the user changes it.
                this.cmbReplicates.SelectedIndex = 0;
            }
            this.radioLeftRight.Checked = true;
            // Vertical selections default to top-down; every other type, including Square,
            // defaults to left-right.
            if (selectionType == AutoStandardSelectionType.VLine || selectionType == AutoStandardSelectionType.VRectangle)
            {
                this.radioTopDown.Checked = true;
            }
            
            this.cmbDye.Properties.Items.Clear();
            if (dyes != null && dyes.Any())
            {
                foreach (var dye in dyes)
                {
                    this.cmbDye.Properties.Items.Add(dye);
                }
                // With a single dye the group stays hidden in GetParameter, yet this selection
                // still makes SelectedDye return that dye.
                this.cmbDye.SelectedItem = cmbDye.Properties.Items[0];
            }
            
        }

        private bool ValidateConcentration()
        {
            double conc = 1;
           // NumberStyles.Any with the invariant culture accepts exponents and a '.' decimal
           // point, so "2.5e7" passes.
           return  double.TryParse(this.tbHighestConcentration.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out conc);
        }

        private void HighestConcentrationKeyPress(object sender, KeyPressEventArgs e)
        {
           // Only the Enter key triggers the check; other keys pass through untouched.
           if (e.KeyChar=='\r')
            {
                // Clearing the error first means a corrected value removes an earlier error.
                this.dxErrorProvider.SetError(tbHighestConcentration, string.Empty);
                if (!ValidateConcentration())
                {
                    this.dxErrorProvider.SetError(tbHighestConcentration, AutoStandardResources.InvalidConcetrationValue);
                    return;
                }
                // Storing the parsed double lets the "0.000E+0" format show it again, so
                // "25000000" becomes "2.500E+7".
                tbHighestConcentration.EditValue = Convert.ToDouble(tbHighestConcentration.Text, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Runs the same check as the Enter-key handler when the field loses focus, so a value
        /// typed and then tabbed away from is checked too.
        /// </summary>
        private void HighestConcentrationLostFocus(object sender, EventArgs e)
        {
            this.dxErrorProvider.SetError(tbHighestConcentration, string.Empty);
            if (!ValidateConcentration())
            {
                this.dxErrorProvider.SetError(tbHighestConcentration, AutoStandardResources.InvalidConcetrationValue);
                return;
            }
            tbHighestConcentration.EditValue = Convert.ToDouble(tbHighestConcentration.Text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns this dialog as the parameter on OK and null on any other result; the caller
        /// reads the values from the returned object after the dialog closes.
        /// </summary>
        public IAutoStandardParameter GetParameter(AutoStandardSelectionType selectionType, IEnumerable<IDye> dyes, IEnumerable<int> maxReplicatesPerDilution)
        {
            IAutoStandardParameter parameter = null;
            this.InitializeEditors(dyes,maxReplicatesPerDilution,selectionType);

            // Concentration and start series are shown for every selection type; the other panels
            // start hidden and are switched on below.
            this.groupConcentration.Tag = true;
            this.groupConcentration.Visible = true;
            
            this.groupStartSerie.Tag = true;
            this.groupStartSerie.Visible = true;

            this.groupReplicates.Tag = false;
            this.groupReplicates.Visible = false;
         
            this.groupOrientation.Tag = false;
            this.groupOrientation.Visible = false;
            
            this.groupDye.Tag = false;
            this.groupDye.Visible = false;
            
            this.groupOrientationInfo.Visible = false;
            this.groupOrientationInfo.Tag = false;
            lblOrientationInfo.Text = string.Empty;
            
            // Lines get a replicate count, a square gets a chosen orientation, and rectangles only
            // get a fixed orientation note. Any other type shows just the two common groups.
            if (selectionType == AutoStandardSelectionType.VLine || selectionType == AutoStandardSelectionType.HLine)
            {
                this.groupReplicates.Visible = true;
                this.groupReplicates.Tag = true;
            }
            else if (selectionType == AutoStandardSelectionType.Square)
            {
                this.groupOrientation.Visible = true;
                this.groupOrientation.Tag = true;
            }
            else if (selectionType == AutoStandardSelectionType.VRectangle)
            {
                this.groupOrientationInfo.Visible = true;
                this.groupOrientationInfo.Tag = true;
                this.lblOrientationInfo.Text = AutoStandardResources.VerticalRectangleAutoStandardOrientationInfo;
            }
            else if (selectionType == AutoStandardSelectionType.HRectangle)
            {
                this.groupOrientationInfo.Visible = true;
                this.groupOrientationInfo.Tag = true;
                this.lblOrientationInfo.Text = AutoStandardResources.HorizontalRectangleAutoStandardOrientationInfo;
            }

            // The dye choice is offered only when more than one dye is given.
            if (dyes != null && dyes.Count() > 1)
            {
                this.groupDye.Tag = true;
                this.groupDye.Visible = true;
            }

            OrganizeEditors();

            if (this.ShowDialog() == DialogResult.OK)
            {
                parameter = this;
            }
            // Shows and places every panel again, so the next call starts from the full layout.
            this.OrganizeEditors(true);
            return parameter;
        }

        public double HighestConcetration
        {
            get
            {
                double result = 1;
                // Falls back to 1 when the text cannot be parsed, using the same parsing rules as
                // ValidateConcentration.
                if (!double.TryParse(this.tbHighestConcentration.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out result)) 
                {
                    result = 1;
                }
                return result;
            }
        }

        public double DilutionFactor
        {
            // The spin editor keeps this between 1.1 and 100 in steps of 0.1, and the text is
            // parsed with the current culture, as displayed.
            get { return Convert.ToDouble(this.spinDilutionFactor.Text, CultureInfo.CurrentCulture); }
        }

        public int ReplicatesPerDilution
        {
            // The cast relies on the combo items being the int counts added in InitializeEditors.
            get { return (int)this.cmbReplicates.SelectedItem; }
        }

        public AutoStandardSerieOrientation Orientation
        {
            get
            {
                var orientation = AutoStandardSerieOrientation.LeftRight;
                // Left-right unless top-down is checked; the two radios share radio group 2, so
                // only one of them is checked.
                if (this.radioTopDown.Checked)
                {
                    orientation = AutoStandardSerieOrientation.TopDown;
                }
              return orientation;  
            }
        }

        public bool StartsWithLowestConcentration
        {
            // The low and high radios share radio group 1, so false means the series starts at the
            // highest concentration.
            get { return this.radioLowConcetration.Checked; }
        }

        /// <summary>
        /// Null when the dye list given was null or empty.
        /// </summary>
        public IDye SelectedDye
        {
            get
            {
                IDye dye = null;
                if (cmbDye.SelectedItem != null)
                {
                    dye = (IDye)cmbDye.SelectedItem;
                }
                return dye;
            }
        }
    }
}
#pragma warning restore 1591
