/*
 * Defines the PCRModel entity FactGeneRole, which joins one DimAnalysis and one DimGene under a
 * Guid key and carries two optional flags. Each scalar setter notifies the EntityObject base
 * before and after the change, so the object context tracks edits. The two navigation properties
 * go through the relationship manager by their FK_FactGeneRole_* relationship names. The static
 * factory sets only the key, leaving both flags null and both references empty until assigned.
 */
namespace Telvimex.LC120.Infrastructure.Interface.DomainModel {
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="FactGeneRole")]
    public class FactGeneRole : EntityObject {
        public static FactGeneRole CreateFactGeneRole(global::System.Guid id) {
            FactGeneRole factGeneRole = new FactGeneRole();
            factGeneRole.ID = id;
            return factGeneRole;
        }

        private global::System.Guid _ID;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid ID {
            get {
                return _ID;
            }
            set {
                // Reassigning the current ID is skipped, so no changing or changed notification
                // fires for it.
                if ((_ID != value)) {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// A three-valued flag: null means unset, which differs from false. A reader using
        /// GetValueOrDefault() treats an unset flag as false.
        /// </summary>
        private Nullable<global::System.Boolean> _IsReference;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> IsReference {
            get {
                return _IsReference;
            }
            set {
                // Unlike ID, this setter reports a change even when the same value is assigned
                // again.
                ReportPropertyChanging("IsReference");
                _IsReference = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsReference");
            }
        }

        /// <summary>
        /// The same null-versus-false distinction as IsReference applies here.
        /// </summary>
        private Nullable<global::System.Boolean> _IsExcludedFromAnalysis;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> IsExcludedFromAnalysis {
            get {
                return _IsExcludedFromAnalysis;
            }
            set {
                ReportPropertyChanging("IsExcludedFromAnalysis");
                _IsExcludedFromAnalysis = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsExcludedFromAnalysis");
            }
        }

        /// <summary>
        /// Hidden from XML and SOAP serializers but kept for data contracts. With IsReference=true
        /// on the class, an analysis shared by many roles is written once.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactGeneRole_DimAnalysis", "DimAnalysis")]
        public DimAnalysis DimAnalysis {
            get {
                // Null when no analysis is related or it has not been loaded; DimAnalysisReference
                // gives access to Load and IsLoaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimAnalysis>("PCRModel.FK_FactGeneRole_DimAnalysis", "DimAnalysis").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimAnalysis>("PCRModel.FK_FactGeneRole_DimAnalysis", "DimAnalysis").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DimAnalysis> DimAnalysisReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimAnalysis>("PCRModel.FK_FactGeneRole_DimAnalysis", "DimAnalysis");
            }
            set {
                // Null values have no effect; only a non-null reference is installed into the
                // relationship manager.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimAnalysis>("PCRModel.FK_FactGeneRole_DimAnalysis", "DimAnalysis", value);
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactGeneRole_DimGene", "DimGene")]
        public DimGene DimGene {
            get {
                // The gene uses its own relationship, independent of DimAnalysis, so setting one
                // leaves the other unchanged.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimGene>("PCRModel.FK_FactGeneRole_DimGene", "DimGene").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimGene>("PCRModel.FK_FactGeneRole_DimGene", "DimGene").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DimGene> DimGeneReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimGene>("PCRModel.FK_FactGeneRole_DimGene", "DimGene");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimGene>("PCRModel.FK_FactGeneRole_DimGene", "DimGene", value);
                }
            }
        }
    }
}
