/*
 * Defines two Entity Framework entity classes, FactGraph and FactMeltingValue, in the PCRModel
 * model. Both derive from EntityObject, and each gives itself a random Guid key when constructed.
 * Every scalar setter runs the same sequence: a partial "changing" hook, ReportPropertyChanging, a
 * validating SetValidValue store, ReportPropertyChanged, then a partial "changed" hook; this is
 * how the object context tracks edits. FactGraph also owns a CalculationAlgoParams complex object.
 * Related entities are reached through the RelationshipManager by association name: FactGraph
 * points to a DimGene, DimReaction and DimRun, and holds collections of amplification, melting and
 * melting-derivative values. Each FactMeltingValue points back to one FactGraph over the same
 * association its graph's collection uses.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Linq.Expressions;



namespace Telvimex.LC120.Infrastructure.Interface.DomainModel 
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="FactGraph")]
    [DataContract(IsReference=true)]
    public partial class FactGraph : EntityObject
    {
        public FactGraph() {
        // Going through the ID setter rather than writing _ID directly means the ID hooks and
        // change reports already run during construction. A caller that later assigns a different
        // key goes through the setter a second time.
        this.ID = System.Guid.NewGuid();
        
        
        }

        /// <summary>
        /// Create a new FactGraph object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        /// <param name="color">Initial value of the Color property.</param>
        /// <param name="templateColor">Initial value of the TemplateColor property.</param>
        /// <param name="calculationAlgoParams">Initial value of the CalculationAlgoParams property.</param>
        public static FactGraph CreateFactGraph(global::System.Guid id, global::System.String color, global::System.String templateColor, global::Telvimex.LC120.Infrastructure.Interface.DomainModel.CalculationAlgoParams calculationAlgoParams)
        {
            // The new instance already carries a random key from the constructor. The next
            // assignment replaces it with id and fires the ID hooks a second time, unless id
            // equals that random Guid.
            FactGraph factGraph = new FactGraph();
            factGraph.ID = id;
            // Color and TemplateColor are declared non-nullable, so a null color or templateColor
            // makes SetValidValue throw a ConstraintException, and no object is returned.
            factGraph.Color = color;
            factGraph.TemplateColor = templateColor;
            // VerifyComplexObjectIsNotNull throws ArgumentNullException, naming
            // CalculationAlgoParams, when calculationAlgoParams is null. The checked instance then
            // goes through the CalculationAlgoParams setter, which attaches it to this entity as
            // its owner.
            factGraph.CalculationAlgoParams = StructuralObject.VerifyComplexObjectIsNotNull(calculationAlgoParams, "CalculationAlgoParams");
            return factGraph;
        }
        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Guid ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // Only a different key runs the change sequence, so reassigning the current Guid
                // is a no-op. ReportPropertyChanging refuses a key change on an entity the context
                // already tracks, so the key has to be settled before the entity is attached.
                if (_ID != value)
                {
                    // The order matters. OnIDChanging sees both the old _ID and the incoming
                    // value. ReportPropertyChanging lets the tracker note the original before the
                    // field is overwritten. The "changed" calls run only if the store succeeds.
                    OnIDChanging(value);
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                    OnIDChanged();
                }
            }
        }
        /// <summary>
        /// Backing field for the entity key; it is changed only through ID, so change tracking sees
        /// every change.
        /// </summary>
        private global::System.Guid _ID;
        /// <summary>
        /// A partial method with no implementing declaration is dropped along with its calls, so
        /// these hooks do nothing unless another part of FactGraph defines them.
        /// </summary>
        partial void OnIDChanging(global::System.Guid value);
        partial void OnIDChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.Nullable<global::System.Double> QantificationCycle
        {
            get
            {
                return _QantificationCycle;
            }
            // Unlike ID, this setter has no equality guard. Assigning the value the property
            // already holds still calls both hooks and both change reports.
            set
            {
                OnQantificationCycleChanging(value);
                ReportPropertyChanging("QantificationCycle");
                // SetValidValue accepts any Nullable<double>, including null, so clearing this
                // value stores null instead of throwing.
                _QantificationCycle = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("QantificationCycle");
                OnQantificationCycleChanged();
            }
        }
        private global::System.Nullable<global::System.Double> _QantificationCycle;
        partial void OnQantificationCycleChanging(global::System.Nullable<global::System.Double> value);
        partial void OnQantificationCycleChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.Nullable<global::System.Double> QuantificationFluorescence
        {
            get
            {
                return _QuantificationFluorescence;
            }
            set
            {
                // Same unguarded pattern as QantificationCycle; null is a valid value and is
                // stored as given.
                OnQuantificationFluorescenceChanging(value);
                ReportPropertyChanging("QuantificationFluorescence");
                _QuantificationFluorescence = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("QuantificationFluorescence");
                OnQuantificationFluorescenceChanged();
            }
        }
        private global::System.Nullable<global::System.Double> _QuantificationFluorescence;
        partial void OnQuantificationFluorescenceChanging(global::System.Nullable<global::System.Double> value);
        partial void OnQuantificationFluorescenceChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.Nullable<global::System.Double> EndPointFluorescence
        {
            get
            {
                return _EndPointFluorescence;
            }
            set
            {
                OnEndPointFluorescenceChanging(value);
                ReportPropertyChanging("EndPointFluorescence");
                // No setter in this class derives one reading from another. EndPointFluorescence,
                // QuantificationFluorescence and QantificationCycle each hold only what a caller
                // assigns.
                _EndPointFluorescence = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("EndPointFluorescence");
                OnEndPointFluorescenceChanged();
            }
        }
        private global::System.Nullable<global::System.Double> _EndPointFluorescence;
        partial void OnEndPointFluorescenceChanging(global::System.Nullable<global::System.Double> value);
        partial void OnEndPointFluorescenceChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.Nullable<global::System.Boolean> IsExcluded
        {
            get
            {
                return _IsExcluded;
            }
            set
            {
                // Nothing here links IsExcluded to ExcludingReason. Either one can be set, changed
                // or cleared without the other, and both start as null.
                OnIsExcludedChanging(value);
                ReportPropertyChanging("IsExcluded");
                _IsExcluded = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsExcluded");
                OnIsExcludedChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _IsExcluded;
        partial void OnIsExcludedChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnIsExcludedChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.Nullable<global::System.Double> QuantityBasedOnStandards
        {
            get
            {
                return _QuantityBasedOnStandards;
            }
            set
            {
                OnQuantityBasedOnStandardsChanging(value);
                ReportPropertyChanging("QuantityBasedOnStandards");
                // Null is allowed and stored; no range check is made on the double.
                _QuantityBasedOnStandards = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("QuantityBasedOnStandards");
                OnQuantityBasedOnStandardsChanged();
            }
        }
        private global::System.Nullable<global::System.Double> _QuantityBasedOnStandards;
        partial void OnQuantityBasedOnStandardsChanging(global::System.Nullable<global::System.Double> value);
        partial void OnQuantityBasedOnStandardsChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.Nullable<global::System.DateTime> LastEditDate
        {
            get
            {
                return _LastEditDate;
            }
            set
            {
                OnLastEditDateChanging(value);
                ReportPropertyChanging("LastEditDate");
                // No setter here stamps LastEditDate or CreationDate. They hold whatever the
                // caller assigns, and a new FactGraph leaves both null until then.
                _LastEditDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastEditDate");
                OnLastEditDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _LastEditDate;
        partial void OnLastEditDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnLastEditDateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.Nullable<global::System.DateTime> CreationDate
        {
            get
            {
                return _CreationDate;
            }
            set
            {
                OnCreationDateChanging(value);
                ReportPropertyChanging("CreationDate");
                // CreationDate is not set by either the constructor or CreateFactGraph, so it
                // stays null unless assigned.
                _CreationDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationDate");
                OnCreationDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _CreationDate;
        partial void OnCreationDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnCreationDateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String ExcludingReason
        {
            get
            {
                return _ExcludingReason;
            }
            set
            {
                OnExcludingReasonChanging(value);
                ReportPropertyChanging("ExcludingReason");
                // Passing true to SetValidValue allows null, so clearing the reason stores null.
                // Color and TemplateColor pass false instead.
                _ExcludingReason = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ExcludingReason");
                OnExcludingReasonChanged();
            }
        }
        private global::System.String _ExcludingReason;
        partial void OnExcludingReasonChanging(global::System.String value);
        partial void OnExcludingReasonChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.Nullable<global::System.Double> GeneConcentration
        {
            get
            {
                return _GeneConcentration;
            }
            set
            {
                OnGeneConcentrationChanging(value);
                ReportPropertyChanging("GeneConcentration");
                // Another independent nullable double; storing it triggers no recalculation of
                // other fields.
                _GeneConcentration = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("GeneConcentration");
                OnGeneConcentrationChanged();
            }
        }
        private global::System.Nullable<global::System.Double> _GeneConcentration;
        partial void OnGeneConcentrationChanging(global::System.Nullable<global::System.Double> value);
        partial void OnGeneConcentrationChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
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
                // With false, a null Color throws a ConstraintException. By then OnColorChanging
                // and ReportPropertyChanging have already run, so a hook implementation cannot
                // assume the change will complete.
                _Color = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Color");
                OnColorChanged();
            }
        }
        private global::System.String _Color;
        partial void OnColorChanging(global::System.String value);
        partial void OnColorChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String CalculatedCall
        {
            get
            {
                return _CalculatedCall;
            }
            set
            {
                OnCalculatedCallChanging(value);
                ReportPropertyChanging("CalculatedCall");
                // The nullable flag is true, so a null CalculatedCall is accepted and stored.
                _CalculatedCall = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CalculatedCall");
                OnCalculatedCallChanged();
            }
        }
        private global::System.String _CalculatedCall;
        partial void OnCalculatedCallChanging(global::System.String value);
        partial void OnCalculatedCallChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.Nullable<global::System.Double> Slope
        {
            get
            {
                return _Slope;
            }
            set
            {
                OnSlopeChanging(value);
                ReportPropertyChanging("Slope");
                // Slope is stored as given, null included; nothing here derives it from the other
                // values.
                _Slope = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Slope");
                OnSlopeChanged();
            }
        }
        private global::System.Nullable<global::System.Double> _Slope;
        partial void OnSlopeChanging(global::System.Nullable<global::System.Double> value);
        partial void OnSlopeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String TemplateColor
        {
            get
            {
                return _TemplateColor;
            }
            set
            {
                OnTemplateColorChanging(value);
                ReportPropertyChanging("TemplateColor");
                // Same non-null rule as Color. A FactGraph made with the parameterless constructor
                // leaves both fields null until they are assigned, but null can never be assigned
                // back.
                _TemplateColor = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("TemplateColor");
                OnTemplateColorChanged();
            }
        }
        private global::System.String _TemplateColor;
        partial void OnTemplateColorChanging(global::System.String value);
        partial void OnTemplateColorChanged();

        #endregion

    
        #region Complex Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmComplexPropertyAttribute()]
        [DataMember()]
        [SoapElement(IsNullable = true)]
        [XmlElement(IsNullable = true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public global::Telvimex.LC120.Infrastructure.Interface.DomainModel.CalculationAlgoParams CalculationAlgoParams
        {
            get
            {
                // GetValidValue is called with isNullable false. On the first read, while the
                // initialized flag is still false, a null field is replaced by a new empty
                // CalculationAlgoParams owned by this entity, so reading an unset value gives an
                // instance rather than null. Setting the flag afterwards stops later reads from
                // creating another one.
                _CalculationAlgoParams = GetValidValue(_CalculationAlgoParams, "CalculationAlgoParams", false, _CalculationAlgoParamsInitialized) as CalculationAlgoParams;
                _CalculationAlgoParamsInitialized = true;
                return _CalculationAlgoParams;
            }
            set
            {
                OnCalculationAlgoParamsChanging(value);
                ReportPropertyChanging("CalculationAlgoParams");
                // SetValidValue detaches the old complex object from this entity and attaches the
                // new one, so a CalculationAlgoParams instance has one owner at a time. A null
                // value is stored as null, and because the flag is set next, the getter returns
                // that null instead of creating an instance.
                _CalculationAlgoParams = SetValidValue(_CalculationAlgoParams, value, "CalculationAlgoParams");
                _CalculationAlgoParamsInitialized = true;
                ReportPropertyChanged("CalculationAlgoParams");
                OnCalculationAlgoParamsChanged();
            }
        }
        private global::Telvimex.LC120.Infrastructure.Interface.DomainModel.CalculationAlgoParams _CalculationAlgoParams;
        /// <summary>
        /// Stays false until the complex property is first read or written. It tells GetValidValue
        /// whether it may still create a default instance.
        /// </summary>
        private bool _CalculationAlgoParamsInitialized;
        partial void OnCalculationAlgoParamsChanging(global::Telvimex.LC120.Infrastructure.Interface.DomainModel.CalculationAlgoParams value);
        partial void OnCalculationAlgoParamsChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactGraph_DimGene", "DimGene")]
        public global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimGene DimGene
        {
            get
            {
                // The related DimGene is not kept in a field. The association name and role select
                // the EntityReference for FK_FactGraph_DimGene, and Value returns the DimGene
                // currently linked, or null if none is loaded or attached. Whether a read fetches
                // it from the database depends on the context's lazy-loading setting; otherwise
                // DimGeneReference.Load brings it in.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimGene>("PCRModel.FK_FactGraph_DimGene", "DimGene").Value;
            }
            // Assigning Value creates or replaces the link, and relationship fix-up updates the
            // other end; assigning null removes the link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimGene>("PCRModel.FK_FactGraph_DimGene", "DimGene").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimGene> DimGeneReference
        {
            get
            {
                // Returns the EntityReference itself, so callers can Load it or read its EntityKey
                // without materializing the DimGene.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimGene>("PCRModel.FK_FactGraph_DimGene", "DimGene");
            }
            set
            {
                // A null value is ignored and leaves the existing reference in place. A non-null
                // one goes to InitializeRelatedReference, which attaches a reference object that
                // arrived through serialization, as the DataMember attribute allows.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimGene>("PCRModel.FK_FactGraph_DimGene", "DimGene", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactGraph_DimReaction", "DimReaction")]
        public global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimReaction DimReaction
        {
            get
            {
                // The association and role strings must match the model exactly; a mismatch is
                // detected only at run time, when this getter runs.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimReaction>("PCRModel.FK_FactGraph_DimReaction", "DimReaction").Value;
            }
            // As with DimGene, assigning a DimReaction links it and assigning null unlinks it.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimReaction>("PCRModel.FK_FactGraph_DimReaction", "DimReaction").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimReaction> DimReactionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimReaction>("PCRModel.FK_FactGraph_DimReaction", "DimReaction");
            }
            set
            {
                // Null is ignored here too; only a non-null deserialized reference is attached.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimReaction>("PCRModel.FK_FactGraph_DimReaction", "DimReaction", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactGraph_DimRun", "DimRun")]
        public global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimRun DimRun
        {
            get
            {
                // Returns the linked DimRun, or null when the reference has nothing loaded or
                // attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimRun>("PCRModel.FK_FactGraph_DimRun", "DimRun").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimRun>("PCRModel.FK_FactGraph_DimRun", "DimRun").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimRun> DimRunReference
        {
            get
            {
                // Exposes the reference object for FK_FactGraph_DimRun, so it can be loaded
                // explicitly or its key inspected.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimRun>("PCRModel.FK_FactGraph_DimRun", "DimRun");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimRun>("PCRModel.FK_FactGraph_DimRun", "DimRun", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactAmplificationValue_FactGraph", "FactAmplificationValue")]
        public EntityCollection<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.FactAmplificationValue> FactAmplificationValue
        {
            get
            {
                // GetRelatedCollection returns the live EntityCollection for this graph. Adding or
                // removing items changes the relationship itself, and the collection is empty
                // until its items are loaded or attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.FactAmplificationValue>("PCRModel.FK_FactAmplificationValue_FactGraph", "FactAmplificationValue");
            }
            set
            {
                // Only a non-null collection is passed to InitializeRelatedCollection for
                // attaching after deserialization; null leaves the current collection untouched.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.FactAmplificationValue>("PCRModel.FK_FactAmplificationValue_FactGraph", "FactAmplificationValue", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactMeltingValue_FactGraph", "FactMeltingValue")]
        public EntityCollection<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.FactMeltingValue> FactMeltingValue
        {
            get
            {
                // Uses the same association, FK_FactMeltingValue_FactGraph, as
                // FactMeltingValue.FactGraph, so the two describe one link. For example, after
                // graph.FactMeltingValue.Add(v), fix-up makes v.FactGraph return graph.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.FactMeltingValue>("PCRModel.FK_FactMeltingValue_FactGraph", "FactMeltingValue");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.FactMeltingValue>("PCRModel.FK_FactMeltingValue_FactGraph", "FactMeltingValue", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FactGraphFactMeltingFirstDerivativeValue", "FactMeltingFirstDerivativeValue")]
        public EntityCollection<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.FactMeltingFirstDerivativeValue> FactMeltingFirstDerivativeValue
        {
            get
            {
                // This association name has no FK_ prefix, unlike the others. GetRelatedCollection
                // resolves it by this exact string, so it must match the model's association name
                // character for character.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.FactMeltingFirstDerivativeValue>("PCRModel.FactGraphFactMeltingFirstDerivativeValue", "FactMeltingFirstDerivativeValue");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.FactMeltingFirstDerivativeValue>("PCRModel.FactGraphFactMeltingFirstDerivativeValue", "FactMeltingFirstDerivativeValue", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="FactMeltingValue")]
    [DataContract(IsReference=true)]
    public partial class FactMeltingValue : EntityObject
    {
        public FactMeltingValue() {
            // As in FactGraph, each new melting value gets a random key through the ID setter,
            // which runs the ID hooks during construction.
            this.ID = System.Guid.NewGuid();
        }
        /// <summary>
        /// Create a new FactMeltingValue object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        public static FactMeltingValue CreateFactMeltingValue(global::System.Guid id)
        {
            FactMeltingValue factMeltingValue = new FactMeltingValue();
            // Replaces the constructor's random key with id. No other property is set, so every
            // nullable reading starts as null.
            factMeltingValue.ID = id;
            return factMeltingValue;
        }
        
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Guid ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // Same equality guard as FactGraph.ID: reassigning the current key does nothing,
                // and changing the key of a tracked entity is refused by ReportPropertyChanging.
                if (_ID != value)
                {
                    OnIDChanging(value);
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                    OnIDChanged();
                }
            }
        }
        private global::System.Guid _ID;
        partial void OnIDChanging(global::System.Guid value);
        partial void OnIDChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.Nullable<global::System.Double> Fluorescence
        {
            get
            {
                return _Fluorescence;
            }
            set
            {
                OnFluorescenceChanging(value);
                ReportPropertyChanging("Fluorescence");
                // Fluorescence, Temperature and Time are independent nullable doubles; null is
                // stored as given, and nothing here checks their ranges.
                _Fluorescence = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Fluorescence");
                OnFluorescenceChanged();
            }
        }
        private global::System.Nullable<global::System.Double> _Fluorescence;
        partial void OnFluorescenceChanging(global::System.Nullable<global::System.Double> value);
        partial void OnFluorescenceChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.Nullable<global::System.Double> Temperature
        {
            get
            {
                return _Temperature;
            }
            set
            {
                OnTemperatureChanging(value);
                ReportPropertyChanging("Temperature");
                _Temperature = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Temperature");
                OnTemperatureChanged();
            }
        }
        private global::System.Nullable<global::System.Double> _Temperature;
        partial void OnTemperatureChanging(global::System.Nullable<global::System.Double> value);
        partial void OnTemperatureChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.Nullable<global::System.Double> Time
        {
            get
            {
                return _Time;
            }
            set
            {
                OnTimeChanging(value);
                ReportPropertyChanging("Time");
                // Time is stored as a plain double, with no unit conversion or ordering check
                // against other values of the same graph.
                _Time = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Time");
                OnTimeChanged();
            }
        }
        private global::System.Nullable<global::System.Double> _Time;
        partial void OnTimeChanging(global::System.Nullable<global::System.Double> value);
        partial void OnTimeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.Nullable<global::System.Guid> StepID
        {
            get
            {
                return _StepID;
            }
            set
            {
                OnStepIDChanging(value);
                ReportPropertyChanging("StepID");
                // StepID is a plain nullable Guid value with no relationship declared in this
                // class, so nothing checks it against any other entity.
                _StepID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("StepID");
                OnStepIDChanged();
            }
        }
        private global::System.Nullable<global::System.Guid> _StepID;
        partial void OnStepIDChanging(global::System.Nullable<global::System.Guid> value);
        partial void OnStepIDChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactMeltingValue_FactGraph", "FactGraph")]
        public global::Telvimex.LC120.Infrastructure.Interface.DomainModel.FactGraph FactGraph
        {
            get
            {
                // This is the other end of FactGraph.FactMeltingValue. Setting FactGraph here adds
                // this value to that graph's collection through relationship fix-up, and assigning
                // null removes it.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.FactGraph>("PCRModel.FK_FactMeltingValue_FactGraph", "FactGraph").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.FactGraph>("PCRModel.FK_FactMeltingValue_FactGraph", "FactGraph").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.FactGraph> FactGraphReference
        {
            get
            {
                // Returns the EntityReference for the shared association, so it can be loaded or
                // its key read without materializing the graph.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.FactGraph>("PCRModel.FK_FactMeltingValue_FactGraph", "FactGraph");
            }
            set
            {
                // A null assignment is ignored. A non-null reference from deserialization is
                // attached through InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.FactGraph>("PCRModel.FK_FactMeltingValue_FactGraph", "FactGraph", value);
                }
            }
        }

        #endregion

    }

}
