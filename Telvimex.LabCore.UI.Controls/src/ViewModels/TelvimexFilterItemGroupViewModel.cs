namespace Telvimex.LabCore.UI.Controls.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;
    using ComponentModel;
    using Filter;

    /// <summary>
    /// Contains the ability to add a grouping to a filter element. The FilterGroup is a outer unit of a filter which contains a condition and a list of elements. The
    /// FilterGroupElement is the inner unit of a filter which corresponds to a node.
    /// </summary>
    public class TelvimexFilterItemGroupViewModel : ObservableObject
    {
        private readonly ObservableCollection<FieldMetadata> groupFields;
        private bool buttonAddIsVisible;
        private bool buttonRemoveIsEnabled;

        private bool isAscending;
        private FieldMetadata selectedGroup;

        /// <summary>
        /// Occurs when [FilterGroupChanged].
        /// </summary>
        public event EventHandler<EventArgs> FilterGroupChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexFilterItemGroupViewModel" /> class.
        /// </summary>
        /// <param name="groupFields">The group fields.</param>
        /// <param name="groupField">The group field.</param>
        /// <param name="isRuntimeCreated">if set to <c>true</c> [is runtime created].</param>
        public TelvimexFilterItemGroupViewModel(ObservableCollection<FieldMetadata> groupFields, FieldMetadata groupField, bool isRuntimeCreated)
        {
            // Defaults: the add button is visible, remove is enabled, and sorting is ascending.
            // The radio values stay false until IsAscending is set.
            this.buttonAddIsVisible = true;
            this.buttonRemoveIsEnabled = true;
            this.isAscending = true;

            Guard.ArgumentIsNotNull(groupFields, () => groupFields);

            this.groupFields = groupFields;
            if (groupField != null)
            {
                // A runtime-created field is used as given. Otherwise it is matched by FieldName
                // against groupFields, and if there is no match SelectedGroup stays null.
                if (isRuntimeCreated)
                {
                    this.selectedGroup = groupField;
                }
                else
                {
                    // Matching by name picks the instance held in groupFields, which a selector
                    // bound to GroupFields can recognise as its own item.
                    this.selectedGroup = this.groupFields.FirstOrDefault(f => f.FieldName == groupField.FieldName);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is ascending.
        /// </summary>
        public bool IsAscending
        {
            get
            {
                return this.isAscending;
            }

            set
            {
                // Notification and FilterGroupChanged are raised even when the value does not
                // change.
                this.isAscending = value;
                if (this.isAscending)
                {
                    // The two radio values are always kept mutually exclusive. Their setters do
                    // not notify, so the notifications are raised explicitly below.
                    this.RadioAsceValue = true;
                    this.RadioDescValue = false;
                }
                else
                {
                    this.RadioDescValue = true;
                    this.RadioAsceValue = false;
                }

                this.OnPropertyChanged(() => this.RadioAsceValue);
                this.OnPropertyChanged(() => this.RadioDescValue);
                this.OnFilterGroupingChanged();
            }
        }

        /// <summary>
        /// Gets or sets the selected group.
        /// </summary>
        public FieldMetadata SelectedGroup
        {
            get
            {
                return this.selectedGroup;
            }

            set
            {
                this.selectedGroup = value;
                this.OnPropertyChanged(() => this.SelectedGroup);
                this.OnFilterGroupingChanged();
            }
        }

        /// <summary>
        /// Gets a list of FilterGroupBy options which belongs to the same group.
        /// </summary>
        public IEnumerable<FieldMetadata> GroupFields
        {
            get
            {
                return this.groupFields;
            }
        }

        /// <summary>
        /// Gets or sets the Add button.
        /// </summary>
        public ICommand AddFilterGroupCommand { get; set; }

        /// <summary>
        /// Gets or sets the Remove button.
        /// </summary>
        public ICommand RemoveFilterGroupCommand { get; set; }

        /// <summary>
        /// Gets the radio click command.
        /// </summary>
        public ICommand RadioClickCommand
        {
            get
            {
                return new DelegateCommand<object>(this.RadioClickCommandExecute);
            }
        }

        /// <summary>
        /// Gets or sets the radio associate with Asce value.
        /// </summary>
        public bool RadioAsceValue { get; set; }

        /// <summary>
        /// Gets or sets the radio associate with Desc value.
        /// </summary>
        public bool RadioDescValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether ButtonAddIsVisible.
        /// </summary>
        public bool ButtonAddIsVisible
        {
            get
            {
                return this.buttonAddIsVisible;
            }

            set
            {
                // Notification is raised only on a real change, unlike IsAscending and
                // SelectedGroup.
                if (value != this.buttonAddIsVisible)
                {
                    this.buttonAddIsVisible = value; 
                    this.OnPropertyChanged(() => this.ButtonAddIsVisible);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ButtonRemoveIsEnabled.
        /// </summary>
        public bool ButtonRemoveIsEnabled
        {
            get
            {
                return this.buttonRemoveIsEnabled;
            }

            set
            {
                if (value != this.buttonRemoveIsEnabled)
                {
                    this.buttonRemoveIsEnabled = value;
                    this.OnPropertyChanged(() => this.ButtonRemoveIsEnabled);
                }
            }
        }

        /// <summary>
        /// Called when [filter grouping changed].
        /// </summary>
        private void OnFilterGroupingChanged()
        {
            if (this.FilterGroupChanged != null)
            {
                // The event is raised with null args, so handlers must not dereference e.
                this.FilterGroupChanged(this, null);
            }
        }

        /// <summary>
        /// Radios the click command execute.
        /// </summary>
        /// <param name="control">The control.</param>
        private void RadioClickCommandExecute(object control)
        {
            var name = control as string;
            if (name != null)
            {
                // Only "RadioAsce" and "RadioDesc" change direction. Any other string still raises
                // the notifications and the change event.
                switch (name)
                {
                    case "RadioAsce":
                        this.IsAscending = true;
                        break;
                    case "RadioDesc":
                        this.IsAscending = false;
                        break;
                }

                // Together with the IsAscending setter, a radio click raises FilterGroupChanged
                // twice.
                this.OnPropertyChanged(() => this.RadioAsceValue);
                this.OnPropertyChanged(() => this.RadioDescValue);
                this.OnFilterGroupingChanged();
            }
        }
    }
}
