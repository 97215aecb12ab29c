/*
 * Extends FactRunEvent with a required Temperature for the PCRModel FactMeltingEvent subtype. The
 * key, AllWells, ProgramId and all relationships come from the base class.
 */
namespace Telvimex.LC120.Infrastructure.Interface.DomainModel {
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="FactMeltingEvent")]
    public class FactMeltingEvent : FactRunEvent {
        /// <summary>
        /// Assigns the inherited required ID, AllWells and ProgramId as well as Temperature, so the
        /// new event has every non-nullable property set. The base factory is not called.
        /// </summary>
        public static FactMeltingEvent CreateFactMeltingEvent(global::System.Guid id, global::System.Boolean allWells, global::System.Int32 programId, global::System.Double temperature) {
            FactMeltingEvent factMeltingEvent = new FactMeltingEvent();
            factMeltingEvent.ID = id;
            factMeltingEvent.AllWells = allWells;
            factMeltingEvent.ProgramId = programId;
            factMeltingEvent.Temperature = temperature;
            return factMeltingEvent;
        }

        private global::System.Double _Temperature;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double Temperature {
            get {
                return _Temperature;
            }
            set {
                // Temperature is non-nullable in the model, and each assignment is reported as a
                // change even when it repeats the current value.
                ReportPropertyChanging("Temperature");
                _Temperature = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Temperature");
            }
        }
    }
}
