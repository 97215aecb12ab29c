/*
 * Holds one axis's scaling state: the mode, the chosen minimum and maximum as decimals for the
 * spin edits, and the axis's original bounds as doubles. Every setter stores its value and then
 * raises PropertyChanged with a property name, which is how the options control and its bindings
 * learn of changes. Clone copies all five values into a new object.
 */
using System.ComponentModel;

namespace Telvimex.LC120.ControlKit.Charts
{
    public enum ScalingMode
    {
        Automatic,
        Manual
    }

    public class AxisScalingOptionsDataSource : INotifyPropertyChanged, System.ICloneable
    {
        private ScalingMode scalingMode;

        public ScalingMode ScalingMode
        {
            get { return scalingMode; }
            set
            {
                scalingMode = value;
                OnPropertyChanged("ScalingMode");
            }
        }

        /// <summary>
        /// Exposes the mode as an int for the radio group binding. It raises "ScalingMode" rather
        /// than its own name, so the options control's handler, which switches on "ScalingMode",
        /// enables or disables the spin edits when the radio choice changes. The cast does no range
        /// check.
        /// </summary>
        public int ScalingModeIndex
        {
            get { return (int) scalingMode; }
            set
            {
                scalingMode = (ScalingMode) value;
                OnPropertyChanged("ScalingMode");
            }
        }

        private decimal minimum;

        public decimal Minimum
        {
            get { return minimum; }
            set
            {
                minimum = value;
                OnPropertyChanged("Minimum");
            }
        }


        private double originalMinimum;

        public double OriginalMinimum
        {
            get { return originalMinimum; }
            set
            {
                originalMinimum = value;
                OnPropertyChanged("OriginalMinimum");
            }
        }

        private decimal maximum;

        public decimal Maximum
        {
            get { return maximum; }
            set
            {
                maximum = value;
                OnPropertyChanged("Maximum");
            }
        }

        private double originalMaximum;

        public double OriginalMaximum
        {
            get { return originalMaximum; }
            set
            {
                originalMaximum = value;
                OnPropertyChanged("OriginalMaximum");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null check skips raising the event when nobody has subscribed, as on a freshly
        /// cloned object.
        /// </summary>
        protected void OnPropertyChanged(string e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(e));
        }

        /// <summary>
        /// The initializer goes through the setters and raises events, but the new object has no
        /// subscribers yet, so nothing reacts to them.
        /// </summary>
        public object Clone()
        {
            return new AxisScalingOptionsDataSource {ScalingMode = this.ScalingMode, Maximum = this.Maximum, Minimum = this.Minimum, OriginalMaximum = this.OriginalMaximum, OriginalMinimum = this.OriginalMinimum};
        }
    }
}
