/*
 * Defines two entity classes of the PCRModel conceptual model, DimProject and DimReaction, which
 * both inherit from EntityObject. Their scalar properties are backed by private fields, and each
 * setter brackets the write with ReportPropertyChanging and ReportPropertyChanged, so an attached
 * object context can record the change and listeners get PropertyChanging and PropertyChanged
 * events. Navigation properties keep no fields of their own: each getter asks the inherited
 * RelationshipManager for the related end by its model relationship name and end name, so all link
 * state lives there. Both classes are marked DataContract with IsReference set, so an entity
 * reached along more than one path in a serialized graph is written once and restored as one
 * shared object.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Telvimex.LC120.Infrastructure.Interface.DomainModel
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract(IsReference=true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName = "PCRModel", Name = "DimProject")]
    public class DimProject : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new DimProject object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        public static DimProject CreateDimProject(global::System.Guid id)
        {
            // The constructor has already drawn a random Guid, so assigning id here replaces it.
            // The ID setter's equality check sees a different value and raises the key change
            // notifications. For example, CreateDimProject(g) returns a project whose ID is g,
            // whatever Guid the constructor drew first.
            DimProject dimProject = new DimProject();
            dimProject.ID = id;
            return dimProject;
        }

        /// <summary>
        /// Drawing a fresh Guid here gives projects created with new distinct keys without the
        /// caller setting ID. DataContractSerializer does not run constructors when it restores an
        /// object, so a deserialized project keeps the ID carried in its serialized data instead.
        /// </summary>
        public DimProject()
        {
            this.ID = System.Guid.NewGuid() ;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Guid ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // Only the key setter compares before writing. Reassigning the current ID
                // therefore raises no PropertyChanging or PropertyChanged notifications, while
                // every other setter in this class notifies on each assignment.
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    // The Guid overload of SetValidValue hands the value back as it is; null
                    // checking matters only in the string overload used by the text properties.
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }
        /// <summary>
        /// Backing field for the entity key. EntityKeyProperty = true and IsNullable = false on ID
        /// make it the value that identifies a project.
        /// </summary>
        private global::System.Guid _ID;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public global::System.String ProjectId
        {
            get
            {
                return _ProjectId;
            }
            set
            {
                // With no equality check, assigning the same string again still raises both
                // notifications.
                ReportPropertyChanging("ProjectId");
                // Passing true lets a null string through, which matches IsNullable = true on the
                // attribute. With false, SetValidValue would reject null with a
                // ConstraintException.
                _ProjectId = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ProjectId");
            }
        }
        private global::System.String _ProjectId;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> DateMade
        {
            get
            {
                return _DateMade;
            }
            set
            {
                // The Nullable<DateTime> overload accepts null, so clearing DateMade stores null
                // rather than some default date.
                ReportPropertyChanging("DateMade");
                _DateMade = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DateMade");
            }
        }
        private Nullable<global::System.DateTime> _DateMade;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> DateUpdated
        {
            get
            {
                return _DateUpdated;
            }
            set
            {
                // DateUpdated is stored as given. Nothing in this class fills it in when other
                // properties change.
                ReportPropertyChanging("DateUpdated");
                _DateUpdated = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DateUpdated");
            }
        }
        private Nullable<global::System.DateTime> _DateUpdated;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public global::System.String Version
        {
            get
            {
                return _Version;
            }
            set
            {
                // Version is kept as plain text. It is not compared or parsed on assignment, so
                // any string, including null, is accepted.
                ReportPropertyChanging("Version");
                _Version = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Version");
            }
        }
        private global::System.String _Version;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> LastEditDate
        {
            get
            {
                return _LastEditDate;
            }
            set
            {
                // No code in this class stamps LastEditDate or CreationDate automatically. They
                // hold whatever callers assign, or null until then.
                ReportPropertyChanging("LastEditDate");
                _LastEditDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastEditDate");
            }
        }
        private Nullable<global::System.DateTime> _LastEditDate;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> CreationDate
        {
            get
            {
                return _CreationDate;
            }
            set
            {
                ReportPropertyChanging("CreationDate");
                _CreationDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationDate");
            }
        }
        private Nullable<global::System.DateTime> _CreationDate;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public global::System.String Publisher
        {
            get
            {
                return _Publisher;
            }
            set
            {
                // Publisher follows the same nullable-string pattern as ProjectId: null is
                // allowed, and every assignment notifies.
                ReportPropertyChanging("Publisher");
                _Publisher = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Publisher");
            }
        }
        private global::System.String _Publisher;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public global::System.String InstrumentSerial
        {
            get
            {
                return _InstrumentSerial;
            }
            set
            {
                // InstrumentSerial is stored unvalidated. SetValidValue with true only decides
                // whether null is allowed, not what the text contains.
                ReportPropertyChanging("InstrumentSerial");
                _InstrumentSerial = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("InstrumentSerial");
            }
        }
        private global::System.String _InstrumentSerial;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public global::System.String CreatorEmail
        {
            get
            {
                return _CreatorEmail;
            }
            set
            {
                // CreatorEmail gets no format check here. Any string, or null, passes through
                // SetValidValue and is stored.
                ReportPropertyChanging("CreatorEmail");
                _CreatorEmail = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatorEmail");
            }
        }
        private global::System.String _CreatorEmail;
        
        #endregion
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [SoapIgnore()]
        [XmlIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimAnalysis_DimProject", "DimAnalysis")]
        public EntityCollection<DimAnalysis> DimAnalysis
        {
            get
            {
                // Returns the relationship manager's live collection for this end, creating an
                // empty one on first access. Adding or removing a DimAnalysis here changes the
                // relationship itself, and the entity framework updates the analysis's project end
                // to match.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DimAnalysis>("PCRModel.FK_DimAnalysis_DimProject", "DimAnalysis");
            }
            set
            {
                // A null value is ignored, so the current collection stays in place. A non-null
                // collection, typically one DataContractSerializer has rebuilt through the
                // DataMember on this property, is installed as the related collection. XmlIgnore
                // and SoapIgnore keep the property out of XML and SOAP serialization only.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DimAnalysis>("PCRModel.FK_DimAnalysis_DimProject", "DimAnalysis", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimExperiment_DimProject", "DimExperiment")]
        public EntityCollection<DimExperiment> DimExperiment
        {
            get
            {
                // Same pattern as DimAnalysis: the collection is owned by the relationship
                // manager, and changes to it are changes to the FK_DimExperiment_DimProject
                // relationship.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DimExperiment>("PCRModel.FK_DimExperiment_DimProject", "DimExperiment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DimExperiment>("PCRModel.FK_DimExperiment_DimProject", "DimExperiment", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimTarget_DimProject", "DimGene")]
        public EntityCollection<DimGene> DimGene
        {
            get
            {
                // The lookup uses the model's relationship name and end name, not the property
                // name. The relationship string here is FK_DimTarget_DimProject, and it must match
                // the model exactly, or the lookup fails at run time.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DimGene>("PCRModel.FK_DimTarget_DimProject", "DimGene");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DimGene>("PCRModel.FK_DimTarget_DimProject", "DimGene", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimProject_DimStudy", "DimStudy")]
        public DimStudy DimStudy
        {
            get
            {
                // Reads the single related study through the EntityReference. Value is null when
                // no study is linked or the link has not been loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimStudy>("PCRModel.FK_DimProject_DimStudy", "DimStudy").Value;
            }
            // Assigning a study through Value replaces this project's link. Assigning null removes
            // it.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimStudy>("PCRModel.FK_DimProject_DimStudy", "DimStudy").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [Browsable(false)]
        public EntityReference<DimStudy> DimStudyReference
        {
            get
            {
                // Exposes the EntityReference itself rather than the study, so callers can work
                // with the link without touching the DimStudy property. Browsable(false) hides it
                // from property grids.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimStudy>("PCRModel.FK_DimProject_DimStudy", "DimStudy");
            }
            set
            {
                // A null value is ignored. A non-null reference, such as one restored by the
                // data-contract serializer, is installed for the FK_DimProject_DimStudy end.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimStudy>("PCRModel.FK_DimProject_DimStudy", "DimStudy", value);
                }
            }
        }

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract(IsReference=true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName = "PCRModel", Name = "DimReaction")]
    public class DimReaction : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new DimReaction object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        public static DimReaction CreateDimReaction(global::System.Guid id)
        {
            // Same factory pattern as CreateDimProject: the constructor's random key is
            // overwritten with id, which raises the ID notifications once.
            DimReaction dimReaction = new DimReaction();
            dimReaction.ID = id;
            return dimReaction;
        }

        /// <summary>
        /// Each new reaction gets its own random key, so reactions built with new and added
        /// together do not collide on ID.
        /// </summary>
        public DimReaction()
        {
            this.ID = System.Guid.NewGuid() ;
        }
        #endregion

        #region ToString

        public override string ToString()
        {
            // Nullable<DateTime>.ToString returns an empty string when there is no value, so a
            // reaction with no LastEditDate shows as empty text. Otherwise the date is formatted
            // in the current culture, for example a date and time string for a set LastEditDate.
            return LastEditDate.ToString();
        }

        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Guid ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // As with DimProject, only the key setter skips notifications when the same value
                // is assigned again.
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }
        private global::System.Guid _ID;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Guid> ThermalProfile
        {
            get
            {
                // ThermalProfile is a plain nullable Guid column. No navigation property or
                // relationship is declared for it in this class, so it does not link to any entity
                // here.
                return _ThermalProfile;
            }
            set
            {
                ReportPropertyChanging("ThermalProfile");
                _ThermalProfile = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ThermalProfile");
            }
        }
        private Nullable<global::System.Guid> _ThermalProfile;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> LastEditDate
        {
            get
            {
                return _LastEditDate;
            }
            set
            {
                // This value also drives ToString, so changing it changes how a reaction is
                // displayed wherever ToString is used.
                ReportPropertyChanging("LastEditDate");
                _LastEditDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastEditDate");
            }
        }
        private Nullable<global::System.DateTime> _LastEditDate;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> CreationDate
        {
            get
            {
                return _CreationDate;
            }
            set
            {
                ReportPropertyChanging("CreationDate");
                _CreationDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationDate");
            }
        }
        private Nullable<global::System.DateTime> _CreationDate;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public global::System.String SampleDescription
        {
            get
            {
                return _SampleDescription;
            }
            set
            {
                ReportPropertyChanging("SampleDescription");
                // SampleDescription, Note and PreparationNote all accept null and arbitrary text,
                // and each assignment notifies, even when the value is unchanged.
                _SampleDescription = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("SampleDescription");
            }
        }
        private global::System.String _SampleDescription;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public global::System.String Note
        {
            get
            {
                return _Note;
            }
            set
            {
                ReportPropertyChanging("Note");
                _Note = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Note");
            }
        }
        private global::System.String _Note;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public global::System.String PreparationNote
        {
            get
            {
                return _PreparationNote;
            }
            set
            {
                ReportPropertyChanging("PreparationNote");
                _PreparationNote = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PreparationNote");
            }
        }
        private global::System.String _PreparationNote;
        
        #endregion
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimReaction_DimCategory", "DimCategory")]
        public DimCategory DimCategory
        {
            get
            {
                // Reads the reaction's single category through FK_DimReaction_DimCategory. It
                // yields null when no category is linked or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_DimReaction_DimCategory", "DimCategory").Value;
            }
            // Writing Value re-points the reaction at another category. Null removes the link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_DimReaction_DimCategory", "DimCategory").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [Browsable(false)]
        public EntityReference<DimCategory> DimCategoryReference
        {
            get
            {
                // DimCategory and DimCategoryReference resolve the same relationship end, so
                // changes made through either are seen by the other.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_DimReaction_DimCategory", "DimCategory");
            }
            set
            {
                // Installs a non-null reference, for example one produced by data-contract
                // deserialization. Null is ignored.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimCategory>("PCRModel.FK_DimReaction_DimCategory", "DimCategory", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimReaction_DimCondition", "DimCondition")]
        public DimCondition DimCondition
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCondition>("PCRModel.FK_DimReaction_DimCondition", "DimCondition").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCondition>("PCRModel.FK_DimReaction_DimCondition", "DimCondition").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [Browsable(false)]
        public EntityReference<DimCondition> DimConditionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCondition>("PCRModel.FK_DimReaction_DimCondition", "DimCondition");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimCondition>("PCRModel.FK_DimReaction_DimCondition", "DimCondition", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimReaction_DimExperiment", "DimExperiment")]
        public DimExperiment DimExperiment
        {
            get
            {
                // Links a reaction to one experiment. This is a separate relationship from
                // DimProject's DimExperiment collection, which uses FK_DimExperiment_DimProject.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimExperiment>("PCRModel.FK_DimReaction_DimExperiment", "DimExperiment").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimExperiment>("PCRModel.FK_DimReaction_DimExperiment", "DimExperiment").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [Browsable(false)]
        public EntityReference<DimExperiment> DimExperimentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimExperiment>("PCRModel.FK_DimReaction_DimExperiment", "DimExperiment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimExperiment>("PCRModel.FK_DimReaction_DimExperiment", "DimExperiment", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimReaction_DimGroup", "DimGroup")]
        public DimGroup DimGroup
        {
            get
            {
                // The group link follows the same single-reference pattern as DimCategory: Value
                // is read and written through the shared EntityReference.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimGroup>("PCRModel.FK_DimReaction_DimGroup", "DimGroup").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimGroup>("PCRModel.FK_DimReaction_DimGroup", "DimGroup").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [Browsable(false)]
        public EntityReference<DimGroup> DimGroupReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimGroup>("PCRModel.FK_DimReaction_DimGroup", "DimGroup");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimGroup>("PCRModel.FK_DimReaction_DimGroup", "DimGroup", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimReaction_DimPlate", "DimPlate")]
        public DimPlate DimPlate
        {
            get
            {
                // Together with DimPosition, this gives each reaction at most one plate and one
                // position, each read or replaced through its own EntityReference.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimPlate>("PCRModel.FK_DimReaction_DimPlate", "DimPlate").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimPlate>("PCRModel.FK_DimReaction_DimPlate", "DimPlate").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [Browsable(false)]
        public EntityReference<DimPlate> DimPlateReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimPlate>("PCRModel.FK_DimReaction_DimPlate", "DimPlate");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimPlate>("PCRModel.FK_DimReaction_DimPlate", "DimPlate", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimReaction_DimPosition", "DimPosition")]
        public DimPosition DimPosition
        {
            get
            {
                // Position is an independent reference. Setting it does not touch the plate link,
                // so keeping the two consistent is left to callers.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimPosition>("PCRModel.FK_DimReaction_DimPosition", "DimPosition").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimPosition>("PCRModel.FK_DimReaction_DimPosition", "DimPosition").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [Browsable(false)]
        public EntityReference<DimPosition> DimPositionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimPosition>("PCRModel.FK_DimReaction_DimPosition", "DimPosition");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimPosition>("PCRModel.FK_DimReaction_DimPosition", "DimPosition", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactGraph_DimReaction", "FactGraph")]
        public EntityCollection<FactGraph> FactGraph
        {
            get
            {
                // Returns the live collection of FactGraph entities tied to this reaction through
                // FK_FactGraph_DimReaction, created empty on first access.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<FactGraph>("PCRModel.FK_FactGraph_DimReaction", "FactGraph");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<FactGraph>("PCRModel.FK_FactGraph_DimReaction", "FactGraph", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactSampleRole_DimReaction", "FactSampleRole")]
        public EntityCollection<FactSampleRole> FactSampleRole
        {
            get
            {
                // The FactSampleRole collection works like FactGraph: adding or removing items
                // here edits the FK_FactSampleRole_DimReaction relationship.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<FactSampleRole>("PCRModel.FK_FactSampleRole_DimReaction", "FactSampleRole");
            }
            set
            {
                // As with the other collection setters, null leaves the existing collection
                // untouched, and only a non-null collection is installed.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<FactSampleRole>("PCRModel.FK_FactSampleRole_DimReaction", "FactSampleRole", value);
                }
            }
        }
        
        #endregion
    }
    
    #endregion
    
}
