#pragma warning disable 1591

namespace Telvimex.LC120.Infrastructure.Interface.DomainModel
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="Step")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class Step : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public static Step CreateStep(global::System.Guid id, global::Telvimex.LC120.Infrastructure.Interface.DomainModel.TouchDownProperties touchDown)
        {
            Step step = new Step();
            step.ID = id;
            step.TouchDown = global::System.Data.Objects.DataClasses.StructuralObject.VerifyComplexObjectIsNotNull(touchDown, "TouchDown");
            return step;
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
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
                    _ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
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
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> Number
        {
            get
            {
                return _Number;
            }
            set
            {
                OnNumberChanging(value);
                ReportPropertyChanging("Number");
                _Number = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Number");
                OnNumberChanged();
            }
        }
        private global::System.Nullable<int> _Number;
        partial void OnNumberChanging(global::System.Nullable<int> value);
        partial void OnNumberChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Type
        {
            get
            {
                return _Type;
            }
            set
            {
                OnTypeChanging(value);
                ReportPropertyChanging("Type");
                _Type = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Type");
                OnTypeChanged();
            }
        }
        private string _Type;
        partial void OnTypeChanging(string value);
        partial void OnTypeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                OnDescriptionChanging(value);
                ReportPropertyChanging("Description");
                _Description = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private string _Description;
        partial void OnDescriptionChanging(string value);
        partial void OnDescriptionChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<double> Temperature
        {
            get
            {
                return _Temperature;
            }
            set
            {
                OnTemperatureChanging(value);
                ReportPropertyChanging("Temperature");
                _Temperature = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Temperature");
                OnTemperatureChanged();
            }
        }
        private global::System.Nullable<double> _Temperature;
        partial void OnTemperatureChanging(global::System.Nullable<double> value);
        partial void OnTemperatureChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<double> Ramp
        {
            get
            {
                return _Ramp;
            }
            set
            {
                OnRampChanging(value);
                ReportPropertyChanging("Ramp");
                _Ramp = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Ramp");
                OnRampChanged();
            }
        }
        private global::System.Nullable<double> _Ramp;
        partial void OnRampChanging(global::System.Nullable<double> value);
        partial void OnRampChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<double> Duration
        {
            get
            {
                return _Duration;
            }
            set
            {
                OnDurationChanging(value);
                ReportPropertyChanging("Duration");
                _Duration = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Duration");
                OnDurationChanged();
            }
        }
        private global::System.Nullable<double> _Duration;
        partial void OnDurationChanging(global::System.Nullable<double> value);
        partial void OnDurationChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DataAcquisition
        {
            get
            {
                return _DataAcquisition;
            }
            set
            {
                OnDataAcquisitionChanging(value);
                ReportPropertyChanging("DataAcquisition");
                _DataAcquisition = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DataAcquisition");
                OnDataAcquisitionChanged();
            }
        }
        private string _DataAcquisition;
        partial void OnDataAcquisitionChanging(string value);
        partial void OnDataAcquisitionChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<double> TemperatureChange
        {
            get
            {
                return _TemperatureChange;
            }
            set
            {
                OnTemperatureChangeChanging(value);
                ReportPropertyChanging("TemperatureChange");
                _TemperatureChange = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TemperatureChange");
                OnTemperatureChangeChanged();
            }
        }
        private global::System.Nullable<double> _TemperatureChange;
        partial void OnTemperatureChangeChanging(global::System.Nullable<double> value);
        partial void OnTemperatureChangeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<double> DurationChange
        {
            get
            {
                return _DurationChange;
            }
            set
            {
                OnDurationChangeChanging(value);
                ReportPropertyChanging("DurationChange");
                _DurationChange = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DurationChange");
                OnDurationChangeChanged();
            }
        }
        private global::System.Nullable<double> _DurationChange;
        partial void OnDurationChangeChanging(global::System.Nullable<double> value);
        partial void OnDurationChangeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> GotoCycleNumber
        {
            get
            {
                return _GotoCycleNumber;
            }
            set
            {
                OnGotoCycleNumberChanging(value);
                ReportPropertyChanging("GotoCycleNumber");
                _GotoCycleNumber = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("GotoCycleNumber");
                OnGotoCycleNumberChanged();
            }
        }
        private global::System.Nullable<int> _GotoCycleNumber;
        partial void OnGotoCycleNumberChanging(global::System.Nullable<int> value);
        partial void OnGotoCycleNumberChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> Repeat
        {
            get
            {
                return _Repeat;
            }
            set
            {
                OnRepeatChanging(value);
                ReportPropertyChanging("Repeat");
                _Repeat = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Repeat");
                OnRepeatChanged();
            }
        }
        private global::System.Nullable<int> _Repeat;
        partial void OnRepeatChanging(global::System.Nullable<int> value);
        partial void OnRepeatChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<double> GradientBeginTemperature
        {
            get
            {
                return _GradientBeginTemperature;
            }
            set
            {
                OnGradientBeginTemperatureChanging(value);
                ReportPropertyChanging("GradientBeginTemperature");
                _GradientBeginTemperature = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("GradientBeginTemperature");
                OnGradientBeginTemperatureChanged();
            }
        }
        private global::System.Nullable<double> _GradientBeginTemperature;
        partial void OnGradientBeginTemperatureChanging(global::System.Nullable<double> value);
        partial void OnGradientBeginTemperatureChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<double> GradientEndTemperature
        {
            get
            {
                return _GradientEndTemperature;
            }
            set
            {
                OnGradientEndTemperatureChanging(value);
                ReportPropertyChanging("GradientEndTemperature");
                _GradientEndTemperature = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("GradientEndTemperature");
                OnGradientEndTemperatureChanged();
            }
        }
        private global::System.Nullable<double> _GradientEndTemperature;
        partial void OnGradientEndTemperatureChanging(global::System.Nullable<double> value);
        partial void OnGradientEndTemperatureChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                _LastEditDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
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
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                _CreationDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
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
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<double> AcquisitionInterval
        {
            get
            {
                return _AcquisitionInterval;
            }
            set
            {
                OnAcquisitionIntervalChanging(value);
                ReportPropertyChanging("AcquisitionInterval");
                _AcquisitionInterval = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AcquisitionInterval");
                OnAcquisitionIntervalChanged();
            }
        }
        private global::System.Nullable<double> _AcquisitionInterval;
        partial void OnAcquisitionIntervalChanging(global::System.Nullable<double> value);
        partial void OnAcquisitionIntervalChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmComplexPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [global::System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public global::Telvimex.LC120.Infrastructure.Interface.DomainModel.TouchDownProperties TouchDown
        {
            get
            {
                _TouchDown = GetValidValue(_TouchDown, "TouchDown", false, _TouchDownInitialized);
                _TouchDownInitialized = true;
                return _TouchDown;
            }
            set
            {
                OnTouchDownChanging(value);
                ReportPropertyChanging("TouchDown");
                _TouchDown = SetValidValue(_TouchDown, value, "TouchDown");
                _TouchDownInitialized = true;
                ReportPropertyChanged("TouchDown");
                OnTouchDownChanged();
            }
        }
        private global::Telvimex.LC120.Infrastructure.Interface.DomainModel.TouchDownProperties _TouchDown;
        partial void OnTouchDownChanging(global::Telvimex.LC120.Infrastructure.Interface.DomainModel.TouchDownProperties value);
        partial void OnTouchDownChanged();
        private bool _TouchDownInitialized;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_DataAcquisition_DimCategory", "DimCategory")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimCategory DimCategory
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimCategory>("PCRModel.FK_DataAcquisition_DimCategory", "DimCategory").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimCategory>("PCRModel.FK_DataAcquisition_DimCategory", "DimCategory").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimCategory> DimCategoryReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimCategory>("PCRModel.FK_DataAcquisition_DimCategory", "DimCategory");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.DimCategory>("PCRModel.FK_DataAcquisition_DimCategory", "DimCategory", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_Step_ThermalProfile", "ThermalProfile")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Telvimex.LC120.Infrastructure.Interface.DomainModel.ThermalProfile ThermalProfile
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.ThermalProfile>("PCRModel.FK_Step_ThermalProfile", "ThermalProfile").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.ThermalProfile>("PCRModel.FK_Step_ThermalProfile", "ThermalProfile").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.ThermalProfile> ThermalProfileReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.ThermalProfile>("PCRModel.FK_Step_ThermalProfile", "ThermalProfile");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.ThermalProfile>("PCRModel.FK_Step_ThermalProfile", "ThermalProfile", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("PCRModel", "FK_Step_ThermalProgram", "ThermalProgram")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Telvimex.LC120.Infrastructure.Interface.DomainModel.ThermalProgram ThermalProgram
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.ThermalProgram>("PCRModel.FK_Step_ThermalProgram", "ThermalProgram").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.ThermalProgram>("PCRModel.FK_Step_ThermalProgram", "ThermalProgram").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.ThermalProgram> ThermalProgramReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.ThermalProgram>("PCRModel.FK_Step_ThermalProgram", "ThermalProgram");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Telvimex.LC120.Infrastructure.Interface.DomainModel.ThermalProgram>("PCRModel.FK_Step_ThermalProgram", "ThermalProgram", value);
                }
            }
        }
    
    }
    
    #endregion
    
}
#pragma warning restore 1591
