/*
 * Entity Framework entity class for a category row of the PCRModel model: scalar columns kept in
 * private fields, plus navigation collections that the entity's RelationshipManager resolves for
 * each relationship. Every scalar setter follows the same pipeline: the Changing partial hook,
 * ReportPropertyChanging, storing the value through StructuralObject.SetValidValue,
 * ReportPropertyChanged, then the Changed hook. This order is what lets the object context's
 * change tracker record the original and modified values. A new instance receives a fresh Guid key
 * in its constructor, and the CreateDimCategory factory then overwrites that key with the caller's
 * id.
 */
namespace Telvimex.LC120.Infrastructure.Interface.DomainModel
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="DimCategory")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class DimCategory : EntityObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DimCategory"/> class with a new identifier.
        /// </summary>
        public DimCategory()
        {
            // Generating the key here means an entity built with new already has a distinct key
            // before any caller sets one, so several new categories can be added to a context
            // without colliding.
            this.ID = Guid.NewGuid();
        }

        #region Factory Method
        
        /// <summary>
        /// Create a new DimCategory object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        /// <param name="color">Initial value of the Color property.</param>
        public static DimCategory CreateDimCategory(global::System.Guid id, global::System.String color)
        {
            // Going through the constructor creates a Guid that the next line immediately replaces
            // with the supplied id, so the caller's id always wins.
            DimCategory dimCategory = new DimCategory();
            dimCategory.ID = id;
            // Color is the only string property declared non-nullable, so passing null for color
            // makes the Color setter throw and the factory returns nothing.
            dimCategory.Color = color;
            return dimCategory;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // Only the ID setter has an equality guard; assigning the current key raises no
                // notifications and runs neither hook, whereas every other setter reports a change
                // even when the value is the same.
                if (_ID != value)
                {
                    // The Changing hook runs before ReportPropertyChanging, so an implementation
                    // that throws here stops the assignment before the change tracker or the field
                    // is touched.
                    OnIDChanging(value);
                    ReportPropertyChanging("ID");
                    // For a Guid, SetValidValue returns the value unchanged; the call only keeps
                    // this setter in line with the others.
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                    OnIDChanged();
                }
            }
        }
        private global::System.Guid _ID;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Qualifier
        {
            get
            {
                return _Qualifier;
            }
            set
            {
                // There is no equality check, so writing the same Qualifier again still raises
                // both notifications and can mark a tracked entity as modified.
                OnQualifierChanging(value);
                ReportPropertyChanging("Qualifier");
                // Passing true lets a null Qualifier be stored, matching IsNullable=true on the
                // attribute.
                _Qualifier = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Qualifier");
                OnQualifierChanged();
            }
        }
        private global::System.String _Qualifier;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private global::System.String _Name;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> LastEditDate
        {
            get
            {
                return _LastEditDate;
            }
            set
            {
                OnLastEditDateChanging(value);
                ReportPropertyChanging("LastEditDate");
                // SetValidValue passes a nullable DateTime through as is, so null clears the
                // stored date.
                _LastEditDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastEditDate");
                OnLastEditDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _LastEditDate;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> CreationDate
        {
            get
            {
                return _CreationDate;
            }
            set
            {
                OnCreationDateChanging(value);
                ReportPropertyChanging("CreationDate");
                _CreationDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationDate");
                OnCreationDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _CreationDate;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> QualifierKey
        {
            // DomainModelContainer.GetDyeOrderDefinition keeps only the categories whose
            // QualifierKey is 2, groups them by Qualifier in ascending key order, and lists Name
            // within each group by BusinessKey. For example, (Qualifier "B", BusinessKey 1, Name
            // X), ("A", 2, Y) and ("A", 1, Z) give Z, Y, X.
            get
            {
                return _QualifierKey;
            }
            set
            {
                OnQualifierKeyChanging(value);
                ReportPropertyChanging("QualifierKey");
                _QualifierKey = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("QualifierKey");
                OnQualifierKeyChanged();
            }
        }
        private Nullable<global::System.Int32> _QualifierKey;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> BusinessKey
        {
            // Nullable BusinessKey values sort ahead of every number when DomainModelContainer
            // orders the names within a Qualifier group.
            get
            {
                return _BusinessKey;
            }
            set
            {
                OnBusinessKeyChanging(value);
                ReportPropertyChanging("BusinessKey");
                _BusinessKey = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BusinessKey");
                OnBusinessKeyChanged();
            }
        }
        private Nullable<global::System.Int32> _BusinessKey;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                OnDescriptionChanging(value);
                ReportPropertyChanging("Description");
                _Description = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private global::System.String _Description;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Color
        {
            get
            {
                return _Color;
            }
            set
            {
                OnColorChanging(value);
                ReportPropertyChanging("Color");
                // Passing false makes SetValidValue throw on null. Because ReportPropertyChanging
                // has already run by then, _Color keeps its old value and ReportPropertyChanged
                // and OnColorChanged are skipped.
                _Color = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Color");
                OnColorChanged();
            }
        }
        private global::System.String _Color;

        #endregion
        #region Partial Methods

        /// <summary>
        /// When no other part of this partial class implements these hooks, the setters' calls to
        /// them, including the evaluation of their arguments, are removed. Implementing one in a
        /// separate partial file adds validation or side effects without editing this class.
        /// </summary>
        partial void OnIDChanging(global::System.Guid value);
        partial void OnIDChanged();
        partial void OnQualifierChanging(global::System.String value);
        partial void OnQualifierChanged();
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();
        partial void OnLastEditDateChanging(Nullable<global::System.DateTime> value);
        partial void OnLastEditDateChanged();
        partial void OnCreationDateChanging(Nullable<global::System.DateTime> value);
        partial void OnCreationDateChanged();
        partial void OnQualifierKeyChanging(Nullable<global::System.Int32> value);
        partial void OnQualifierKeyChanged();
        partial void OnBusinessKeyChanging(Nullable<global::System.Int32> value);
        partial void OnBusinessKeyChanged();
        partial void OnDescriptionChanging(global::System.String value);
        partial void OnDescriptionChanged();
        partial void OnColorChanging(global::System.String value);
        partial void OnColorChanged();

        #endregion
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DataAcquisition_DimCategory", "Step")]
        public EntityCollection<Step> Step
        {
            get
            {
                // The collection is looked up by the full relationship name and the target role
                // name. Both must match the PCRModel model exactly, or the call fails at run time
                // instead of at build time.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Step>("PCRModel.FK_DataAcquisition_DimCategory", "Step");
            }
            set
            {
                // A null assignment is ignored, so setting the property to null neither clears nor
                // detaches the related Step entities. Only a non-null collection is handed to
                // InitializeRelatedCollection, for example by data-contract deserialization
                // through the DataMember attribute.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Step>("PCRModel.FK_DataAcquisition_DimCategory", "Step", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimCondition_DimCategory", "DimCondition")]
        public EntityCollection<DimCondition> DimCondition
        {
            get
            {
                // Same lookup as Step, but through the FK_DimCondition_DimCategory relationship,
                // which yields the DimCondition entities linked to this category.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DimCondition>("PCRModel.FK_DimCondition_DimCategory", "DimCondition");
            }
            set
            {
                // As with the other navigation setters, null leaves the existing related
                // collection in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DimCondition>("PCRModel.FK_DimCondition_DimCategory", "DimCondition", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimGene_DimCategory", "DimGene")]
        public EntityCollection<DimGene> DimGene
        {
            get
            {
                // Resolves the DimGene entities through the FK_DimGene_DimCategory relationship
                // and its DimGene role.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DimGene>("PCRModel.FK_DimGene_DimCategory", "DimGene");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DimGene>("PCRModel.FK_DimGene_DimCategory", "DimGene", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimReaction_DimCategory", "DimReaction")]
        public EntityCollection<DimReaction> DimReaction
        {
            get
            {
                // Resolves the DimReaction entities through the FK_DimReaction_DimCategory
                // relationship and its DimReaction role.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DimReaction>("PCRModel.FK_DimReaction_DimCategory", "DimReaction");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DimReaction>("PCRModel.FK_DimReaction_DimCategory", "DimReaction", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [SoapIgnore]
        [XmlIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactAnalysisParameter_DimAnalysis", "FactAnalysisParameter")]
        public EntityCollection<FactAnalysisParameter> FactAnalysisParameter
        {
            get
            {
                // This property and FactAnalysisParameter1 both return FactAnalysisParameter
                // entities and share the same role name. Only the relationship name separates
                // them; this one uses FK_FactAnalysisParameter_DimAnalysis.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<FactAnalysisParameter>("PCRModel.FK_FactAnalysisParameter_DimAnalysis", "FactAnalysisParameter");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<FactAnalysisParameter>("PCRModel.FK_FactAnalysisParameter_DimAnalysis", "FactAnalysisParameter", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [SoapIgnore]
        [XmlIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactAnalysisParameter_DimCategory", "FactAnalysisParameter")]
        public EntityCollection<FactAnalysisParameter> FactAnalysisParameter1
        {
            get
            {
                // This is the second path to FactAnalysisParameter entities, through
                // FK_FactAnalysisParameter_DimCategory. Its items can differ from those of the
                // FactAnalysisParameter property, so a maintainer has to choose the property by
                // relationship, not by type.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<FactAnalysisParameter>("PCRModel.FK_FactAnalysisParameter_DimCategory", "FactAnalysisParameter");
            }
            set
            {
                // A non-null collection initializes the relationship for
                // FK_FactAnalysisParameter_DimCategory only; the sibling FactAnalysisParameter
                // property is unaffected.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<FactAnalysisParameter>("PCRModel.FK_FactAnalysisParameter_DimCategory", "FactAnalysisParameter", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactDetectionFormat_DimCategory", "FactDetectionFormat")]
        public EntityCollection<FactDetectionFormat> FactDetectionFormat
        {
            get
            {
                // Resolves the FactDetectionFormat entities through the
                // FK_FactDetectionFormat_DimCategory relationship, the last of the category's
                // navigation collections.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<FactDetectionFormat>("PCRModel.FK_FactDetectionFormat_DimCategory", "FactDetectionFormat");
            }
            set
            {
                // Null is ignored here as in every other navigation setter of this class, so a
                // collection can only be supplied, never removed, through these properties.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<FactDetectionFormat>("PCRModel.FK_FactDetectionFormat_DimCategory", "FactDetectionFormat", value);
                }
            }
        }

        #endregion

    }
}
