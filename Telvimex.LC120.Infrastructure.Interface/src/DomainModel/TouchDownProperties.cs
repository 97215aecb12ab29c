/*
 * Holds three doubles, TemperatureChange, SecondaryTargetTemperature and Delay, as an Entity
 * Framework complex type mapped to PCRModel's TouchDownProperties, marked serializable and
 * data-contract enabled. Each setter reports the change before and after storing the value, so the
 * owning entity's change tracking sees the property name. Each setter also passes the value
 * through StructuralObject.SetValidValue before storing it. The factory builds an instance through
 * those same setters.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

// Disable compiler warning CS1591
#pragma warning disable 1591

namespace Telvimex.LC120.Infrastructure.Interface.DomainModel
{
    /// <summary>
    /// No Metadata Documentation available. 
    /// </summary>
    [EdmComplexTypeAttribute(NamespaceName = @"PCRModel", Name = @"TouchDownProperties")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public class TouchDownProperties : ComplexObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new TouchDownProperties object.
        /// </summary>
        public static TouchDownProperties CreateTouchDownProperties(global::System.Double temperatureChange, global::System.Double secondaryTargetTemperature, global::System.Double delay)
        {
            // Values go through the public setters rather than the fields, so creation uses the
            // same change reporting as later edits.
            TouchDownProperties touchDownProperties = new TouchDownProperties();
            touchDownProperties.TemperatureChange = temperatureChange;
            touchDownProperties.SecondaryTargetTemperature = secondaryTargetTemperature;
            touchDownProperties.Delay = delay;
            return touchDownProperties;
        }

        #endregion
        #region Simple Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public double TemperatureChange
        {
            get
            {
                return _TemperatureChange;
            }
            set
            {
                // ReportPropertyChanging must come before the field write and
                // ReportPropertyChanged after it, so the owning entity can record the old value
                // and then the new one.
                ReportPropertyChanging("TemperatureChange");
                _TemperatureChange = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TemperatureChange");
            }
        }
        /// <summary>
        /// Backing field; writing it directly would skip change reporting.
        /// </summary>
        private global::System.Double _TemperatureChange;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public double SecondaryTargetTemperature
        {
            get
            {
                return _SecondaryTargetTemperature;
            }
            set
            {
                ReportPropertyChanging("SecondaryTargetTemperature");
                // Same changing/changed bracket as TemperatureChange; the string must match the
                // property name for tracking to find it.
                _SecondaryTargetTemperature = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SecondaryTargetTemperature");
            }
        }
        private global::System.Double _SecondaryTargetTemperature;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public double Delay
        {
            get
            {
                return _Delay;
            }
            set
            {
                ReportPropertyChanging("Delay");
                // Same bracket again, under this property's own name.
                _Delay = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Delay");
            }
        }
        private global::System.Double _Delay;
        
        #endregion
    
    }
}
