/*
 * Defines the PCRModel base entity FactRunEvent, with a Guid key, a required AllWells flag and a
 * required ProgramId. It links to one DimRun, two DimCategory entities and a collection of
 * DimPosition entities. FactMeltingEvent and FactPcrEvent derive from it, and its KnownType
 * attributes let data-contract serialization carry those subtypes wherever a FactRunEvent is
 * declared. Scalar setters report changes to the EntityObject base for tracking, and each
 * navigation property goes through the relationship manager by relationship name.
 */
namespace Telvimex.LC120.Infrastructure.Interface.DomainModel {
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Without these KnownType entries, serializing a FactMeltingEvent or FactPcrEvent held in a
    /// FactRunEvent-typed member would fail with a SerializationException.
    /// </summary>
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [KnownTypeAttribute(typeof(FactMeltingEvent))]
    [KnownTypeAttribute(typeof(FactPcrEvent))]
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="FactRunEvent")]
    public class FactRunEvent : EntityObject {
        /// <summary>
        /// Sets the three non-nullable properties. The subclass factories repeat these assignments
        /// and add their own required field instead of calling this method, so a new required base
        /// property must be added to all three.
        /// </summary>
        public static FactRunEvent CreateFactRunEvent(global::System.Guid id, global::System.Boolean allWells, global::System.Int32 programId) {
            FactRunEvent factRunEvent = new FactRunEvent();
            factRunEvent.ID = id;
            factRunEvent.AllWells = allWells;
            factRunEvent.ProgramId = programId;
            return factRunEvent;
        }

        private global::System.Guid _ID;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid ID {
            get {
                return _ID;
            }
            set {
                // Reassigning the current ID skips both notifications; every other setter in this
                // class reports unconditionally.
                if ((_ID != value)) {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }

        private global::System.Boolean _AllWells;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean AllWells {
            get {
                return _AllWells;
            }
            set {
                // AllWells is required. Both subclass factories take it as a parameter, so every
                // event they create has it set explicitly.
                ReportPropertyChanging("AllWells");
                _AllWells = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AllWells");
            }
        }

        private global::System.Int32 _ProgramId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 ProgramId {
            get {
                return _ProgramId;
            }
            set {
                ReportPropertyChanging("ProgramId");
                _ProgramId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ProgramId");
            }
        }

        /// <summary>
        /// DyeCategory and EventCategory both target DimCategory and differ only by relationship
        /// name: FK_FactRunEvent_DimCategory here and FactRunEventDimCategory below. Swapping the
        /// strings would read or write the other category.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactRunEvent_DimCategory", "DimCategory")]
        public DimCategory DyeCategory {
            get {
                // Null when no dye category is related or it has not been loaded;
                // DyeCategoryReference exposes Load and IsLoaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_FactRunEvent_DimCategory", "DimCategory").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_FactRunEvent_DimCategory", "DimCategory").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DimCategory> DyeCategoryReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_FactRunEvent_DimCategory", "DimCategory");
            }
            set {
                // A null assignment does nothing; only a non-null reference is installed.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimCategory>("PCRModel.FK_FactRunEvent_DimCategory", "DimCategory", value);
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FactRunEventDimCategory", "DimCategory")]
        public DimCategory EventCategory {
            get {
                // Null when no event category is related or loaded, independent of DyeCategory.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FactRunEventDimCategory", "DimCategory").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FactRunEventDimCategory", "DimCategory").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DimCategory> EventCategoryReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FactRunEventDimCategory", "DimCategory");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimCategory>("PCRModel.FactRunEventDimCategory", "DimCategory", value);
                }
            }
        }

        /// <summary>
        /// A to-many relationship. The getter returns the live EntityCollection, which is empty
        /// rather than null when no positions are related or loaded. Add and remove positions
        /// through this collection instead of replacing it.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FactRunEventDimPosition", "DimPosition")]
        public EntityCollection<DimPosition> DimPositions {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DimPosition>("PCRModel.FactRunEventDimPosition", "DimPosition");
            }
            set {
                // Only a non-null collection is handed to InitializeRelatedCollection; assigning
                // null leaves the current collection untouched.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DimPosition>("PCRModel.FactRunEventDimPosition", "DimPosition", value);
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactRunEvent_DimRun", "DimRun")]
        public DimRun DimRun {
            // The run this event belongs to. It is null until a run is related or loaded, and
            // DimRunReference gives access to Load and IsLoaded.
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimRun>("PCRModel.FK_FactRunEvent_DimRun", "DimRun").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimRun>("PCRModel.FK_FactRunEvent_DimRun", "DimRun").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DimRun> DimRunReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimRun>("PCRModel.FK_FactRunEvent_DimRun", "DimRun");
            }
            set {
                // Null is ignored here as well, so clear the run by setting DimRun to null.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimRun>("PCRModel.FK_FactRunEvent_DimRun", "DimRun", value);
                }
            }
        }
    }
}
