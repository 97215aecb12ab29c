using System;
using System.Data.EntityClient;
using System.Data.Metadata.Edm;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Telvimex.LC120.Infrastructure.Interface.DomainModel
{
    #region Contexts

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public class PCREntities : ObjectContext
    {
        #region Constructors

        /// <summary>
        /// Initializes a new PCREntities object using the connection string found in the 'PCREntities' section of the application configuration file.
        /// </summary>
        public PCREntities() : base("name=PCREntities", "PCREntities")
        {
            // The "name=" prefix makes Entity Framework read the connection string from the
            // application configuration file. The second argument names the entity container that
            // the entity set names below are resolved against. With lazy loading on, a navigation
            // property loads its related rows the first time it is read, but only while the
            // context is open and the entity is attached.
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Initialize a new PCREntities object.
        /// </summary>
        public PCREntities(string connectionString) : base(connectionString, "PCREntities")
        {
            // The string may be a full entity connection string or a "name=" reference. Lazy
            // loading is switched on here too, so every constructor gives the same loading
            // behaviour.
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Initialize a new PCREntities object.
        /// </summary>
        public PCREntities(EntityConnection connection) : base(connection, "PCREntities")
        {
            // The caller owns the connection. Lazy loading is set here as well, so navigation
            // reads query the database through this connection.
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        #endregion

        #region ObjectSet Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<DimAnalysis> DimAnalysis
        {
            get
            {
                // The set is created on first access and cached for the life of the context. The
                // check-then-assign has no lock, and an ObjectContext is meant for one thread at a
                // time.
                if ((_DimAnalysis == null))
                {
                    _DimAnalysis = base.CreateObjectSet<DimAnalysis>("DimAnalysis");
                }
                return _DimAnalysis;
            }
        }
        private ObjectSet<DimAnalysis> _DimAnalysis;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<DimCategory> DimCategory
        {
            get
            {
                if ((_DimCategory == null))
                {
                    _DimCategory = base.CreateObjectSet<DimCategory>("DimCategory");
                }
                return _DimCategory;
            }
        }
        private ObjectSet<DimCategory> _DimCategory;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<DimCondition> DimCondition
        {
            get
            {
                if ((_DimCondition == null))
                {
                    _DimCondition = base.CreateObjectSet<DimCondition>("DimCondition");
                }
                return _DimCondition;
            }
        }
        private ObjectSet<DimCondition> _DimCondition;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<DimExperiment> DimExperiment
        {
            get
            {
                if ((_DimExperiment == null))
                {
                    _DimExperiment = base.CreateObjectSet<DimExperiment>("DimExperiment");
                }
                return _DimExperiment;
            }
        }
        private ObjectSet<DimExperiment> _DimExperiment;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<DimGene> DimGene
        {
            get
            {
                if ((_DimGene == null))
                {
                    _DimGene = base.CreateObjectSet<DimGene>("DimGene");
                }
                return _DimGene;
            }
        }
        private ObjectSet<DimGene> _DimGene;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<DimGroup> DimGroup
        {
            get
            {
                if ((_DimGroup == null))
                {
                    _DimGroup = base.CreateObjectSet<DimGroup>("DimGroup");
                }
                return _DimGroup;
            }
        }
        private ObjectSet<DimGroup> _DimGroup;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<DimPlate> DimPlate
        {
            get
            {
                if ((_DimPlate == null))
                {
                    _DimPlate = base.CreateObjectSet<DimPlate>("DimPlate");
                }
                return _DimPlate;
            }
        }
        private ObjectSet<DimPlate> _DimPlate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<DimPosition> DimPosition
        {
            get
            {
                if ((_DimPosition == null))
                {
                    _DimPosition = base.CreateObjectSet<DimPosition>("DimPosition");
                }
                return _DimPosition;
            }
        }
        private ObjectSet<DimPosition> _DimPosition;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<DimProject> DimProject
        {
            get
            {
                if ((_DimProject == null))
                {
                    _DimProject = base.CreateObjectSet<DimProject>("DimProject");
                }
                return _DimProject;
            }
        }
        private ObjectSet<DimProject> _DimProject;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<DimReaction> DimReaction
        {
            get
            {
                if ((_DimReaction == null))
                {
                    _DimReaction = base.CreateObjectSet<DimReaction>("DimReaction");
                }
                return _DimReaction;
            }
        }
        private ObjectSet<DimReaction> _DimReaction;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<DimRun> DimRun
        {
            get
            {
                if ((_DimRun == null))
                {
                    _DimRun = base.CreateObjectSet<DimRun>("DimRun");
                }
                return _DimRun;
            }
        }
        private ObjectSet<DimRun> _DimRun;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<DimStudy> DimStudy
        {
            get
            {
                if ((_DimStudy == null))
                {
                    _DimStudy = base.CreateObjectSet<DimStudy>("DimStudy");
                }
                return _DimStudy;
            }
        }
        private ObjectSet<DimStudy> _DimStudy;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<FactAmplificationValue> FactAmplificationValue
        {
            get
            {
                if ((_FactAmplificationValue == null))
                {
                    _FactAmplificationValue = base.CreateObjectSet<FactAmplificationValue>("FactAmplificationValue");
                }
                return _FactAmplificationValue;
            }
        }
        private ObjectSet<FactAmplificationValue> _FactAmplificationValue;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<FactAnalysisParameter> FactAnalysisParameter
        {
            get
            {
                if ((_FactAnalysisParameter == null))
                {
                    _FactAnalysisParameter = base.CreateObjectSet<FactAnalysisParameter>("FactAnalysisParameter");
                }
                return _FactAnalysisParameter;
            }
        }
        private ObjectSet<FactAnalysisParameter> _FactAnalysisParameter;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<FactDetectionFormat> FactDetectionFormat
        {
            get
            {
                if ((_FactDetectionFormat == null))
                {
                    _FactDetectionFormat = base.CreateObjectSet<FactDetectionFormat>("FactDetectionFormat");
                }
                return _FactDetectionFormat;
            }
        }
        private ObjectSet<FactDetectionFormat> _FactDetectionFormat;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<FactGeneRole> FactGeneRole
        {
            get
            {
                if ((_FactGeneRole == null))
                {
                    _FactGeneRole = base.CreateObjectSet<FactGeneRole>("FactGeneRole");
                }
                return _FactGeneRole;
            }
        }
        private ObjectSet<FactGeneRole> _FactGeneRole;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<FactGraph> FactGraph
        {
            get
            {
                if ((_FactGraph == null))
                {
                    _FactGraph = base.CreateObjectSet<FactGraph>("FactGraph");
                }
                return _FactGraph;
            }
        }
        private ObjectSet<FactGraph> _FactGraph;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<FactMeltingValue> FactMeltingValue
        {
            get
            {
                if ((_FactMeltingValue == null))
                {
                    _FactMeltingValue = base.CreateObjectSet<FactMeltingValue>("FactMeltingValue");
                }
                return _FactMeltingValue;
            }
        }
        private ObjectSet<FactMeltingValue> _FactMeltingValue;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<FactSampleRole> FactSampleRole
        {
            get
            {
                if ((_FactSampleRole == null))
                {
                    _FactSampleRole = base.CreateObjectSet<FactSampleRole>("FactSampleRole");
                }
                return _FactSampleRole;
            }
        }
        private ObjectSet<FactSampleRole> _FactSampleRole;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Step> Step
        {
            get
            {
                if ((_Step == null))
                {
                    _Step = base.CreateObjectSet<Step>("Step");
                }
                return _Step;
            }
        }
        private ObjectSet<Step> _Step;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<ThermalProfile> ThermalProfile
        {
            get
            {
                if ((_ThermalProfile == null))
                {
                    _ThermalProfile = base.CreateObjectSet<ThermalProfile>("ThermalProfile");
                }
                return _ThermalProfile;
            }
        }
        private ObjectSet<ThermalProfile> _ThermalProfile;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<ThermalProgram> ThermalProgram
        {
            get
            {
                if ((_ThermalProgram == null))
                {
                    _ThermalProgram = base.CreateObjectSet<ThermalProgram>("ThermalProgram");
                }
                return _ThermalProgram;
            }
        }
        private ObjectSet<ThermalProgram> _ThermalProgram;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<FactMeltingFirstDerivativeValue> FactMeltingFirstDerivativeValue
        {
            get
            {
                if ((_FactMeltingFirstDerivativeValue == null))
                {
                    _FactMeltingFirstDerivativeValue = base.CreateObjectSet<FactMeltingFirstDerivativeValue>("FactMeltingFirstDerivativeValue");
                }
                return _FactMeltingFirstDerivativeValue;
            }
        }
        private ObjectSet<FactMeltingFirstDerivativeValue> _FactMeltingFirstDerivativeValue;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<FactRealIntegrationTime> FactRealIntegrationTimeSet
        {
            get
            {
                if ((_FactRealIntegrationTimeSet == null))
                {
                    // The entity set name ends in "Set" and does not match the type name. The
                    // string must equal the set name in the model, not the class name, or set
                    // creation fails at run time.
                    _FactRealIntegrationTimeSet = base.CreateObjectSet<FactRealIntegrationTime>("FactRealIntegrationTimeSet");
                }
                return _FactRealIntegrationTimeSet;
            }
        }
        private ObjectSet<FactRealIntegrationTime> _FactRealIntegrationTimeSet;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<FactRunEvent> FactRunEventSet
        {
            get
            {
                if ((_FactRunEventSet == null))
                {
                    // As with the set above, this string is the model's entity set name
                    // ("FactRunEventSet"), not the type name.
                    _FactRunEventSet = base.CreateObjectSet<FactRunEvent>("FactRunEventSet");
                }
                return _FactRunEventSet;
            }
        }
        private ObjectSet<FactRunEvent> _FactRunEventSet;

        #endregion
        #region AddTo Methods
    
        /// <summary>
        /// Deprecated Method for adding a new object to the DimAnalysis EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDimAnalysis(DimAnalysis dimAnalysis)
        {
            // The set name string must match the DimAnalysis entity set in the model. The object
            // is only tracked as Added; nothing is written until the context saves changes.
            base.AddObject("DimAnalysis", dimAnalysis);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the DimCategory EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDimCategory(DimCategory dimCategory)
        {
            base.AddObject("DimCategory", dimCategory);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the DimCondition EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDimCondition(DimCondition dimCondition)
        {
            base.AddObject("DimCondition", dimCondition);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the DimExperiment EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDimExperiment(DimExperiment dimExperiment)
        {
            base.AddObject("DimExperiment", dimExperiment);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the DimGene EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDimGene(DimGene dimGene)
        {
            base.AddObject("DimGene", dimGene);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the DimGroup EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDimGroup(DimGroup dimGroup)
        {
            base.AddObject("DimGroup", dimGroup);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the DimPlate EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDimPlate(DimPlate dimPlate)
        {
            base.AddObject("DimPlate", dimPlate);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the DimPosition EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDimPosition(DimPosition dimPosition)
        {
            base.AddObject("DimPosition", dimPosition);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the DimProject EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDimProject(DimProject dimProject)
        {
            base.AddObject("DimProject", dimProject);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the DimReaction EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDimReaction(DimReaction dimReaction)
        {
            base.AddObject("DimReaction", dimReaction);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the DimRun EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDimRun(DimRun dimRun)
        {
            base.AddObject("DimRun", dimRun);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the DimStudy EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDimStudy(DimStudy dimStudy)
        {
            base.AddObject("DimStudy", dimStudy);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the FactAmplificationValue EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToFactAmplificationValue(FactAmplificationValue factAmplificationValue)
        {
            base.AddObject("FactAmplificationValue", factAmplificationValue);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the FactAnalysisParameter EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToFactAnalysisParameter(FactAnalysisParameter factAnalysisParameter)
        {
            base.AddObject("FactAnalysisParameter", factAnalysisParameter);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the FactDetectionFormat EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToFactDetectionFormat(FactDetectionFormat factDetectionFormat)
        {
            base.AddObject("FactDetectionFormat", factDetectionFormat);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the FactGeneRole EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToFactGeneRole(FactGeneRole factGeneRole)
        {
            base.AddObject("FactGeneRole", factGeneRole);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the FactGraph EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToFactGraph(FactGraph factGraph)
        {
            base.AddObject("FactGraph", factGraph);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the FactMeltingValue EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToFactMeltingValue(FactMeltingValue factMeltingValue)
        {
            base.AddObject("FactMeltingValue", factMeltingValue);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the FactSampleRole EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToFactSampleRole(FactSampleRole factSampleRole)
        {
            base.AddObject("FactSampleRole", factSampleRole);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Step EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToStep(Step step)
        {
            // The object is only tracked as Added until the context saves changes.
            base.AddObject("Step", step);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the ThermalProfile EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToThermalProfile(ThermalProfile thermalProfile)
        {
            base.AddObject("ThermalProfile", thermalProfile);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the ThermalProgram EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToThermalProgram(ThermalProgram thermalProgram)
        {
            base.AddObject("ThermalProgram", thermalProgram);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the FactMeltingFirstDerivativeValue EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToFactMeltingFirstDerivativeValue(FactMeltingFirstDerivativeValue factMeltingFirstDerivativeValue)
        {
            base.AddObject("FactMeltingFirstDerivativeValue", factMeltingFirstDerivativeValue);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the FactRealIntegrationTimeSet EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToFactRealIntegrationTimeSet(FactRealIntegrationTime factRealIntegrationTime)
        {
            // The set name passed here must match the one used by the FactRealIntegrationTimeSet
            // property. If they differ, the object is added to a set the property does not expose.
            base.AddObject("FactRealIntegrationTimeSet", factRealIntegrationTime);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the FactRunEventSet EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToFactRunEventSet(FactRunEvent factRunEvent)
        {
            // The set name must stay "FactRunEventSet" to match the FactRunEventSet property and
            // the model.
            base.AddObject("FactRunEventSet", factRunEvent);
        }

        #endregion
    }

    #endregion

    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="DimAnalysis")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class DimAnalysis : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new DimAnalysis object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        public static DimAnalysis CreateDimAnalysis(global::System.Guid id)
        {
            // Only the key is set. Every other scalar starts as null, and no project or role links
            // exist until they are assigned.
            return new DimAnalysis
            {
                ID = id,
            };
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
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    // The equality check above means assigning the same key again raises no change
                    // events. This lets the factory method set the key on a new object. Entity
                    // Framework rejects a key change on an entity it already tracks, so only
                    // assign a different ID before the object is attached.
                    ReportPropertyChanged("ID");
                }
            }
        }
        private global::System.Guid _ID;
        /// <summary>
        /// This is the backing field for LastEditDate. It is declared here, away from its property,
        /// with no effect on behaviour.
        /// </summary>
        private global::System.Nullable<global::System.DateTime> _LastEditDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Type
        {
            get
            {
                return _Type;
            }
            set
            {
                ReportPropertyChanging("Type");
                // Passing true allows null, which matches IsNullable=true on this column. Change
                // events are reported even when the value is unchanged.
                _Type = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Type");
            }
        }
        private global::System.String _Type;
    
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
                ReportPropertyChanging("Name");
                // Passing true allows null, in line with IsNullable=true. Unlike ID, this setter
                // reports a change on every assignment, even the same value.
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> LastEditDate
        {
            get
            {
                return _LastEditDate;
            }
            set
            {
                ReportPropertyChanging("LastEditDate");
                // Null is a valid value here. Every assignment is reported as a change, even when
                // the date is unchanged.
                _LastEditDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastEditDate");
            }
        }
        /// <summary>
        /// This is the backing field for CreationDate, which follows.
        /// </summary>
        private global::System.Nullable<global::System.DateTime> _CreationDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> CreationDate
        {
            get
            {
                return _CreationDate;
            }
            set
            {
                ReportPropertyChanging("CreationDate");
                // Null is a valid value here. Every assignment is reported as a change.
                _CreationDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationDate");
            }
        }

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimAnalysis_DimProject", "DimProject")]
        public DimProject DimProject
        {
            get
            {
                // The relationship name must carry the "PCRModel." namespace and match the
                // association in the model exactly. With lazy loading on, reading Value on an
                // attached entity queries the project if it has not been loaded yet. The result is
                // null when there is no related project or the entity is detached and the project
                // was never loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimProject>("PCRModel.FK_DimAnalysis_DimProject", "DimProject").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimProject>("PCRModel.FK_DimAnalysis_DimProject", "DimProject").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DimProject> DimProjectReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimProject>("PCRModel.FK_DimAnalysis_DimProject", "DimProject");
            }
            set
            {
                // A null value is ignored, so assigning null here does not clear the link; to
                // clear it, set DimProject to null instead. InitializeRelatedReference is meant
                // for attaching a deserialized reference to an entity that is not yet tracked by a
                // context.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimProject>("PCRModel.FK_DimAnalysis_DimProject", "DimProject", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactGeneRole_DimAnalysis", "FactGeneRole")]
        public EntityCollection<FactGeneRole> FactGeneRole
        {
            get
            {
                // The returned collection is owned by the relationship manager. Add and remove
                // items through it rather than replacing it. Enumerating it on an attached entity
                // may lazily load the related rows.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<FactGeneRole>("PCRModel.FK_FactGeneRole_DimAnalysis", "FactGeneRole");
            }
            set
            {
                // A null value is ignored, so a collection cannot be cleared this way; the setter
                // only hooks up a deserialized collection on an untracked entity.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<FactGeneRole>("PCRModel.FK_FactGeneRole_DimAnalysis", "FactGeneRole", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactSampleRole_DimAnalysis", "FactSampleRole")]
        public EntityCollection<FactSampleRole> FactSampleRole
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<FactSampleRole>("PCRModel.FK_FactSampleRole_DimAnalysis", "FactSampleRole");
            }
            set
            {
                // A null value is ignored; the setter only hooks up a deserialized collection on
                // an untracked entity.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<FactSampleRole>("PCRModel.FK_FactSampleRole_DimAnalysis", "FactSampleRole", value);
                }
            }
        }

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="DimCondition")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class DimCondition : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new DimCondition object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        public static DimCondition CreateDimCondition(global::System.Guid id)
        {
            // Only the key is set. Name starts as null and no category is linked.
            return new DimCondition
            {
                ID = id,
            };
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
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    // A change is reported only when the key actually differs. Changing the key of
                    // a tracked entity is rejected by Entity Framework, so set it before
                    // attaching.
                    ReportPropertyChanged("ID");
                }
            }
        }
        private global::System.Guid _ID;
    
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
                ReportPropertyChanging("Name");
                // Passing true allows null, in line with IsNullable=true. A change is reported on
                // every assignment.
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimCondition_DimCategory", "DimCategory")]
        public DimCategory DimCategory
        {
            get
            {
                // The relationship name must match the model association exactly. Reading the
                // value may trigger a lazy load while the entity is attached, and returns null
                // when no category is linked.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_DimCondition_DimCategory", "DimCategory").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_DimCondition_DimCategory", "DimCategory").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DimCategory> DimCategoryReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_DimCondition_DimCategory", "DimCategory");
            }
            set
            {
                // A null value is ignored; clear the link through DimCategory instead.
                // InitializeRelatedReference is meant for a deserialized reference on an entity
                // that is not yet tracked.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimCategory>("PCRModel.FK_DimCondition_DimCategory", "DimCategory", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimReaction_DimCondition", "DimReaction")]
        public EntityCollection<DimReaction> DimReaction
        {
            get
            {
                // The returned collection belongs to the relationship manager. Enumerating it
                // while the entity is attached may trigger a lazy load of reactions for this
                // condition.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DimReaction>("PCRModel.FK_DimReaction_DimCondition", "DimReaction");
            }
            set
            {
                // A null value is ignored; the setter only hooks up a deserialized collection on
                // an untracked entity.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DimReaction>("PCRModel.FK_DimReaction_DimCondition", "DimReaction", value);
                }
            }
        }

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="DimGroup")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class DimGroup : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new DimGroup object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        public static DimGroup CreateDimGroup(global::System.Guid id)
        {
            // Only the key is set. Name, Type and both dates start as null.
            return new DimGroup
            {
                ID = id,
            };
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
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    // A change is reported only when the key actually differs. Changing the key of
                    // a tracked entity is rejected by Entity Framework, so set it before
                    // attaching.
                    ReportPropertyChanged("ID");
                }
            }
        }
        private global::System.Guid _ID;
        /// <summary>
        /// This is the backing field for LastEditDate, declared away from its property, with no
        /// effect on behaviour.
        /// </summary>
        private global::System.Nullable<global::System.DateTime> _LastEditDate;
    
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
                ReportPropertyChanging("Name");
                // Passing true allows null, in line with IsNullable=true. A change is reported on
                // every assignment.
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Type
        {
            get
            {
                return _Type;
            }
            set
            {
                ReportPropertyChanging("Type");
                // Passing true allows null, in line with IsNullable=true. A change is reported on
                // every assignment.
                _Type = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Type");
            }
        }
        private global::System.String _Type;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> LastEditDate
        {
            get
            {
                return _LastEditDate;
            }
            set
            {
                ReportPropertyChanging("LastEditDate");
                // Null is a valid value here. Every assignment is reported as a change.
                _LastEditDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastEditDate");
            }
        }
        /// <summary>
        /// This is the backing field for CreationDate, which follows.
        /// </summary>
        private global::System.Nullable<global::System.DateTime> _CreationDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> CreationDate
        {
            get
            {
                return _CreationDate;
            }
            set
            {
                ReportPropertyChanging("CreationDate");
                // Null is a valid value here. Every assignment is reported as a change.
                _CreationDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationDate");
            }
        }

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimReaction_DimGroup", "DimReaction")]
        public EntityCollection<DimReaction> DimReaction
        {
            get
            {
                // The returned collection belongs to the relationship manager. Enumerating it
                // while the entity is attached may trigger a lazy load of reactions in this group.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DimReaction>("PCRModel.FK_DimReaction_DimGroup", "DimReaction");
            }
            set
            {
                // A null value is ignored; the setter only hooks up a deserialized collection on
                // an untracked entity.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DimReaction>("PCRModel.FK_DimReaction_DimGroup", "DimReaction", value);
                }
            }
        }

        #endregion
    }

    #endregion

}
