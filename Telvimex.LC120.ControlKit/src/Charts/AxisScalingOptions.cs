/*
 * A user control that edits one axis's scaling: a radio group picks automatic or manual mode, and
 * two spin edits hold the minimum and maximum. SetDataSource binds all three editors to an
 * AxisScalingOptionsDataSource and subscribes to its change events. From then on, the handler
 * enables the spin edits only in manual mode and keeps the minimum no larger than the maximum.
 * SetDataSource has to run before anything else touches the settings, since the field is null
 * until then.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvimex.LC120.ControlKit.Charts
{
    public partial class AxisScalingOptions : DevExpress.XtraEditors.XtraUserControl
    {
        public AxisScalingOptions()
        {
            InitializeComponent();

            // Item values are the enum's integer values (Automatic 0, Manual 1) because the radio
            // group is bound to the integer ScalingModeIndex, not to the enum.
            rdGrpScalingMode.Properties.Items[0].Value = (int)ScalingMode.Automatic;
            rdGrpScalingMode.Properties.Items[1].Value = (int)ScalingMode.Manual;
        }

        private AxisScalingOptionsDataSource settings;

        public void SetDataSource(AxisScalingOptionsDataSource axisSettings)
        {
            settings = axisSettings;
            settings.PropertyChanged += SettingsOnPropertyChanged;

            // OnPropertyChanged pushes each edit into the data source at once, so the clamping in
            // SettingsOnPropertyChanged runs while the user types or spins. A second call would
            // add a second binding to the same EditValue properties, which WinForms rejects with
            // an exception.
            var bindingSource = new BindingSource();
            bindingSource.DataSource = axisSettings;
            spinEditMin.DataBindings.Add("EditValue", bindingSource, "Minimum", false, DataSourceUpdateMode.OnPropertyChanged);
            spinEditMax.DataBindings.Add("EditValue", bindingSource, "Maximum", false, DataSourceUpdateMode.OnPropertyChanged);
            rdGrpScalingMode.DataBindings.Add("EditValue", bindingSource, "ScalingModeIndex", false, DataSourceUpdateMode.OnPropertyChanged);

            UpdateSettingsControl();
        }

        public void SetMinMaxConstraintsAxisMin(decimal min, decimal max)
        {
            spinEditMin.Properties.MaxValue = max;
            spinEditMin.Properties.MinValue = min;
        }

        public void SetMinMaxConstraintsAxisMax(decimal min, decimal max)
        {
            spinEditMax.Properties.MaxValue = max;
            spinEditMax.Properties.MinValue = min;
        }

        private void SettingsOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            switch (propertyChangedEventArgs.PropertyName)
            {
                case "ScalingMode":
                    UpdateSettingsControl();
                    break;
                
                case "Minimum":
                   // The minimum is clamped rather than the edit rejected. With Maximum 10,
                   // entering 12 sets Minimum to 10. That assignment raises "Minimum" again, finds
                   // 10 equal to 10, and stops.
                   if (settings.Minimum > settings.Maximum)
                   {
                       settings.Minimum = settings.Maximum;
                   }
                    break;

                case "Maximum":
                    // Here the maximum yields instead: with Minimum 5, entering 3 as Maximum
                    // raises it back to 5.
                    if (settings.Minimum > settings.Maximum)
                    {
                        settings.Maximum = settings.Minimum;
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Reads settings, so it only runs from SetDataSource and the change handler, after the
        /// field is set. Any mode other than Automatic counts as manual.
        /// </summary>
        private void UpdateSettingsControl()
        {
            if (settings.ScalingMode == ScalingMode.Automatic)
            {
                SetScalingModeAutomatic();
            }
            else
            {
                SetScalingModeManual();
            }
        }

        private void SetScalingModeManual()
        {
            spinEditMax.Enabled = true;
            spinEditMin.Enabled = true;
        }

        private void SetScalingModeAutomatic()
        {
            spinEditMax.Enabled = false;
            spinEditMin.Enabled = false;
        }
    }
}
