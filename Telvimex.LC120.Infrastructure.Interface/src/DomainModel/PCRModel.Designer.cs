#pragma warning disable 1591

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
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="DimRun")]
    public partial class DimRun : EntityObject
    {
        /// <summary>
        /// Create a new DimRun object with a new ID.
        /// </summary>
        public DimRun()
        {
            ID = global::System.Guid.NewGuid();
        }

        /// <summary>
        /// Create a new DimRun object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        /// <param name="plateRowsCount">Initial value of the PlateRowsCount property.</param>
        /// <param name="plateColumnsCount">Initial value of the PlateColumnsCount property.</param>
        /// <param name="showMeasurementEventsWarning">Initial value of the ShowMeasurementEventsWarning property.</param>
        public static DimRun CreateDimRun(global::System.Guid id, global::System.Int32 plateRowsCount, global::System.Int32 plateColumnsCount, global::System.Boolean showMeasurementEventsWarning)
        {
            DimRun dimRun = new DimRun();
            dimRun.ID = id;
            dimRun.PlateRowsCount = plateRowsCount;
            dimRun.PlateColumnsCount = plateColumnsCount;
            dimRun.ShowMeasurementEventsWarning = showMeasurementEventsWarning;
            return dimRun;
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
        public Nullable<global::System.DateTime> RunDate
        {
            get
            {
                return _RunDate;
            }
            set
            {
                OnRunDateChanging(value);
                ReportPropertyChanging("RunDate");
                _RunDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RunDate");
                OnRunDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _RunDate;
        partial void OnRunDateChanging(Nullable<global::System.DateTime> value);
        partial void OnRunDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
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
        partial void OnDescriptionChanging(global::System.String value);
        partial void OnDescriptionChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String Instrument
        {
            get
            {
                return _Instrument;
            }
            set
            {
                OnInstrumentChanging(value);
                ReportPropertyChanging("Instrument");
                _Instrument = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Instrument");
                OnInstrumentChanged();
            }
        }
        private global::System.String _Instrument;
        partial void OnInstrumentChanging(global::System.String value);
        partial void OnInstrumentChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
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
        partial void OnCreationDateChanging(Nullable<global::System.DateTime> value);
        partial void OnCreationDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String InstrumentSoftwareVersion
        {
            get
            {
                return _InstrumentSoftwareVersion;
            }
            set
            {
                OnInstrumentSoftwareVersionChanging(value);
                ReportPropertyChanging("InstrumentSoftwareVersion");
                _InstrumentSoftwareVersion = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("InstrumentSoftwareVersion");
                OnInstrumentSoftwareVersionChanged();
            }
        }
        private global::System.String _InstrumentSoftwareVersion;
        partial void OnInstrumentSoftwareVersionChanging(global::System.String value);
        partial void OnInstrumentSoftwareVersionChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String InstrumentSoftware
        {
            get
            {
                return _InstrumentSoftware;
            }
            set
            {
                OnInstrumentSoftwareChanging(value);
                ReportPropertyChanging("InstrumentSoftware");
                _InstrumentSoftware = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("InstrumentSoftware");
                OnInstrumentSoftwareChanged();
            }
        }
        private global::System.String _InstrumentSoftware;
        partial void OnInstrumentSoftwareChanging(global::System.String value);
        partial void OnInstrumentSoftwareChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String CalculationAlgoSignature
        {
            get
            {
                return _CalculationAlgoSignature;
            }
            set
            {
                OnCalculationAlgoSignatureChanging(value);
                ReportPropertyChanging("CalculationAlgoSignature");
                _CalculationAlgoSignature = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CalculationAlgoSignature");
                OnCalculationAlgoSignatureChanged();
            }
        }
        private global::System.String _CalculationAlgoSignature;
        partial void OnCalculationAlgoSignatureChanging(global::System.String value);
        partial void OnCalculationAlgoSignatureChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 PlateRowsCount
        {
            get
            {
                return _PlateRowsCount;
            }
            set
            {
                OnPlateRowsCountChanging(value);
                ReportPropertyChanging("PlateRowsCount");
                _PlateRowsCount = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PlateRowsCount");
                OnPlateRowsCountChanged();
            }
        }
        private global::System.Int32 _PlateRowsCount;
        partial void OnPlateRowsCountChanging(global::System.Int32 value);
        partial void OnPlateRowsCountChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 PlateColumnsCount
        {
            get
            {
                return _PlateColumnsCount;
            }
            set
            {
                OnPlateColumnsCountChanging(value);
                ReportPropertyChanging("PlateColumnsCount");
                _PlateColumnsCount = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PlateColumnsCount");
                OnPlateColumnsCountChanged();
            }
        }
        private global::System.Int32 _PlateColumnsCount;
        partial void OnPlateColumnsCountChanging(global::System.Int32 value);
        partial void OnPlateColumnsCountChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> RunEndDate
        {
            get
            {
                return _RunEndDate;
            }
            set
            {
                OnRunEndDateChanging(value);
                ReportPropertyChanging("RunEndDate");
                _RunEndDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RunEndDate");
                OnRunEndDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _RunEndDate;
        partial void OnRunEndDateChanging(Nullable<global::System.DateTime> value);
        partial void OnRunEndDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> RunAbortDate
        {
            get
            {
                return _RunAbortDate;
            }
            set
            {
                OnRunAbortDateChanging(value);
                ReportPropertyChanging("RunAbortDate");
                _RunAbortDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RunAbortDate");
                OnRunAbortDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _RunAbortDate;
        partial void OnRunAbortDateChanging(Nullable<global::System.DateTime> value);
        partial void OnRunAbortDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Boolean ShowMeasurementEventsWarning
        {
            get
            {
                return _ShowMeasurementEventsWarning;
            }
            set
            {
                OnShowMeasurementEventsWarningChanging(value);
                ReportPropertyChanging("ShowMeasurementEventsWarning");
                _ShowMeasurementEventsWarning = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ShowMeasurementEventsWarning");
                OnShowMeasurementEventsWarningChanged();
            }
        }
        private global::System.Boolean _ShowMeasurementEventsWarning;
        partial void OnShowMeasurementEventsWarningChanging(global::System.Boolean value);
        partial void OnShowMeasurementEventsWarningChanged();

        #endregion

        
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimRun_DimExperiment", "DimExperiment")]
        public DimExperiment DimExperiment
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimExperiment>("PCRModel.FK_DimRun_DimExperiment", "DimExperiment").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimExperiment>("PCRModel.FK_DimRun_DimExperiment", "DimExperiment").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<DimExperiment> DimExperimentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimExperiment>("PCRModel.FK_DimRun_DimExperiment", "DimExperiment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimExperiment>("PCRModel.FK_DimRun_DimExperiment", "DimExperiment", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimRun_ThermalProfile", "ThermalProfile")]
        public ThermalProfile ThermalProfile
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ThermalProfile>("PCRModel.FK_DimRun_ThermalProfile", "ThermalProfile").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ThermalProfile>("PCRModel.FK_DimRun_ThermalProfile", "ThermalProfile").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<ThermalProfile> ThermalProfileReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ThermalProfile>("PCRModel.FK_DimRun_ThermalProfile", "ThermalProfile");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ThermalProfile>("PCRModel.FK_DimRun_ThermalProfile", "ThermalProfile", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactGraph_DimRun", "FactGraph")]
        public EntityCollection<FactGraph> FactGraph
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<FactGraph>("PCRModel.FK_FactGraph_DimRun", "FactGraph");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<FactGraph>("PCRModel.FK_FactGraph_DimRun", "FactGraph", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactRunEvent_DimRun", "FactRunEvent")]
        public EntityCollection<FactRunEvent> FactRunEvents
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<FactRunEvent>("PCRModel.FK_FactRunEvent_DimRun", "FactRunEvent");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<FactRunEvent>("PCRModel.FK_FactRunEvent_DimRun", "FactRunEvent", value);
                }
            }
        }

        #endregion
    }

    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public class DimSample
    {
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="DimStudy")]
    public partial class DimStudy : EntityObject
    {
        /// <summary>
        /// Create a new DimStudy object with a new ID.
        /// </summary>
        public DimStudy()
        {
            ID = global::System.Guid.NewGuid();
        }

        /// <summary>
        /// Create a new DimStudy object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        public static DimStudy CreateDimStudy(global::System.Guid id)
        {
            DimStudy dimStudy = new DimStudy();
            dimStudy.ID = id;
            return dimStudy;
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
                _LastEditDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastEditDate");
                OnLastEditDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _LastEditDate;
        partial void OnLastEditDateChanging(Nullable<global::System.DateTime> value);
        partial void OnLastEditDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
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
        partial void OnCreationDateChanging(Nullable<global::System.DateTime> value);
        partial void OnCreationDateChanged();

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DimProject_DimStudy", "DimProject")]
        public EntityCollection<DimProject> DimProject
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DimProject>("PCRModel.FK_DimProject_DimStudy", "DimProject");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DimProject>("PCRModel.FK_DimProject_DimStudy", "DimProject", value);
                }
            }
        }

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="FactAmplificationValue")]
    public partial class FactAmplificationValue : EntityObject
    {
        /// <summary>
        /// Create a new FactAmplificationValue object with a new ID.
        /// </summary>
        public FactAmplificationValue()
        {
            ID = global::System.Guid.NewGuid();
        }

        /// <summary>
        /// Create a new FactAmplificationValue object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        public static FactAmplificationValue CreateFactAmplificationValue(global::System.Guid id)
        {
            FactAmplificationValue factAmplificationValue = new FactAmplificationValue();
            factAmplificationValue.ID = id;
            return factAmplificationValue;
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
        public Nullable<global::System.Double> Fluorescence
        {
            get
            {
                return _Fluorescence;
            }
            set
            {
                OnFluorescenceChanging(value);
                ReportPropertyChanging("Fluorescence");
                _Fluorescence = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Fluorescence");
                OnFluorescenceChanged();
            }
        }
        private Nullable<global::System.Double> _Fluorescence;
        partial void OnFluorescenceChanging(Nullable<global::System.Double> value);
        partial void OnFluorescenceChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Double> Cycle
        {
            get
            {
                return _Cycle;
            }
            set
            {
                OnCycleChanging(value);
                ReportPropertyChanging("Cycle");
                _Cycle = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Cycle");
                OnCycleChanged();
            }
        }
        private Nullable<global::System.Double> _Cycle;
        partial void OnCycleChanging(Nullable<global::System.Double> value);
        partial void OnCycleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Double> Temperature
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
        private Nullable<global::System.Double> _Temperature;
        partial void OnTemperatureChanging(Nullable<global::System.Double> value);
        partial void OnTemperatureChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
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
                _LastEditDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastEditDate");
                OnLastEditDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _LastEditDate;
        partial void OnLastEditDateChanging(Nullable<global::System.DateTime> value);
        partial void OnLastEditDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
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
        partial void OnCreationDateChanging(Nullable<global::System.DateTime> value);
        partial void OnCreationDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Double> Time
        {
            get
            {
                return _Time;
            }
            set
            {
                OnTimeChanging(value);
                ReportPropertyChanging("Time");
                _Time = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Time");
                OnTimeChanged();
            }
        }
        private Nullable<global::System.Double> _Time;
        partial void OnTimeChanging(Nullable<global::System.Double> value);
        partial void OnTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Double> NormalizedFluorescence
        {
            get
            {
                return _NormalizedFluorescence;
            }
            set
            {
                OnNormalizedFluorescenceChanging(value);
                ReportPropertyChanging("NormalizedFluorescence");
                _NormalizedFluorescence = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("NormalizedFluorescence");
                OnNormalizedFluorescenceChanged();
            }
        }
        private Nullable<global::System.Double> _NormalizedFluorescence;
        partial void OnNormalizedFluorescenceChanging(Nullable<global::System.Double> value);
        partial void OnNormalizedFluorescenceChanged();

        #endregion
        

        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactAmplificationValue_FactGraph", "FactGraph")]
        public FactGraph FactGraph
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<FactGraph>("PCRModel.FK_FactAmplificationValue_FactGraph", "FactGraph").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<FactGraph>("PCRModel.FK_FactAmplificationValue_FactGraph", "FactGraph").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<FactGraph> FactGraphReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<FactGraph>("PCRModel.FK_FactAmplificationValue_FactGraph", "FactGraph");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<FactGraph>("PCRModel.FK_FactAmplificationValue_FactGraph", "FactGraph", value);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="FactDetectionFormat")]
    public partial class FactDetectionFormat : EntityObject
    {
        /// <summary>
        /// Create a new FactDetectionFormat object with a new ID.
        /// </summary>
        public FactDetectionFormat()
        {
            ID = global::System.Guid.NewGuid();
        }

        /// <summary>
        /// Create a new FactDetectionFormat object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        public static FactDetectionFormat CreateFactDetectionFormat(global::System.Guid id)
        {
            FactDetectionFormat factDetectionFormat = new FactDetectionFormat();
            factDetectionFormat.ID = id;
            return factDetectionFormat;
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
        public Nullable<global::System.Double> QuantFactor
        {
            get
            {
                return _QuantFactor;
            }
            set
            {
                OnQuantFactorChanging(value);
                ReportPropertyChanging("QuantFactor");
                _QuantFactor = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("QuantFactor");
                OnQuantFactorChanged();
            }
        }
        private Nullable<global::System.Double> _QuantFactor;
        partial void OnQuantFactorChanging(Nullable<global::System.Double> value);
        partial void OnQuantFactorChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Double> MeltFactor
        {
            get
            {
                return _MeltFactor;
            }
            set
            {
                OnMeltFactorChanging(value);
                ReportPropertyChanging("MeltFactor");
                _MeltFactor = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MeltFactor");
                OnMeltFactorChanged();
            }
        }
        private Nullable<global::System.Double> _MeltFactor;
        partial void OnMeltFactorChanging(Nullable<global::System.Double> value);
        partial void OnMeltFactorChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Double> IntegrationTime
        {
            get
            {
                return _IntegrationTime;
            }
            set
            {
                OnIntegrationTimeChanging(value);
                ReportPropertyChanging("IntegrationTime");
                _IntegrationTime = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IntegrationTime");
                OnIntegrationTimeChanged();
            }
        }
        private Nullable<global::System.Double> _IntegrationTime;
        partial void OnIntegrationTimeChanging(Nullable<global::System.Double> value);
        partial void OnIntegrationTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Boolean> IsDynamicIntegrationTime
        {
            get
            {
                return _IsDynamicIntegrationTime;
            }
            set
            {
                OnIsDynamicIntegrationTimeChanging(value);
                ReportPropertyChanging("IsDynamicIntegrationTime");
                _IsDynamicIntegrationTime = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsDynamicIntegrationTime");
                OnIsDynamicIntegrationTimeChanged();
            }
        }
        private Nullable<global::System.Boolean> _IsDynamicIntegrationTime;
        partial void OnIsDynamicIntegrationTimeChanging(Nullable<global::System.Boolean> value);
        partial void OnIsDynamicIntegrationTimeChanged();

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactDetectionFormat_DimCategory", "DimCategory")]
        public DimCategory DimCategory
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_FactDetectionFormat_DimCategory", "DimCategory").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_FactDetectionFormat_DimCategory", "DimCategory").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<DimCategory> DimCategoryReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimCategory>("PCRModel.FK_FactDetectionFormat_DimCategory", "DimCategory");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimCategory>("PCRModel.FK_FactDetectionFormat_DimCategory", "DimCategory", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_FactDetectionFormat_DimExperiment", "DimExperiment")]
        public DimExperiment DimExperiment
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimExperiment>("PCRModel.FK_FactDetectionFormat_DimExperiment", "DimExperiment").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimExperiment>("PCRModel.FK_FactDetectionFormat_DimExperiment", "DimExperiment").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<DimExperiment> DimExperimentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimExperiment>("PCRModel.FK_FactDetectionFormat_DimExperiment", "DimExperiment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimExperiment>("PCRModel.FK_FactDetectionFormat_DimExperiment", "DimExperiment", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("PCRModel", "FactRealIntegrationTimeFactDetectionFormat", "FactRealIntegrationTime")]
        public EntityCollection<FactRealIntegrationTime> FactRealIntegrationTime
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<FactRealIntegrationTime>("PCRModel.FactRealIntegrationTimeFactDetectionFormat", "FactRealIntegrationTime");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<FactRealIntegrationTime>("PCRModel.FactRealIntegrationTimeFactDetectionFormat", "FactRealIntegrationTime", value);
                }
            }
        }

        #endregion
    }

    #endregion
}
