/*
 * Extends FactRunEvent with a required integer Cycle for the PCRModel FactPcrEvent subtype,
 * inheriting the key, flags and relationships.
 */
namespace Telvimex.LC120.Infrastructure.Interface.DomainModel {
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="FactPcrEvent")]
    public class FactPcrEvent : FactRunEvent {
        /// <summary>
        /// Fills the inherited ID, AllWells and ProgramId together with Cycle. For example,
        /// CreateFactPcrEvent(id, false, 2, 30) yields ProgramId 2 and Cycle 30, with no run,
        /// categories or positions related yet.
        /// </summary>
        public static FactPcrEvent CreateFactPcrEvent(global::System.Guid id, global::System.Boolean allWells, global::System.Int32 programId, global::System.Int32 cycle) {
            FactPcrEvent factPcrEvent = new FactPcrEvent();
            factPcrEvent.ID = id;
            factPcrEvent.AllWells = allWells;
            factPcrEvent.ProgramId = programId;
            factPcrEvent.Cycle = cycle;
            return factPcrEvent;
        }

        private global::System.Int32 _Cycle;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 Cycle {
            get {
                return _Cycle;
            }
            set {
                // Cycle is non-nullable, and each assignment is reported as a change.
                ReportPropertyChanging("Cycle");
                _Cycle = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Cycle");
            }
        }
    }
}
