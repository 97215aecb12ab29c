namespace Telvimex.LabCore.UI.Controls.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows;
    using System.Windows.Input;
    using ComponentModel;
    using Filter;
    using Filter.Properties;
    using Tools;

    /// <summary>
    /// This Class set the sorting direction changed in the filter control.
    /// </summary>
    public class TelvimexFilterItemSortViewModel : ObservableObject
    {
        #region Fields

        private EventHandler<EventArgs> filterSortChanged;
        private readonly ObservableCollection<FieldMetadata> sortFields;
        private bool buttonAddIsVisible = true;
        private bool buttonRemoveIsEnabled = true;
        private bool isAscending = true;
        private FieldMetadata selectedSort;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when [filter sort changed].
        /// </summary>
        public event EventHandler<EventArgs> FilterSortChanged
        {
            add { filterSortChanged += value; }
            remove { filterSortChanged -= value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexFilterItemSortViewModel" /> class.
        /// </summary>
        /// <param name="sortFields">The sort fields.</param>
        /// <param name="sortField">The sort field.</param>
        /// <param name="isRuntimeCreated">Sehr important!! This parameter is set true when the control createt interactivly. The isRuntimeCreated parameter set to false when the control is loading from a filter file.</param>
        /// <exception cref="System.ArgumentNullException">sortFields</exception>
        public TelvimexFilterItemSortViewModel([NotNull] ObservableCollection<FieldMetadata> sortFields, FieldMetadata sortField, bool isRuntimeCreated)
        {
            // sortFields is required; sortField may be null, which leaves the row with no selected
            // sort.
            Guard.ArgumentIsNotNull(sortFields, () => sortFields);
            this.sortFields = sortFields;
            if (sortField != null)
            {
                if (isRuntimeCreated)
                {
                    // A row created interactively is handed an instance already taken from
                    // sortFields, so it is kept as is.
                    selectedSort = sortField;
                    
                } else
                {
                    // When loading from a filter file the passed field is a separate instance, so
                    // the match is by FieldName against the available list; if no field has that
                    // name, selectedSort stays null.
                    selectedSort = this.sortFields.FirstOrDefault(f => f.FieldName == sortField.FieldName);
                }    
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the asc and desc.
        /// </summary>
        /// <value> The asc and desc.</value>
        /// <returns>false or true.</returns>
        public bool IsAscending
        {
            get { return isAscending; }
            set
            {
                isAscending = value;

                // The two radio flags are kept mutually exclusive; they are plain auto properties,
                // so the notifications below are what refresh the view.
                if (isAscending)
                {
                    this.RadioAsceValue = true;
                    this.RadioDescValue = false;
                }
                else
                {
                    this.RadioDescValue = true;
                    this.RadioAsceValue = false;
                }

                OnPropertyChanged(() => this.RadioAsceValue);
                OnPropertyChanged(() => this.RadioDescValue);
                // The sort changed event is raised on every set, even when the value did not
                // change.
                this.OnFilterSortingChanged();
            }
        }

        /// <summary>
        /// Gets or sets the selected sort.
        /// </summary>
        /// <value>The selected sort.</value>
        public FieldMetadata SelectedSort
        {
            get
            {
                return selectedSort;
            }
            set 
            { 
                selectedSort = value;
                OnPropertyChanged(() => this.SelectedSort);
                this.OnFilterSortingChanged();
            }
        }

        /// <summary>
        /// Gets the list of sort fields.
        /// </summary>
        public IEnumerable<FieldMetadata> SortFields
        {
            get 
            { 
                return sortFields;
            }
        }

        /// <summary>
        /// Gets or sets the add filter sort command.
        /// </summary>
        public ICommand AddFilterSortCommand { get; set; }

        /// <summary>
        /// Gets or sets the remove filter sort command.
        /// </summary>
        public ICommand RemoveFilterSortCommand { get; set; }

        /// <summary>
        /// Gets or sets the radio click command.
        /// </summary>
        public ICommand RadioClickCommand
        {
            // A new command instance is created on each read of the property.
            get { return new DelegateCommand<object>(this.SortingRadioClick); }
        }

        /// <summary>
        /// Gets or sets the radio asce value.
        /// </summary>
        public bool RadioAsceValue { get; set; }

        /// <summary>
        /// Gets or sets the radio desc value.
        /// </summary>
        public bool RadioDescValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [button add is visible].
        /// </summary>
        public bool ButtonAddIsVisible
        {
            get { return buttonAddIsVisible; }
            set
            {
                // The notification is raised only on a real change.
                if (value != buttonAddIsVisible)
                {
                    buttonAddIsVisible = value;
                    OnPropertyChanged(() => this.ButtonAddIsVisible);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [button remove is enabled].
        /// </summary>
        public bool ButtonRemoveIsEnabled
        {
            get { return buttonRemoveIsEnabled; }
            set
            {
                if (value != buttonRemoveIsEnabled)
                {
                    buttonRemoveIsEnabled = value;
                    OnPropertyChanged(() => this.ButtonRemoveIsEnabled);
                }
            }
        }

        #endregion

        #region Methods

        private void OnFilterSortingChanged()
        {
            if (filterSortChanged != null)
            {
                // Listeners get null rather than EventArgs.Empty, so a handler must not read the
                // event arguments.
                filterSortChanged(this, null);
            }
        }

        private void SortingRadioClick(object control)
        {
            var element = control as string;
            if (element != null)
            {
                // Only the strings "RadioAsce" and "RadioDesc" change the direction; any other
                // string still refreshes the radios and raises the event.
                switch (element)
                {
                    case "RadioAsce":
                        this.IsAscending = true;
                        break;
                    case "RadioDesc":
                        this.IsAscending = false;
                        break;
                }

                // After a recognised click IsAscending has already raised these notifications and
                // the event, so the owning panel is notified twice per click.
                OnPropertyChanged(() => this.RadioAsceValue);
                OnPropertyChanged(() => this.RadioDescValue);
                this.OnFilterSortingChanged();
            }
        }

        #endregion
    }
    
}
