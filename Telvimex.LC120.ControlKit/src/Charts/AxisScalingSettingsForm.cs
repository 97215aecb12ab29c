/*
 * A dialog that edits a ChartFX axis's scaling through a copy of the caller's settings. The
 * constructor clones the given settings, limits the spin edits using the original bounds, and
 * binds the options control to the copy, so edits touch only the copy. Apply and OK write the copy
 * to the axis and replace settings with a fresh clone. FormClosing then reports OK if either ran,
 * and Cancel otherwise.
 */
using System.Windows.Forms;
using ChartFX.WinForms;

namespace Telvimex.LC120.ControlKit.Charts
{
    public partial class AxisScalingSettingsForm : DevExpress.XtraEditors.XtraForm
    {
        public AxisScalingSettingsForm(Axis yChartAxis, AxisScalingOptionsDataSource currentOptions)
        {
            InitializeComponent();
            settings = currentOptions;
            settingsCopy = currentOptions.Clone() as AxisScalingOptionsDataSource;
            SetConstraints(settingsCopy);
            axisScalingOptions.SetDataSource(settingsCopy);
            yAxis = yChartAxis;
        }

        /// <summary>
        /// The minimum editor may range over the original bounds, and the maximum editor runs from
        /// the original minimum up to 999.999. Example: originals 0 and 100 give Min in [0, 100]
        /// and Max in [0, 999.999].
        /// </summary>
        private void SetConstraints(AxisScalingOptionsDataSource axisScalingOptionsDataSource)
        {
            axisScalingOptions.SetMinMaxConstraintsAxisMin((decimal)axisScalingOptionsDataSource.OriginalMinimum, 
                                                            (decimal)axisScalingOptionsDataSource.OriginalMaximum);
            axisScalingOptions.SetMinMaxConstraintsAxisMax((decimal)axisScalingOptionsDataSource.OriginalMinimum, (decimal)999.999);
        }

        private AxisScalingOptionsDataSource settings;
        private AxisScalingOptionsDataSource settingsCopy;

        /// <summary>
        /// Returns the object passed in until Apply or OK runs, and a new clone after that. Callers
        /// should read it after the dialog closes rather than keep the reference they passed in.
        /// </summary>
        public AxisScalingOptionsDataSource ScalingSettings
        {
            get { return settings; }
        }

        private void UpdateChartScalingOptions()
        {
            // In automatic mode the chosen limits are reset to the originals before cloning, so
            // the stored settings and the axis agree.
            if (settingsCopy.ScalingMode == ScalingMode.Automatic)
            {
                settingsCopy.Maximum = (decimal)settingsCopy.OriginalMaximum;
                settingsCopy.Minimum = (decimal) settingsCopy.OriginalMinimum;
            }

            // A clone is stored, so later edits in the still-open dialog do not reach the object
            // returned by ScalingSettings.
            settings = settingsCopy.Clone() as AxisScalingOptionsDataSource;

            if (settingsCopy.ScalingMode == ScalingMode.Automatic)
            {
                yAxis.Max = settings.OriginalMaximum;
                yAxis.Min = settings.OriginalMinimum;
                yAxis.AutoScale = true;
            }
            else
            {
                yAxis.Max = (double)settings.Maximum;
                yAxis.Min = (double)settings.Minimum;
            }
            // Remembered for FormClosing, which overwrites DialogResult. After Apply, closing with
            // Cancel or the title bar still yields OK.
            currentDialogResult = DialogResult.OK;
        }

        private void BtnOkClick(object sender, System.EventArgs e)
        {
            UpdateChartScalingOptions();
        }

        private void BtnApplyClick(object sender, System.EventArgs e)
        {
            UpdateChartScalingOptions();
        }

        private void AxisScalingSettingsFormFormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult = currentDialogResult;
        }

        /// <summary>
        /// Starts at Cancel, so a dialog closed without Apply or OK reports Cancel.
        /// </summary>
        private DialogResult currentDialogResult = DialogResult.Cancel;
        private Axis yAxis;
    }
}
