/*
 * Maps one gene target row of the PCRModel conceptual model to an Entity Framework entity object.
 * Scalar values live in private fields, and their setters report every change to the change
 * tracker through ReportPropertyChanging and ReportPropertyChanged. Navigation properties keep no
 * fields of their own: each one asks the RelationshipManager for the reference or collection under
 * a fixed association name. A random key is assigned on construction. QualifiedTargedId is
 * computed from the related category and the target id. DataContract reference tracking lets the
 * gene and its related entities serialize with cycles intact.
 */
using System;
using System.ComponentModel;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Telvimex.LC120.Infrastructure.Interface.DomainModel
{
    /// <summary>
    /// Target gene entity, qualified by its category for display and lookup.
    /// </summary>
    [Serializable]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="DimGene")]
    public class DimGene : EntityObject
    {
        #region Constants

        /// <summary>
        /// This character joins the category name and target id in QualifiedTargedId. A target id
        /// or category name that itself contains '@' makes the joined string ambiguous to split.
        /// </summary>
        public static readonly char IdSeparator = '@';

        #endregion
        #region Constructor
        public DimGene()
        {
            // A fresh key is assigned at construction, so a new gene can be related before saving.
            // CreateDimGene replaces it with the key it is given.
            this.ID = Guid.NewGuid();
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Builds "CategoryName@TargetId". For example, category "Ref" and target "GAPDH" give
        /// "Ref@GAPDH". A DimCategory that is not loaded, or a null
        /// Name or TargetId, appends nothing, which leaves a bare separator.
        /// </summary>
        public String QualifiedTargedId
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // The relationship manager is asked once, and the local copy is used for both the
                // null check and the append.
                DimCategory category = this.DimCategory;
                if (category != null)
                {
                    sb.Append(category.Name);
                }
                // The separator is always appended. So a missing category with target "GAPDH"
                // gives "@GAPDH", and category "Ref" with a null TargetId gives "Ref@".
                sb.Append(IdSeparator);
                sb.Append(this.TargetId);
                return sb.ToString();
            }
        }

        #endregion

        #region Factory Method

        /// <summary>
        /// Create a new DimGene object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        public static DimGene CreateDimGene(global::System.Guid id)
        {
            // The constructor's random Guid is overwritten at once. Because the ID setter acts
            // only on a change, passing a Guid equal to the generated one would raise no events.
            DimGene dimGene = new DimGene();
            dimGene.ID = id;
            return dimGene;
        }

        #endregion
        #region Primitive Properties

        /// <summary>
        /// The key is a DataMember, so it travels with the serialized object. QualifiedTargedId has
        /// no DataMember and no EDM attribute, so it is neither serialized nor mapped to a column.
        /// </summary>
        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Guid ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // The ID is written only when it differs, to avoid spurious change events on the
                // entity key.
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    // For a Guid, SetValidValue returns the value unchanged, because a
                    // non-nullable struct has nothing to validate.
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }
        private global::System.Guid _ID;
        #endregion

        #region Primitive Properties

        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String TargetId
        {
            get
            {
                return _TargetId;
            }
            set
            {
                // Unlike ID, there is no equality check here. Assigning the same string again
                // still reports changing and changed to the tracker and raises PropertyChanged.
                ReportPropertyChanging("TargetId");
                // The true argument marks the column nullable, so null is stored as is. Passing
                // false would make SetValidValue throw on null.
                _TargetId = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TargetId");
            }
        }
        private global::System.String _TargetId;
        #endregion

        #region Primitive Properties

        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                ReportPropertyChanging("Description");
                // Description follows the same pattern as TargetId: null is accepted, and every
                // assignment is reported even when the value is unchanged.
                _Description = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Description");
            }
        }
        private global::System.String _Description;
        #endregion

        #region Primitive Properties

        /// <summary>
        /// No range is enforced. Null, zero, negative values and NaN all pass through SetValidValue
        /// unchanged.
        /// </summary>
        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Double> AmplificationEfficiency
        {
            get
            {
                return _AmplificationEfficiency;
            }
            set
            {
                ReportPropertyChanging("AmplificationEfficiency");
                _AmplificationEfficiency = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AmplificationEfficiency");
            }
        }
        private global::System.Nullable<global::System.Double> _AmplificationEfficiency;
        #endregion

        #region Primitive Properties

        /// <summary>
        /// Nothing in this class sets LastEditDate or CreationDate. Callers must fill both, or they
        /// stay null.
        /// </summary>
        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.DateTime> LastEditDate
        {
            get
            {
                return _LastEditDate;
            }
            set
            {
                ReportPropertyChanging("LastEditDate");
                _LastEditDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastEditDate");
            }
        }
        private global::System.Nullable<global::System.DateTime> _LastEditDate;
        #endregion

        #region Primitive Properties

        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.DateTime> CreationDate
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
        private global::System.Nullable<global::System.DateTime> _CreationDate;
        #endregion

        #region Primitive Properties

        /// <summary>
        /// Null, true and false are three distinct states. Code reading this must handle null
        /// separately from false.
        /// </summary>
        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Boolean> IsDefined
        {
            get
            {
                return _IsDefined;
            }
            set
            {
                ReportPropertyChanging("IsDefined");
                _IsDefined = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsDefined");
            }
        }
        private global::System.Nullable<global::System.Boolean> _IsDefined;
        #endregion
        #region Navigation Properties

        /// <summary>
        /// DataContractSerializer includes the related category, while XmlSerializer and SOAP
        /// serialization skip it through XmlIgnore and SoapIgnore.
        /// </summary>
        [DataMember]
        [SoapIgnore]
        [EdmRelationshipNavigationProperty("PCRModel", "FK_DimGene_DimCategory", "DimCategory")]
        [XmlIgnore]
        public DimCategory DimCategory
        {
            get
            {
                // The getter returns null when no category is related or it is not loaded.
                // QualifiedTargedId depends on this reference.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_DimGene_DimCategory", "DimCategory").Value;
            }
            // Assigning a category, or null, goes through the same EntityReference that
            // DimCategoryReference exposes, so both properties always agree.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_DimGene_DimCategory", "DimCategory").Value = value;
            }
        }
        /// <summary>
        /// Browsable(false) hides the raw reference from property grids. Callers can use it to Load
        /// the category before reading DimCategory or QualifiedTargedId.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public EntityReference<DimCategory> DimCategoryReference
        {
            get
            {
                // The manager returns the reference for this association and role, creating it on
                // first request. It never returns null.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_DimGene_DimCategory", "DimCategory");
            }
            set
            {
                // A null assignment is ignored and the existing tracked reference is kept.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimCategory>("PCRModel.FK_DimGene_DimCategory", "DimCategory", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("PCRModel", "FK_DimTarget_DimProject", "DimProject")]
        public DimProject DimProject
        {
            get
            {
                // The relationship name uses DimTarget, while the entity is DimGene. The string
                // must match the model's association name exactly, or this lookup fails.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimProject>("PCRModel.FK_DimTarget_DimProject", "DimProject").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimProject>("PCRModel.FK_DimTarget_DimProject", "DimProject").Value = value;
            }
        }
        [DataMember]
        [Browsable(false)]
        public EntityReference<DimProject> DimProjectReference
        {
            get
            {
                // Like DimCategoryReference, this wraps the same association string as DimProject.
                // Calling Load on it fills DimProject when the project is not yet loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimProject>("PCRModel.FK_DimTarget_DimProject", "DimProject");
            }
            set
            {
                // A null assignment is ignored, which keeps the existing tracked project
                // reference.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimProject>("PCRModel.FK_DimTarget_DimProject", "DimProject", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("PCRModel", "FK_FactGeneRole_DimGene", "FactGeneRole")]
        public EntityCollection<FactGeneRole> FactGeneRole
        {
            get
            {
                // The collection is created on first access, so this never returns null. An empty
                // collection can mean either no roles or roles not yet loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<FactGeneRole>("PCRModel.FK_FactGeneRole_DimGene", "FactGeneRole");
            }
            set
            {
                // Only a non-null collection is attached. A null value leaves the current tracked
                // collection in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<FactGeneRole>("PCRModel.FK_FactGeneRole_DimGene", "FactGeneRole", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("PCRModel", "FK_FactGraph_DimGene", "FactGraph")]
        public EntityCollection<FactGraph> FactGraph
        {
            get
            {
                // FactGraph works the same way as FactGeneRole but over the FK_FactGraph_DimGene
                // association. The association name and the role name must both match the model
                // exactly.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<FactGraph>("PCRModel.FK_FactGraph_DimGene", "FactGraph");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<FactGraph>("PCRModel.FK_FactGraph_DimGene", "FactGraph", value);
                }
            }
        }

        #endregion
    }
}
