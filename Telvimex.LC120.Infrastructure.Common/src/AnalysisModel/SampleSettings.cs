using Telvimex.LC120.Infrastructure.Common.DataModel;
using System;
using System.ComponentModel;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel
{
    /// <summary>
    /// Bundles the settings of a sample.
    /// </summary>
    public class SampleSettings : NotificationObject, ICloneable
    {
        /// <summary>
        /// Stores if the sample is removed
        /// </summary>
        private bool removed;
        /// <summary>
        /// Stores the name of the sample
        /// </summary>
        private string sampleName;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is removed (excluded).
        /// </summary>
        /// <value><c>true</c> if removed; otherwise, <c>false</c>.</value>
        public bool Removed
        {
            get { return removed; }
            set
            {
                // Only real changes raise PropertyChanged. SampleName compares strings by value,
                // so an equal string from another instance is silent.
                if (value != removed)
                {
                    removed = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Removed"));
                }
            }
        }

        /// <summary>
        /// Gets the sample name.
        /// </summary>
        /// <value>The name of the sample.</value>
        public string SampleName
        {
            get { return sampleName; }
            set
            {
                if (value != sampleName)
                {
                    sampleName = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("SampleName"));
                }
            }
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>returns a new instance of the sample setting</returns>
        public virtual object Clone()
        {
            // The instance is created through the virtual CreateNewInstance, so a subclass gets
            // its own type. A subclass that does not override CreateNewInstance gets a plain
            // SampleSettings here, and casting the result to the subclass fails.
            SampleSettings cloned = (SampleSettings)this.CreateNewInstance();
            
            // Only Removed and SampleName are copied here, through the setters, so the new
            // instance raises change events for values that differ from its defaults.
            cloned.Removed = this.Removed;
            cloned.SampleName = this.SampleName;

            return cloned;
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <returns>the new instance</returns>
        protected virtual object CreateNewInstance()
        {
            return new SampleSettings(); 
        }
    }
}
