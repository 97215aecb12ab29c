namespace Telvimex.LabCore.UI.Controls.ViewModels
{ 
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using ComponentModel;
    using Filter;
    using Filter.Properties;
    using Telvimex.LabCore.UI.Controls.Tools;
    using Tools;

    /// <summary>
    /// View model for a single filter item aka filter control.
    /// </summary>
    public class TelvimexFilterItemViewModel : ObservableObject, IDataErrorInfo
    {
        #region Fields
        
        private EventHandler<EventArgs> filterCriteriaChanged;

        private readonly ObservableCollection<FieldMetadata> filterFields;

        private FieldMetadata selectedField;

        private BinaryOperator selectedOperator;

        private object selectedValue;

        private string selectedDisplayText;

        private IEnumerable<BinaryOperator> operators;

        private Dictionary<TypeCode, string> typeDisplayNames;

        private string errorMessage;

        private bool convertDateTimesToUtc;

        private ValidationState validationState;

        private string dateText;

        private string timeText;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when [filter criteria changed].
        /// </summary>
        public event EventHandler<EventArgs> FilterCriteriaChanged
        {
            add { filterCriteriaChanged += value; }
            remove { filterCriteriaChanged -= value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexFilterItemViewModel"/> class.
        /// </summary>
        /// <param name="filterFields">The available filter fields.</param>
        public TelvimexFilterItemViewModel([NotNull] ObservableCollection<FieldMetadata> filterFields)
        {
            Guard.ArgumentIsNotNull(filterFields, "filterFields");

            this.filterFields = filterFields;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexFilterItemViewModel" /> class.
        /// </summary>
        /// <param name="filterFields">The filter fields.</param>
        /// <param name="field">The field.</param>
        /// <param name="binaryOperator">The binary operator.</param>
        /// <param name="value">The value.</param>
        /// <param name="isRuntimeCreated"></param>
        /// <exception cref="System.ArgumentNullException">filterFields</exception>
        public TelvimexFilterItemViewModel([NotNull] ObservableCollection<FieldMetadata> filterFields, FieldMetadata field,
                                        BinaryOperator binaryOperator, object value, bool isRuntimeCreated)
        {
            Guard.ArgumentIsNotNull(filterFields, "filterFields");

            this.filterFields = filterFields;

            if (field != null)
            {
                if (isRuntimeCreated)
                {
                    this.selectedField = field;
                }
                else
                {
                    // When loading from a filter file the field is matched by FieldName against
                    // filterFields; if no field has that name, selectedField stays null and no
                    // operators are loaded.
                    this.selectedField = filterFields.FirstOrDefault(f => f.FieldName == field.FieldName);
                }
                

                if (this.selectedField != null)
                {
                    this.operators = OperatorProvider.GetOperators(this.selectedField);
                }
            }
            
            // Operators is null here if no field was resolved, and the operator is then left
            // unset.
            if (binaryOperator != null && this.Operators != null)
            {
                // The operator is matched by runtime type, so the instance kept is the one from
                // the provider's list rather than the passed one, and the ComboBox can select it
                // by reference.
                this.selectedOperator = this.Operators.FirstOrDefault(o => o.GetType() == binaryOperator.GetType());
            }

            if (value != null)
            {
                // Values found in the field's default list, and DateTime and bool values, are
                // stored as typed values; any other string becomes display text; a non-null value
                // of any other type is dropped.
                if ((this.DefaultValues != null && this.DefaultValues.Any(d => d.Value.Equals(value))) || value is DateTime || value is Boolean)
                {
                    this.selectedValue = value;
                }
                else
                {
                    var valueAsString = value as string;
                    if (valueAsString != null)
                    {
                        this.selectedDisplayText = valueAsString;
                    }
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether DateTimes should be automatically converted to UTC. 
        /// </summary>
        public bool ConvertDateTimesToUtc
        {
            get { return this.convertDateTimesToUtc; }
            set
            {
                this.convertDateTimesToUtc = value;
                this.OnPropertyChanged(() => this.ConvertDateTimesToUtc);
            }
        }

        /// <summary>
        /// Gets the default values for a filter, if there any.
        /// </summary>
        public DefaultValueCollection DefaultValues
        {
            get
            {
                DefaultValueCollection defaultValues = null;
                if (this.SelectedField != null)
                {
                    defaultValues = this.SelectedField.DefaultValues;
                }

                return defaultValues;
            }
        }

        /// <summary>
        /// Gets a list of available operators for the current field.
        /// </summary>
        public IEnumerable<BinaryOperator> Operators
        {
            get
            {
                return this.operators;
            }
            set
            {
                if (!ReferenceEquals(value, this.operators))
                {
                    this.operators = value;
                    this.OnPropertyChanged(() => this.Operators);
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected operator.
        /// </summary>
        public BinaryOperator SelectedOperator
        {
            get
            {
                return this.selectedOperator;
            }
            set
            {
                if (!ReferenceEquals(value, this.selectedOperator))
                {
                    this.selectedOperator = value;
                    this.OnPropertyChanged(() => this.SelectedOperator);
                    this.OnFilterCriteriaChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the value representing the filter criterion.
        /// </summary>
        public object SelectedValue
        {
            get
            {
                return this.selectedValue;
            }
            set
            {
                // The comparison is done before conversion, so setting the same local time again
                // while UTC mode is on is not treated as equal to the stored UTC value.
                if (!object.Equals(value, this.selectedValue))
                {
                    // With UTC conversion on, local and unspecified DateTime values are converted
                    // before they are stored, so selectedValue holds a UTC time in that mode.
                    if (value is DateTime && this.ConvertDateTimesToUtc && ((DateTime)value).Kind != DateTimeKind.Utc)
                    {
                        this.selectedValue = ((DateTime)value).ConvertToUtc();
                    }
                    else
                    {
                        this.selectedValue = value;
                    }
                    // A new value clears any earlier validation error.
                    this.errorMessage = null;
                    this.OnPropertyChanged(() => this.SelectedValue);
                    this.OnFilterCriteriaChanged();
                }
            }
        }

        /// <summary>
        /// Gets value if time selector needs to be shown
        /// </summary>
        public bool TimePickerVisible
        {
            get
            {
                // This throws when no field is selected.
                return !this.selectedField.IsDateOnly;
            }
        }

        /// <summary>
        /// Gets or sets a string representing the filter value for field that implements IConvertible.
        /// </summary>
        public string SelectedDisplayText
        {
            get
            {
                return this.selectedDisplayText;
            }
            set
            {
                if (value != this.selectedDisplayText)
                {
                    this.selectedDisplayText = value;
                    // When the text matches a default's DisplayText, the typed default value is
                    // stored directly without a notification for SelectedValue.
                    if (this.DefaultValues != null && this.DefaultValues.Any(dv => dv.DisplayText == value))
                    {
                        this.selectedValue = this.DefaultValues.First(dv => dv.DisplayText == value).Value;
                    }
                    else if (this.selectedValue != null && this.DefaultValues != null && this.DefaultValues.Any(dv => object.Equals(dv.Value, this.selectedValue)))
                    {
                        this.selectedValue = null;
                    }
                    // Validation and the change event run only when no typed value is held; a
                    // default chosen earlier is dropped when the text no longer matches it.
                    if (this.selectedValue == null)
                    {
                        Validate();
                        this.OnFilterCriteriaChanged();
                    }
                    this.OnPropertyChanged(() => this.SelectedDisplayText);
                }
            }
        }

        private string GetErrorMessage(Type type, object value)
        {
            // Enums and types missing from the table fall back to the general message, which names
            // the field instead of a type.
            if (!type.IsEnum && TypeDisplayNames.ContainsKey(Type.GetTypeCode(type)))
            {
                return string.Format(CultureInfo.CurrentCulture, UIResources.WrongValueMessage,
                                     value,
                                     TypeDisplayNames[Type.GetTypeCode(type)]);

            }
            else
            {
                return string.Format(CultureInfo.CurrentCulture, UIResources.GeneralWrongValueMessage,
                 value,
                 this.selectedField.FieldName);
            }
        }

        /// <summary>
        /// Validates the input value based on the field type.
        /// </summary>
        /// <returns>True if input data is valid, false otherwise</returns>
        public bool Validate()
        {
            this.errorMessage = null;
            if (selectedField != null)
            {
                // The nullable wrapper is removed first, so for example a nullable int field is
                // validated as int.
                Type filterType = UITools.GetGenericType(Type.GetType(selectedField.FieldTypeQualifiedName));

                if (filterType != null)
                {
                    if (Value != null)
                    {
                        try
                        {
                            if (filterType.IsEnum)
                            {
                                // For enums only the conversion is tried; its result is discarded,
                                // since this is a check only.
                                Enum.ToObject(filterType, Value);
                            }
                            else
                            {
                                // Conversion uses the invariant culture, so "1.5" is accepted for
                                // a decimal field while "1,5" fails the check; the result is
                                // discarded.
                                Convert.ChangeType(Value, filterType, CultureInfo.InvariantCulture);
                            }
                        }
                        catch (OverflowException)
                        {
                            this.errorMessage = UIResources.ValueOverflowMessage;
                        }
                        catch (FormatException)
                        {
                            this.errorMessage = GetErrorMessage(filterType, Value);
                        }
                        catch (InvalidCastException)
                        {
                            this.errorMessage = GetErrorMessage(filterType, Value);
                        }
                        catch (ArgumentException)
                        {
                            this.errorMessage = GetErrorMessage(filterType, Value);
                        }
                        // Re-raising the property makes WPF query the indexer again and show the
                        // error.
                        if (errorMessage != null)
                        {
                            this.OnPropertyChanged(() => this.SelectedDisplayText);
                        }
                    }
                    else if (typeof(DateTime).IsAssignableFrom(filterType))
                    {
                        // With no value, a date field is invalid only if the user typed a partial
                        // date or time; both boxes empty counts as valid.
                        if (!String.IsNullOrEmpty(this.DateText) || !String.IsNullOrEmpty(this.TimeText))
                        {
                            this.errorMessage = UIResources.InvalidOrIncompleteDateTime;
                        }
                        if (errorMessage != null)
                        {
                            this.OnPropertyChanged(() => this.SelectedValue);
                        }
                    }
                }
            }
            // Returns true when no field is selected or the type cannot be resolved.
            return this.errorMessage == null;
        }

        /// <summary>
        /// Gets or sets the validation state of the filter value control.
        /// </summary>
        public ValidationState ValidationState
        {
            get
            {
                return this.validationState;
            }
            set
            {
                this.validationState = value;
                this.OnPropertyChanged(() => this.ValidationState);
            }
        }

        /// <summary>
        /// Gets the filter value modified by the user.
        /// </summary>
        public object Value
        {
            get
            {
                // The typed value has priority; otherwise non-empty display text is used, and an
                // empty string gives null.
                object result = null;
                if (SelectedValue != null)
                {
                    result = SelectedValue;
                }
                else
                {
                    if (!String.IsNullOrEmpty(SelectedDisplayText))
                    {
                        result = SelectedDisplayText;
                    }
                }
                return result;
            }
        }

        private Dictionary<TypeCode, string> TypeDisplayNames
        {
            get
            {
                // The table is built on first use and then kept for the life of this instance.
                if (this.typeDisplayNames == null)
                {
                    this.typeDisplayNames = new Dictionary<TypeCode, string>();
                    this.typeDisplayNames.Add(TypeCode.Boolean, UIResources.BooleanType);
                    this.typeDisplayNames.Add(TypeCode.Char, UIResources.CharType);
                    this.typeDisplayNames.Add(TypeCode.DateTime, UIResources.DateTimeType);
                    this.typeDisplayNames.Add(TypeCode.String, UIResources.StringType);
                    this.typeDisplayNames.Add(TypeCode.Decimal, UIResources.NumberType);
                    this.typeDisplayNames.Add(TypeCode.Double, UIResources.NumberType);
                    this.typeDisplayNames.Add(TypeCode.Int16, UIResources.NumberType);
                    this.typeDisplayNames.Add(TypeCode.Int32, UIResources.NumberType);
                    this.typeDisplayNames.Add(TypeCode.Int64, UIResources.NumberType);
                    this.typeDisplayNames.Add(TypeCode.SByte, UIResources.NumberType);
                    this.typeDisplayNames.Add(TypeCode.UInt16, UIResources.NumberType);
                    this.typeDisplayNames.Add(TypeCode.UInt32, UIResources.NumberType);
                    this.typeDisplayNames.Add(TypeCode.UInt64, UIResources.NumberType);
                    this.typeDisplayNames.Add(TypeCode.Single, UIResources.NumberType);
                }
                return this.typeDisplayNames;
            }
        }

        /// <summary>
        /// Gets value if value should show all possible values wich exists in the selected field
        /// </summary>
        public bool ValueListEditable
        {
            get
            {
                return this.SelectedField != null && this.SelectedField.ValueListEditable ;
            }
        }

        /// <summary>
        /// Gets a list of available filter fields.
        /// </summary>
        public IEnumerable<FieldMetadata> FilterFields
        {
            get
            {
                return this.filterFields;
            }
        }

        /// <summary>
        /// Gets or sets the selected field.
        /// </summary>
        public FieldMetadata SelectedField
        {
            get
            {
                return this.selectedField;
            }
            set
            {
                if (!ReferenceEquals(value, this.selectedField))
                {
                    // The event is raised before Operators and the value are reset, so a handler
                    // running at this point still sees the previous field's operator and value.
                    this.selectedField = value;
                    this.OnPropertyChanged(() => this.SelectedField);
                    this.OnFilterCriteriaChanged();
                    if (this.selectedField != null)
                    {
                        this.Operators = OperatorProvider.GetOperators(this.selectedField);
                        // The first operator is set through the field so that no separate change
                        // event fires; the notification follows below.
                        this.selectedOperator = this.Operators.FirstOrDefault();
                        // Both the declared type and its nullable underlying type are checked so
                        // that DateTime and nullable DateTime fields start at the current time.
                        if (typeof(DateTime).IsAssignableFrom(Type.GetType(this.selectedField.FieldTypeQualifiedName)) || 
                            typeof(DateTime).IsAssignableFrom(UITools.GetGenericType(Type.GetType(this.selectedField.FieldTypeQualifiedName))))
                        {
                            this.SelectedValue = this.ConvertDateTimesToUtc ? DateTime.UtcNow : DateTime.Now;
                        }
                        else
                        {
                            this.SelectedValue = null;
                        }
                        // Clearing the text after the value can run validation and raise the
                        // change event again while the value is null.
                        this.SelectedDisplayText = String.Empty;
                        // Validation is suppressed so that a freshly picked field does not show an
                        // error before the user enters a value.
                        this.ValidationState = UI.Controls.ValidationState.ValidationSuppressed;
                        // An error left from the previous field is cleared, and both value
                        // properties are re-raised so the view drops the error.
                        if (this.errorMessage != null)
                        {
                            this.errorMessage = null;
                            this.OnPropertyChanged(() => this.SelectedValue);
                            this.OnPropertyChanged(() => this.SelectedDisplayText);
                        }
                        this.OnPropertyChanged(() => this.SelectedOperator);
                        this.OnPropertyChanged(() => this.DefaultValues);
                        this.OnPropertyChanged(() => this.ValueListEditable);
                        // A new element is returned on every read; raising this property is used
                        // to reset the ComboBox open state.
                        this.OnPropertyChanged(() => this.ItemSelectorTrigger);
                    }
                }
            }
        }

        /// <summary>
        /// Gets a dummy element to work around issues with the ComboBox open status
        /// if focus moves to a different application.
        /// </summary>
        public FrameworkElement ItemSelectorTrigger
        {
            get
            {
                // A new Grid is made on every read so that each notification gives the binding a
                // different object.
                return new Grid();
            }
        }

        /// <summary>
        /// Gets the radio click command.
        /// </summary>
        public ICommand RadioClickCommand
        {
            get { return new DelegateCommand<object>(this.RadioClick); }
        }

        /// <summary>
        /// Gets a value indicating whether [radio true value].
        /// </summary>
        public bool RadioTrueValue
        {
            get
            {
                // True only when the stored value is the boolean true; null or any non-bool gives
                // false for both radios.
                return this.selectedValue != null && this.selectedValue is bool && (bool)this.selectedValue;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [radio false value].
        /// </summary>
        public bool RadioFalseValue
        {
            get
            {
                return this.selectedValue != null && this.selectedValue is bool && !(bool)this.selectedValue;
            }
        }

        /// <summary>
        /// Gets or sets the add filter command.
        /// </summary>
        public ICommand AddFilterCommand { get; set; }

        /// <summary>
        /// Gets or sets the remove filter command.
        /// </summary>
        public ICommand RemoveFilterCommand { get; set; }

        private bool buttonAddIsVisible = true;

        /// <summary>
        /// Gets or sets a value indicating whether [button add is visible].
        /// </summary>
        public bool ButtonAddIsVisible
        {
            get { return this.buttonAddIsVisible; }
            set
            {
                if (value != this.buttonAddIsVisible)
                {
                    this.buttonAddIsVisible = value;
                    this.OnPropertyChanged(() => this.ButtonAddIsVisible);
                }
            }
        }

        private bool buttonRemoveIsEnabled = true;

        /// <summary>
        /// Gets or sets a value indicating whether [button remove is enabled].
        /// </summary>
        public bool ButtonRemoveIsEnabled
        {
            get { return this.buttonRemoveIsEnabled; }
            set
            {
                if (value != this.buttonRemoveIsEnabled)
                {
                    this.buttonRemoveIsEnabled = value;
                    this.OnPropertyChanged(() => this.ButtonRemoveIsEnabled);
                }
            }
        }

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// Overall error message. Not used at the moment.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// The error message that indicates whether there is an error or not, when a particular property in the ViewModel is changed.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>Error string</returns>
        public string this[string columnName]
        {
            get
            {
                // The same error is reported for both value properties, so whichever editor the
                // field uses shows it.
                if (columnName == "SelectedDisplayText")
                {
                    return this.errorMessage;
                }
                else if (columnName == "SelectedValue")
                {
                    return this.errorMessage;
                }
                return null;
            }
        }

        #endregion

        #region Methods

        private void OnFilterCriteriaChanged()
        {
            if (this.filterCriteriaChanged != null)
            {
                // Unlike the sort row, listeners here get EventArgs.Empty.
                this.filterCriteriaChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets the date value. Exposed as a property so it can be bound
        /// to the viewmodel. It is not a full data property to prevent the
        /// value from being shown in the TextBox.
        /// </summary>
        public string DateText
        {
            get
            {
                return this.dateText;
            }
            set
            {
                this.dateText = value;
                OnPropertyChanged(() => this.DateText);
            }
        }

        /// <summary>
        /// Sets the time value. Exposed as a property so it can be bound
        /// to the viewmodel. It is not a full data property to prevent the
        /// value from being shown in the TextBox.
        /// </summary>
        public string TimeText
        {
            get
            {
                return this.timeText;
            }
            set
            {
                this.timeText = value;
                OnPropertyChanged(() => this.TimeText);
            }
        }

        /// <summary>
        /// Focuses first invalid part of the filter control. If the control is valid, it does nothing.
        /// </summary>
        public void FocusInvalidField()
        {
            // Only the state is changed; the view reacts to it and does the focusing.
            this.ValidationState = UI.Controls.ValidationState.ValidationFocus;
        }

        private void RadioClick(object control)
        {
            var element = control as string;
            if (element != null)
            {
                // Only "RadioTrue" and "RadioFalse" set a value; any other string still raises the
                // notifications and the change event.
                switch (element)
                {
                    case "RadioTrue":
                        // The field is written directly, bypassing SelectedValue, so no
                        // SelectedValue notification, UTC handling or error clearing happens.
                        this.selectedValue = true;
                        break;
                    case "RadioFalse":
                        this.selectedValue = false;
                        break;
                }

                this.OnPropertyChanged(() => this.RadioTrueValue);
                this.OnPropertyChanged(() => this.RadioFalseValue);
                this.OnFilterCriteriaChanged();
            }

        }

        #endregion

    }
}
