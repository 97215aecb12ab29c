/*
 * Defines the PCRModel entity FactMeltingFirstDerivativeValue, a single point holding an optional
 * YValue, an optional Temperature and an optional StepID, linked to one FactGraph. Setters send
 * every change through the EntityObject notifications so the object context records it. FactGraph
 * is reached through the relationship manager by the FactGraphFactMeltingFirstDerivativeValue
 * relationship. The factory sets only the Guid key.
 */
namespace Telvimex.LC120.Infrastructure.Interface.DomainModel {
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="FactMeltingFirstDerivativeValue")]
    public class FactMeltingFirstDerivativeValue : EntityObject {
        public static FactMeltingFirstDerivativeValue CreateFactMeltingFirstDerivativeValue(global::System.Guid id) {
            FactMeltingFirstDerivativeValue factMeltingFirstDerivativeValue = new FactMeltingFirstDerivativeValue();
            factMeltingFirstDerivativeValue.ID = id;
            return factMeltingFirstDerivativeValue;
        }

        private global::System.Guid _ID;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid ID {
            get {
                return _ID;
            }
            set {
                // Assigning the current ID again fires no notifications; other setters here always
                // report.
                if ((_ID != value)) {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// YValue and Temperature are both nullable, so a point may lack either coordinate.
        /// Arithmetic on double? gives null when either operand is null, so check HasValue before
        /// computing with them.
        /// </summary>
        private Nullable<global::System.Double> _YValue;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> YValue {
            get {
                return _YValue;
            }
            set {
                ReportPropertyChanging("YValue");
                _YValue = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("YValue");
            }
        }

        private Nullable<global::System.Double> _Temperature;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> Temperature {
            get {
                return _Temperature;
            }
            set {
                ReportPropertyChanging("Temperature");
                _Temperature = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Temperature");
            }
        }

        /// <summary>
        /// StepID is only a Guid column; no navigation property in this class resolves it to an
        /// entity.
        /// </summary>
        private Nullable<global::System.Guid> _StepID;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Guid> StepID {
            get {
                return _StepID;
            }
            set {
                ReportPropertyChanging("StepID");
                _StepID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("StepID");
            }
        }

        /// <summary>
        /// Excluded from XML and SOAP serialization but kept for data contracts, so a graph and its
        /// points serialize together under IsReference=true without repeating the graph.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FactGraphFactMeltingFirstDerivativeValue", "FactGraph")]
        public FactGraph FactGraph {
            get {
                // Null when no graph is related or it has not been loaded; FactGraphReference
                // exposes Load and IsLoaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<FactGraph>("PCRModel.FactGraphFactMeltingFirstDerivativeValue", "FactGraph").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<FactGraph>("PCRModel.FactGraphFactMeltingFirstDerivativeValue", "FactGraph").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<FactGraph> FactGraphReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<FactGraph>("PCRModel.FactGraphFactMeltingFirstDerivativeValue", "FactGraph");
            }
            set {
                // A null assignment is ignored and leaves the existing reference in place.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<FactGraph>("PCRModel.FactGraphFactMeltingFirstDerivativeValue", "FactGraph", value);
                }
            }
        }
    }
}
