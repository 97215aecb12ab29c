/*
 * Defines an Entity Framework entity for the PCRModel FactAnalysisParameter type. It holds a Guid
 * key, an optional string Value, an optional DimAnalysis Guid and two references to DimCategory
 * entities. Each scalar setter reports its change to the EntityObject base so the object context's
 * change tracker records it. The navigation properties read and write through the relationship
 * manager, keyed by relationship name. Instances come from the static factory, which sets only the
 * key.
 */
namespace Telvimex.LC120.Infrastructure.Interface.DomainModel {
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Serializable permits binary serialization. IsReference=true makes the data-contract
    /// serializer write a shared object once and refer back to it, so an entity reached through
    /// several relationships or a cycle is not duplicated.
    /// </summary>
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="FactAnalysisParameter")]
    public class FactAnalysisParameter : EntityObject {
        /// <summary>
        /// Only the key is required by the model, so the factory sets ID and leaves Value,
        /// DimAnalysis and both category references null. Later assignments go through the tracked
        /// setters.
        /// </summary>
        public static FactAnalysisParameter CreateFactAnalysisParameter(global::System.Guid id) {
            FactAnalysisParameter factAnalysisParameter = new FactAnalysisParameter();
            factAnalysisParameter.ID = id;
            return factAnalysisParameter;
        }

        private global::System.Guid _ID;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid ID {
            get {
                return _ID;
            }
            set {
                // The equality check skips both notifications when the current Guid is assigned
                // again, so assigning the same ID twice reports a change only the first time. The
                // other setters here report even unchanged assignments.
                if ((_ID != value)) {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }

        private global::System.String _Value;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Value {
            get {
                return _Value;
            }
            set {
                ReportPropertyChanging("Value");
                // The true argument marks the value as nullable, so null is stored instead of
                // being rejected.
                _Value = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Value");
            }
        }

        /// <summary>
        /// A plain nullable Guid column. Nothing in this class ties it to DimCategory or
        /// DimCategory1, so setting it neither loads nor changes either related entity.
        /// </summary>
        private Nullable<global::System.Guid> _DimAnalysis;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Guid> DimAnalysis {
            get {
                return _DimAnalysis;
            }
            set {
                ReportPropertyChanging("DimAnalysis");
                _DimAnalysis = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DimAnalysis");
            }
        }

        /// <summary>
        /// XmlIgnore and SoapIgnore keep this property out of XML and SOAP output, while DataMember
        /// keeps it in data-contract output. It resolves through the relationship named
        /// FK_FactAnalysisParameter_DimAnalysis, so keep that string paired with this property when
        /// editing.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactAnalysisParameter_DimAnalysis", "DimCategory")]
        public DimCategory DimCategory {
            get {
                // Returns what the reference currently holds, which is null when no category is
                // related or none is loaded. Use DimCategoryReference to check IsLoaded or to call
                // Load.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_FactAnalysisParameter_DimAnalysis", "DimCategory").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_FactAnalysisParameter_DimAnalysis", "DimCategory").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DimCategory> DimCategoryReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_FactAnalysisParameter_DimAnalysis", "DimCategory");
            }
            set {
                // A null assignment is ignored, so this setter cannot detach the relationship; set
                // DimCategory to null to clear it.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimCategory>("PCRModel.FK_FactAnalysisParameter_DimAnalysis", "DimCategory", value);
                }
            }
        }

        /// <summary>
        /// Targets the same DimCategory type as DimCategory but through
        /// FK_FactAnalysisParameter_DimCategory, so the two properties can hold different
        /// categories for one parameter.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactAnalysisParameter_DimCategory", "DimCategory")]
        public DimCategory DimCategory1 {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_FactAnalysisParameter_DimCategory", "DimCategory").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_FactAnalysisParameter_DimCategory", "DimCategory").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DimCategory> DimCategory1Reference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_FactAnalysisParameter_DimCategory", "DimCategory");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimCategory>("PCRModel.FK_FactAnalysisParameter_DimCategory", "DimCategory", value);
                }
            }
        }
    }
}
