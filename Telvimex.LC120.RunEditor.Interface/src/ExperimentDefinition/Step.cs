namespace Telvimex.LC120.RunEditor.Interface.ExperimentDefinition
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Xml.Serialization;
    using Telvimex.LC120.Infrastructure.Interface.Constants;

    /// <summary>
    /// Step with duration and temperature information
    /// </summary>
    /// <remarks>
    /// Time unit is seconds, temperarue unit is degree C, gradient difference or ramp rate is degree C per second.
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Step : INotifyPropertyChanged, ICloneable
    {
        private decimal acquisitionIntervalField;
        private AcquisitionMode acquisitionModeField;
        private decimal delayField;
        private decimal durationField;
        private decimal gradientTempFirstColumnField;
        private decimal gradientTempLastColumnLastField;
        private decimal landingTemperatureField;
        private decimal rampRateField;
        private decimal targetTemperatureField;
        private decimal temperatureChangeField = 1;
        private StepMode stepMode;

        /// <summary>
        /// Constructor to create a segment
        /// </summary>
        public Step()
            : base()
        {
        }


        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occured if a property has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// invokes the PropertyChanged event.
        /// </summary>
        /// <param name="e">Argument of the changed event.</param>
        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
        #endregion

        /// <summary>
        ///<c>AcquisitionInterval</c> represents the integration time during the read event in seconds.
        /// </summary>
        public decimal AcquisitionInterval
        {
            get
            {
                return this.acquisitionIntervalField;
            }
            set
            {
                this.acquisitionIntervalField = value;
                OnPropertyChanged(new PropertyChangedEventArgs("AcquisitionInterval"));
            }
        }

        /// <summary>
        /// <c>AcquisitionMode</c> can take the  values  <c>None</c>, <c>AcquisitionEnd</c>, 
        /// <c>EveryStep</c>, <c>EveryIteration</c>.   
        /// </summary>
        public AcquisitionMode AcquisitionMode
        {
            get
            {
                return this.acquisitionModeField;
            }
            set
            {
                this.acquisitionModeField = value;
                OnPropertyChanged(new PropertyChangedEventArgs("AcquisitionModeEnum"));
            }
        }

        /// <summary>
        ///  <c>AcquisitionModeIndex</c> represents the integer value of the acquisitionModeField in order to serialize correctly.
        /// </summary>
        [XmlIgnore()]
        public int AcquisitionModeIndex
        {
            get
            {
                return (int)this.acquisitionModeField;
            }
            set
            {
                this.acquisitionModeField = (AcquisitionMode)value;
                OnPropertyChanged(new PropertyChangedEventArgs("AcquisitionMode"));
            }
        }

        /// <summary>
        /// <c>Delay</c> only used in TouchDown mode and is the number of cycles the touch down 
        /// measurement takes before temperature goes to landing temperature.
        /// </summary>
        [XmlIgnore()]
        public decimal Delay
        {
            get
            {
                return this.delayField;
            }
            set
            {
                this.delayField = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Delay"));
            }
        }

        /// <summary>
        /// <c>Duration</c> is the time the system stays in the step and ignores 
        /// Duration in touch down and gradient mode.
        /// </summary>
        public decimal Duration
        {
            get
            {
                return this.durationField;
            }
            set
            {
                this.durationField = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Duration"));
            }
        }

        /// <summary>
        /// <c>GradientTempFirstColumn</c> defines the temperature that shall be used for the first
        /// column of the gradient.
        /// </summary>
        [XmlIgnore()]
        public decimal GradientTempFirstColumn
        {
            get
            {
                return this.gradientTempFirstColumnField;
            }
            set
            {
                this.gradientTempFirstColumnField = value;
                OnPropertyChanged(new PropertyChangedEventArgs("GradientTempFirstColumn"));
            }
        }

        /// <summary>
        /// <c>GradientTempLastColumn</c> defines the temperature that shall be used for the last column of the gradient.
        /// </summary>
        [XmlIgnore()]
        public decimal GradientTempLastColumn
        {
            get
            {
                return this.gradientTempLastColumnLastField;
            }
            set
            {
                this.gradientTempLastColumnLastField = value;
                OnPropertyChanged(new PropertyChangedEventArgs("GradientTempLastColumn"));
            }
        }

        /// <summary>
        /// <c>LandingTemperature</c> defines the temperature after a touch down process.
        /// </summary>
        [XmlIgnore()]
        public decimal LandingTemperature
        {
            get
            {
                return this.landingTemperatureField;
            }
            set
            {
                this.landingTemperatureField = value;
                OnPropertyChanged(new PropertyChangedEventArgs("LandingTemperature"));
            }
        }

        /// <summary>
        /// <c>RampRate</c> defines the cycling speed in degree Celsius per second.
        /// </summary>
        public decimal RampRate
        {
            get
            {
                return this.rampRateField;
            }
            set
            {
                this.rampRateField = value;
                OnPropertyChanged(new PropertyChangedEventArgs("RampRate"));
            }
        }

        /// <summary>
        /// <c>TargetTemperature</c> defines the temperature in degree Celsius that shall be reached by 
        /// temperature ramp or TOUCH DOWN skip/jump.
        /// </summary>
        public decimal TargetTemperature
        {
            get
            {
                return this.targetTemperatureField;
            }
            set
            {
                this.targetTemperatureField = value;
                OnPropertyChanged(new PropertyChangedEventArgs("TargetTemperature"));
            }
        }

        /// <summary>
        /// <c>TemperatureChange</c> is change of temperature in Celsius of TOUCH DOWN method.
        /// </summary>
        [XmlIgnore()]
        public decimal TemperatureChange
        {
            get
            {
                return this.temperatureChangeField;
            }
            set
            {
                this.temperatureChangeField = value;
                OnPropertyChanged(new PropertyChangedEventArgs("TemperatureChange"));
            }
        }

        /// <summary>
        /// <c>TemperatureDescription</c> gives a readable string to represent the given temperature.
        /// </summary>
        [XmlIgnore]
        public string TemperatureDescription
        {
            get
            {
                string sDescription;
                if (this.stepMode == StepMode.Gradient)
                {
                    sDescription = string.Format("GR {0}°C-{1}°C for {2} s",
                                                 gradientTempFirstColumnField.ToString(CultureInfo.InvariantCulture),
                                                 gradientTempLastColumnLastField.ToString(CultureInfo.InvariantCulture),
                                                 this.durationField.ToString(CultureInfo.InvariantCulture));
                }
                else if (this.stepMode == StepMode.TouchDown)
                {
                    sDescription = string.Format("TD {0}°C, {1} Cyc -> {2}°C ({3}{4}°C)",
                                                 targetTemperatureField.ToString(CultureInfo.InvariantCulture),
                                                 this.delayField.ToString(CultureInfo.InvariantCulture),
                                                 this.landingTemperatureField.ToString(CultureInfo.InvariantCulture),
                                                 (this.targetTemperatureField > this.landingTemperatureField) ? "-" : string.Empty,
                                                 this.temperatureChangeField.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    sDescription = string.Format("{0}°C for {1} s", targetTemperatureField.ToString(CultureInfo.InvariantCulture),
                                                 this.durationField.ToString(CultureInfo.InvariantCulture));
                }

                return sDescription;
            }
        }

        /// <summary>
        ///  <c>StepModeIndex</c> represents the integer value of the stepMode in order to serialize it correctly.
        /// </summary>
        [XmlIgnore()]
        public int StepModeIndex
        {
            get
            {
                return (int)this.stepMode;
            }
            set
            {
                this.stepMode = (StepMode)value;
                OnPropertyChanged(new PropertyChangedEventArgs("StepMode"));
            }
        }

        /// <summary>
        /// <c>StepMode</c> defines different types Standard, Gradient and Touch Down.
        /// </summary>
        [XmlIgnore()]
        public StepMode StepMode
        {
            get
            {
                return this.stepMode;
            }
            set
            {
                this.stepMode = value;
                 OnPropertyChanged(new PropertyChangedEventArgs("StepMode"));
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Return copy of Step-object
        /// </summary>
        /// <returns>Copy of the step.</returns>
        public object Clone()
        {
            return new Step
            {
                AcquisitionInterval = this.acquisitionIntervalField,
                AcquisitionMode = this.acquisitionModeField,
                Delay = this.delayField,
                Duration = this.durationField,
                GradientTempFirstColumn = this.gradientTempFirstColumnField,
                GradientTempLastColumn = this.gradientTempLastColumnLastField,
                LandingTemperature = this.landingTemperatureField,
                RampRate = this.rampRateField,
                TargetTemperature = this.targetTemperatureField,
                TemperatureChange = this.temperatureChangeField,
                StepModeIndex = this.StepModeIndex
            };
        }
        #endregion ICloneable Members
    }
}
