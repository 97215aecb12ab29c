namespace Telvimex.LC120.RunEditor.Interface.ExperimentDefinition
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    public class Channel : INotifyPropertyChanged, ICloneable
    {
        private int filterPositionField;
        private double integrationTimeField;
        private double maxIntegrationTimeField;
        private double meltFactorField;
        private string nameField;
        private double quantFactorField;
        private string waveLengthField;
        private bool isRunCalibrator;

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

        /// <remarks/>
        public int FilterPosition
        {
            get
            {
                return this.filterPositionField;
            }
            set
            {
                this.filterPositionField = value;
                OnPropertyChanged(new PropertyChangedEventArgs("FilterPosition"));
            }
        }

        /// <remarks/>
        public double IntegrationTime
        {
            get
            {
                return this.integrationTimeField;
            }
            set
            {
                this.integrationTimeField = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IntegrationTime"));
            }
        }

        /// <remarks/>
        public double MaxIntegrationTime
        {
            get
            {
                return this.maxIntegrationTimeField;
            }
            set
            {
                this.maxIntegrationTimeField = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MaxIntegrationTime"));
            }
        }

        /// <remarks/>
        public double MeltFactor
        {
            get
            {
                return this.meltFactorField;
            }
            set
            {
                this.meltFactorField = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MeltFactor"));
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Name"));
            }
        }

        /// <remarks/>
        public double QuantFactor
        {
            get
            {
                return this.quantFactorField;
            }
            set
            {
                this.quantFactorField = value;
                OnPropertyChanged(new PropertyChangedEventArgs("QuantFactor"));
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string WaveLength
        {
            get
            {
                return this.waveLengthField;
            }
            set
            {
                this.waveLengthField = value;
                OnPropertyChanged(new PropertyChangedEventArgs("WaveLength"));
            }
        }

        /// <summary>
        /// <c>isRunCalibrator</c> is an indicator if the channel is used as calibrator.
        /// </summary>
        [XmlAttribute]
        public bool IsRunCalibrator
        {
            get
            {
                return isRunCalibrator;
            }
            set
            {
                isRunCalibrator = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsRunCalibrator"));
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Returns a copy of the channel entity.
        /// </summary>
        /// <returns>The copy of the channel entity.</returns>
        public Object Clone()
        {
            return new Channel { 
                FilterPosition = filterPositionField, 
                    IntegrationTime = integrationTimeField, 
                    MaxIntegrationTime = maxIntegrationTimeField, 
                    MeltFactor = this.MeltFactor, 
                    Name = nameField, 
                    QuantFactor = this.QuantFactor, 
                    WaveLength = this.WaveLength, 
                    IsRunCalibrator = this.IsRunCalibrator
            };
        }
        #endregion ICloneable Members
    }
}
