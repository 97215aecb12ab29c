#pragma warning disable 1591

namespace Telvimex.LC120.Infrastructure.Interface.DomainModel
{
    #region Complex Types

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmComplexTypeAttribute(NamespaceName="PCRModel", Name="CalculationAlgoParams")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class CalculationAlgoParams : global::System.Data.Objects.DataClasses.ComplexObject
    {
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public static CalculationAlgoParams CreateCalculationAlgoParams(double p1, double p2, double p3, double p4, double p5, double p6, double p7, double p8, double p9, double p10)
        {
            CalculationAlgoParams calculationAlgoParams = new CalculationAlgoParams();
            calculationAlgoParams.P1 = p1;
            calculationAlgoParams.P2 = p2;
            calculationAlgoParams.P3 = p3;
            calculationAlgoParams.P4 = p4;
            calculationAlgoParams.P5 = p5;
            calculationAlgoParams.P6 = p6;
            calculationAlgoParams.P7 = p7;
            calculationAlgoParams.P8 = p8;
            calculationAlgoParams.P9 = p9;
            calculationAlgoParams.P10 = p10;
            return calculationAlgoParams;
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double P1
        {
            get
            {
                return _P1;
            }
            set
            {
                OnP1Changing(value);
                ReportPropertyChanging("P1");
                _P1 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("P1");
                OnP1Changed();
            }
        }
        private double _P1;
        partial void OnP1Changing(double value);
        partial void OnP1Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double P2
        {
            get
            {
                return _P2;
            }
            set
            {
                OnP2Changing(value);
                ReportPropertyChanging("P2");
                _P2 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("P2");
                OnP2Changed();
            }
        }
        private double _P2;
        partial void OnP2Changing(double value);
        partial void OnP2Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double P3
        {
            get
            {
                return _P3;
            }
            set
            {
                OnP3Changing(value);
                ReportPropertyChanging("P3");
                _P3 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("P3");
                OnP3Changed();
            }
        }
        private double _P3;
        partial void OnP3Changing(double value);
        partial void OnP3Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double P4
        {
            get
            {
                return _P4;
            }
            set
            {
                OnP4Changing(value);
                ReportPropertyChanging("P4");
                _P4 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("P4");
                OnP4Changed();
            }
        }
        private double _P4;
        partial void OnP4Changing(double value);
        partial void OnP4Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double P5
        {
            get
            {
                return _P5;
            }
            set
            {
                OnP5Changing(value);
                ReportPropertyChanging("P5");
                _P5 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("P5");
                OnP5Changed();
            }
        }
        private double _P5;
        partial void OnP5Changing(double value);
        partial void OnP5Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double P6
        {
            get
            {
                return _P6;
            }
            set
            {
                OnP6Changing(value);
                ReportPropertyChanging("P6");
                _P6 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("P6");
                OnP6Changed();
            }
        }
        private double _P6;
        partial void OnP6Changing(double value);
        partial void OnP6Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double P7
        {
            get
            {
                return _P7;
            }
            set
            {
                OnP7Changing(value);
                ReportPropertyChanging("P7");
                _P7 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("P7");
                OnP7Changed();
            }
        }
        private double _P7;
        partial void OnP7Changing(double value);
        partial void OnP7Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double P8
        {
            get
            {
                return _P8;
            }
            set
            {
                OnP8Changing(value);
                ReportPropertyChanging("P8");
                _P8 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("P8");
                OnP8Changed();
            }
        }
        private double _P8;
        partial void OnP8Changing(double value);
        partial void OnP8Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double P9
        {
            get
            {
                return _P9;
            }
            set
            {
                OnP9Changing(value);
                ReportPropertyChanging("P9");
                _P9 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("P9");
                OnP9Changed();
            }
        }
        private double _P9;
        partial void OnP9Changing(double value);
        partial void OnP9Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double P10
        {
            get
            {
                return _P10;
            }
            set
            {
                OnP10Changing(value);
                ReportPropertyChanging("P10");
                _P10 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("P10");
                OnP10Changed();
            }
        }
        private double _P10;
        partial void OnP10Changing(double value);
        partial void OnP10Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> OptimalModel
        {
            get
            {
                return _OptimalModel;
            }
            set
            {
                OnOptimalModelChanging(value);
                ReportPropertyChanging("OptimalModel");
                _OptimalModel = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("OptimalModel");
                OnOptimalModelChanged();
            }
        }
        private global::System.Nullable<int> _OptimalModel;
        partial void OnOptimalModelChanging(global::System.Nullable<int> value);
        partial void OnOptimalModelChanged();
    }

    #endregion
    
}
#pragma warning restore 1591
