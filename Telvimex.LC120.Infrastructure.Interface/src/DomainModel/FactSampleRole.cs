/*
 * Defines the PCRModel entity FactSampleRole, which links one DimAnalysis and one DimReaction
 * under a Guid key and stores two optional flags, IsExcludedFromAnalysis and IsRunCalibrator.
 * Scalar setters send change notifications through the EntityObject base so the object context
 * tracks edits. Both navigation properties go through the relationship manager using the
 * FK_FactSampleRole_* relationship names. The factory sets only the key, so flags start null and
 * references empty.
 */
namespace Telvimex.LC120.Infrastructure.Interface.DomainModel {
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// IsReference=true lets the data-contract serializer write a DimAnalysis or DimReaction shared
    /// by many roles once and refer back to it.
    /// </summary>
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="FactSampleRole")]
    public class FactSampleRole : EntityObject {
        public static FactSampleRole CreateFactSampleRole(global::System.Guid id) {
            FactSampleRole factSampleRole = new FactSampleRole();
            factSampleRole.ID = id;
            return factSampleRole;
        }

        private global::System.Guid _ID;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid ID {
            get {
                return _ID;
            }
            set {
                // Assigning the current ID again fires no notifications.
                if ((_ID != value)) {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// Null, false and true are three distinct states. An unset flag is not false unless the
        /// reader maps it that way, for example with GetValueOrDefault().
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

        private Nullable<global::System.Boolean> _IsRunCalibrator;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> IsRunCalibrator {
            get {
                return _IsRunCalibrator;
            }
            set {
                // Reported as a change on every assignment, including one that repeats the current
                // value.
                ReportPropertyChanging("IsRunCalibrator");
                _IsRunCalibrator = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsRunCalibrator");
            }
        }

        /// <summary>
        /// Kept out of XML and SOAP output by XmlIgnore and SoapIgnore, but included by DataMember
        /// in data-contract output.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactSampleRole_DimAnalysis", "DimAnalysis")]
        public DimAnalysis DimAnalysis {
            get {
                // Null when no analysis is related or it has not been loaded; DimAnalysisReference
                // exposes Load and IsLoaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimAnalysis>("PCRModel.FK_FactSampleRole_DimAnalysis", "DimAnalysis").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimAnalysis>("PCRModel.FK_FactSampleRole_DimAnalysis", "DimAnalysis").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DimAnalysis> DimAnalysisReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimAnalysis>("PCRModel.FK_FactSampleRole_DimAnalysis", "DimAnalysis");
            }
            set {
                // A null assignment is ignored and cannot be used to detach the analysis.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimAnalysis>("PCRModel.FK_FactSampleRole_DimAnalysis", "DimAnalysis", value);
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactSampleRole_DimReaction", "DimReaction")]
        public DimReaction DimReaction {
            // Resolved through its own relationship, independent of DimAnalysis; null when not
            // related or not loaded.
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimReaction>("PCRModel.FK_FactSampleRole_DimReaction", "DimReaction").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimReaction>("PCRModel.FK_FactSampleRole_DimReaction", "DimReaction").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DimReaction> DimReactionReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimReaction>("PCRModel.FK_FactSampleRole_DimReaction", "DimReaction");
            }
            set {
                // Only a non-null reference is installed, so null leaves the existing reaction
                // link as it was.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimReaction>("PCRModel.FK_FactSampleRole_DimReaction", "DimReaction", value);
                }
            }
        }
    }
}
