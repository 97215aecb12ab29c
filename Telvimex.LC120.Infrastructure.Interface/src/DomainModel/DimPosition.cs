/*
 * Defines an Entity Framework entity for a position, keyed by a Guid, with a nullable name, two
 * nullable dates and a collection of the reactions linked to it. Scalar setters report each change
 * to the change tracker and property-change listeners, and the reaction collection is reached
 * through the RelationshipManager under a relationship of its own.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Telvimex.LC120.Infrastructure.Interface.DomainModel
{
    [Serializable]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="DimPosition")]
    public class DimPosition : EntityObject
    {
        #region Constructor
        /// <summary>
        /// Each new position gets a fresh random key, so it has an ID before it is saved.
        /// </summary>
        public DimPosition()
        {
            this.ID = Guid.NewGuid();
        }
        #endregion

        #region Factory Method

        /// <summary>
        /// Create a new DimPosition object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        public static DimPosition CreateDimPosition(global::System.Guid id)
        {
            // Replaces the random Guid from the constructor with the caller's key.
            DimPosition dimPosition = new DimPosition();
            dimPosition.ID = id;
            return dimPosition;
        }
        #endregion
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public global::System.Guid ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // Only a different Guid triggers change notifications; assigning the current key
                // again is silent.
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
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
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // Notifications are raised on every assignment, even if the name is unchanged.
                ReportPropertyChanging("Name");
                // The true argument allows null, so a position may have no name.
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
        #endregion

        #region Primitive Properties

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

        #region Navigation Properties

        /// <summary>
        /// Uses FK_DimReaction_DimPosition, not the experiment's relationship, so a reaction's
        /// position and its experiment are tracked as separate links.
        /// </summary>
        [DataMember]
        [SoapIgnore]
        [XmlIgnore]
        [EdmRelationshipNavigationProperty("PCRModel", "FK_DimReaction_DimPosition", "DimReaction")]
        public EntityCollection<DimReaction> DimReaction
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DimReaction>("PCRModel.FK_DimReaction_DimPosition", "DimReaction");
            }
            set
            {
                // Null is ignored and leaves the current collection attached.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DimReaction>("PCRModel.FK_DimReaction_DimPosition", "DimReaction", value);
                }
            }
        }

        #endregion
    }
}
