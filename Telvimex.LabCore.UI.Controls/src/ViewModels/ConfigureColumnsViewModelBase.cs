namespace Telvimex.LabCore.UI.Controls.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Input;
    using ObservableObject = Telvimex.LabCore.ComponentModel.ObservableObject;
    using ConfigColumnDefinition = LabCore.Filter.ConfigColumnDefinition;
    using Telvimex.LabCore.UI.Controls.CalloutService;

    /// <summary>
    /// ConfigureColumnsViewModelBase is dealing with the logic around configuring columns.
    /// </summary>
    public class ConfigureColumnsViewModelBase : ObservableObject, ICalloutAware
    {
        #region data members

        /// <summary>
        /// The selected visible column
        /// </summary>
        private ConfigColumnDefinition selectedVisibleColumn;

        /// <summary>
        /// The selected available column
        /// </summary>
        private ConfigColumnDefinition selectedAvailableColumn;

        /// <summary>
        /// The visible column names
        /// </summary>
        private IEnumerable<string> visibleColumnNames;

        /// <summary>
        /// The checked visible columns
        /// </summary>
        private IEnumerable<ConfigColumnDefinition> checkedVisibleColumns;

        /// <summary>
        /// The checked available columns
        /// </summary>
        private IEnumerable<ConfigColumnDefinition> checkedAvailableColumns;

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigureColumnsViewModelBase"/> class.
        /// </summary>
        public ConfigureColumnsViewModelBase()
        {
            // Both checked lists start as observable collections so AttachCollectionChanged hooks
            // them and the CanMove properties are raised whenever a row is checked or unchecked;
            // they are never null after construction.
            CheckedAvailableColumns = new ObservableCollection<ConfigColumnDefinition>();
            CheckedVisibleColumns = new ObservableCollection<ConfigColumnDefinition>();
        }
        #endregion

        #region // public interface //

        /// <summary>
        /// Gets or sets the configurable columns.
        /// </summary>
        /// <value>
        /// The configurable columns.
        /// </value>
        public IEnumerable<ConfigColumnDefinition> ConfigurableColumns { get; set; }

        /// <summary>
        /// Gets or sets the initial visible column names.
        /// </summary>
        /// <value>
        /// The initial visible column names.
        /// </value>
        public IEnumerable<string> InitialVisibleColumnNames { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance can reset.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can reset; otherwise, <c>false</c>.
        /// </value>
        public bool CanReset
        {
            get
            {
                // Reset is offered only when the visible names differ from the initial ones in
                // count or in order; two null lists leave it disabled.
                return VisibleColumnNames != null
                    && InitialVisibleColumnNames != null
                    && (!IsSameVisibleColumnsAmount() || !AreVisibleColumnsInEqualOrder());
            }

        }

        /// <summary>
        /// Determines whether [is same visible columns amount].
        /// </summary>
        /// <returns></returns>
        private bool IsSameVisibleColumnsAmount()
        {
            return VisibleColumnNames.Count() == InitialVisibleColumnNames.Count();
        }

        /// <summary>
        /// Determines whether [are visible columns in equal order].
        /// </summary>
        /// <returns></returns>
        private bool AreVisibleColumnsInEqualOrder()
        {
            // Only called after the counts matched, so indexing VisibleColumns by the initial
            // count stays in range.
            for (int i = 0; i < InitialVisibleColumnNames.Count(); i++)
            {
                // Each ElementAt re-enumerates the lazy sequences and resolves names through
                // GetColumnByName, so this loop costs roughly quadratic time in the column count.
                if (!InitialVisibleColumnNames.ElementAt(i).Equals(VisibleColumns.ElementAt(i).ColumnName))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the reset command.
        /// </summary>
        /// <value>
        /// The reset command.
        /// </value>
        public ICommand ResetCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Assigning the initial sequence itself rather than a copy; later moves always
                    // replace VisibleColumnNames with a new list, so the initial names are not
                    // altered.
                    VisibleColumnNames = InitialVisibleColumnNames;
                });
            }
        }

        /// <summary>
        /// Gets the available columns.
        /// </summary>
        /// <value>
        /// The available columns.
        /// </value>
        public IEnumerable<ConfigColumnDefinition> AvailableColumns
        {
            get
            {
                // GetColumnByName throws if a name has no configurable column, so every name must
                // come from ConfigurableColumns.
                return AvailableColumnNames != null ? AvailableColumnNames.Select(GetColumnByName) : null;
            }
        }

        /// <summary>
        /// Gets the visible columns.
        /// </summary>
        /// <value>
        /// The visible columns.
        /// </value>
        public IEnumerable<ConfigColumnDefinition> VisibleColumns
        {
            // Lazy projection: each enumeration re-reads VisibleColumnNames and looks each name up
            // again.
            get { return VisibleColumnNames != null ? VisibleColumnNames.Select(GetColumnByName) : null; }
        }

        /// <summary>
        /// Gets or sets the visible column names.
        /// </summary>
        /// <value>
        /// The visible column names.
        /// </value>
        public IEnumerable<string> VisibleColumnNames
        {
            get
            {
                return visibleColumnNames;
            }
            set
            {
                // Every derived list and CanReset depend only on this value, so all of them are
                // raised together here.
                visibleColumnNames = value;
                OnPropertyChanged(() => VisibleColumnNames);
                OnPropertyChanged(() => AvailableColumnNames);
                OnPropertyChanged(() => VisibleColumns);
                OnPropertyChanged(() => AvailableColumns);
                OnPropertyChanged(() => CanReset);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ConfigureColumnsViewModelBase" /> is confirmed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if confirmed; otherwise, <c>false</c>.
        /// </value>
        public bool Confirmed { get; set; }

        /// <summary>
        /// Gets the available column names.
        /// </summary>
        /// <value>
        /// The available column names.
        /// </value>
        public IEnumerable<string> AvailableColumnNames
        {
            get
            {
                // Available columns are the configurable ones not shown, kept in configuration
                // order; null until visible names are set, and null if ConfigurableColumns is
                // null.
                return VisibleColumnNames != null
                            ? ConfigurableColumns?
                                    .Where(s => !VisibleColumnNames.Contains(s.ColumnName))
                                    .Select(s => s.ColumnName)
                            : null;
            }
        }

        /// <summary>
        /// Gets or sets the selected visible column.
        /// </summary>
        /// <value>
        /// The selected visible column.
        /// </value>
        public ConfigColumnDefinition SelectedVisibleColumn
        {
            get
            {
                return selectedVisibleColumn;
            }
            set
            {
                // The move commands are raised so bound buttons fetch a fresh command instance and
                // re-query it.
                selectedVisibleColumn = value;
                OnPropertyChanged(() => MoveUpCommand);
                OnPropertyChanged(() => MoveDownCommand);
                OnPropertyChanged(() => MoveLeftCommand);
                OnPropertyChanged(() => SelectedVisibleColumn);
            }
        }

        /// <summary>
        /// Gets or sets the selected available column.
        /// </summary>
        /// <value>
        /// The selected available column.
        /// </value>
        public ConfigColumnDefinition SelectedAvailableColumn
        {
            get
            {
                return selectedAvailableColumn;
            }
            set
            {
                selectedAvailableColumn = value;
                OnPropertyChanged(() => SelectedAvailableColumn);
            }
        }

        /// <summary>
        /// Gets or sets the checked visible columns.
        /// </summary>
        /// <value>
        /// The checked visible columns.
        /// </value>
        public IEnumerable<ConfigColumnDefinition> CheckedVisibleColumns
        {
            get
            {
                return checkedVisibleColumns;
            }
            set
            {
                checkedVisibleColumns = value;
                AttachCollectionChanged(value);
                OnPropertyChanged(() => CheckedVisibleColumns);
                OnPropertyChanged(() => CanMoveLeft);
                OnPropertyChanged(() => CanMoveUp);
                OnPropertyChanged(() => CanMoveDown);
            }
        }

        /// <summary>
        /// Gets or sets the checked available columns.
        /// </summary>
        /// <value>
        /// The checked available columns.
        /// </value>
        public IEnumerable<ConfigColumnDefinition> CheckedAvailableColumns
        {
            get
            {
                return checkedAvailableColumns;
            }
            set
            {
                checkedAvailableColumns = value;
                AttachCollectionChanged(value);
                OnPropertyChanged(() => CheckedAvailableColumns);
                OnPropertyChanged(() => CanMoveRight);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can move down.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can move down; otherwise, <c>false</c>.
        /// </value>
        public bool CanMoveDown
        {
            get
            {
                // Moving down needs exactly one checked, movable column that is not already last;
                // checking two or more disables reordering.
                bool selectedColumnsChecked = CheckedVisibleColumns.Any(x => x.IsImmutable == false);
                return selectedColumnsChecked && CheckedVisibleColumns.Count() == 1
                           && VisibleColumns.Any()
                           && CheckedVisibleColumns.Last() != VisibleColumns.Last();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can move up.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can move up; otherwise, <c>false</c>.
        /// </value>
        public bool CanMoveUp
        {
            get
            {
                // Moving up needs exactly one checked, movable column that is not first and has no
                // immutable column directly above it, so fixed columns keep their places.
                bool selectedColumnsChecked = CheckedVisibleColumns.Any(x => x.IsImmutable == false);
                bool canMoveUp = false;

                if (selectedColumnsChecked && CheckedVisibleColumns.Count() == 1 && VisibleColumns.Any())
                {
                    canMoveUp = CheckedVisibleColumns.First() != VisibleColumns.First();
                }

                if (canMoveUp && IsColumnAboveImmutable(CheckedVisibleColumns.First()))
                {
                    canMoveUp = false;
                }

                return canMoveUp;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can move right.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can move right; otherwise, <c>false</c>.
        /// </value>
        public bool CanMoveRight
        {
            get
            {
                // Immutable rows count for nothing here, so checking only fixed columns leaves the
                // move disabled.
                return CheckedAvailableColumns.Any(x => x.IsImmutable == false);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can move left.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can move left; otherwise, <c>false</c>.
        /// </value>
        public bool CanMoveLeft
        {
            get
            {
                return CheckedVisibleColumns.Any(x => x.IsImmutable == false);
            }
        }

        /// <summary>
        /// Gets the check changed command available grid.
        /// </summary>
        /// <value>
        /// The check changed command available grid.
        /// </value>
        public ICommand CheckChangedCommandAvailableGrid
        {
            get
            {
                return new DelegateCommand<ConfigColumnDefinition>(row =>
                {
                     OnPropertyChanged(() => this.MoveRightCommand);
                });
            }
        }

        /// <summary>
        /// Gets the check changed command visible grid.
        /// </summary>
        /// <value>
        /// The check changed command visible grid.
        /// </value>
        public ICommand CheckChangedCommandVisibleGrid
        {
            get
            {
                return new DelegateCommand<ConfigColumnDefinition>(row =>
                {
                     OnPropertyChanged(() => this.MoveLeftCommand);
                });
            }
        }

        /// <summary>
        /// Gets the move left command.
        /// </summary>
        /// <value>
        /// The move left command.
        /// </value>
        public ICommand MoveLeftCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    SelectedAvailableColumn = CheckedAvailableColumns.FirstOrDefault();

                    ConfigColumnDefinition selectedVisibleColumn = SelectedVisibleColumn;
                    // Immutable columns stay visible even when checked; only movable checked ones
                    // are removed from the visible list.
                    VisibleColumnNames = VisibleColumns.Except(CheckedVisibleColumns.Where(definition => !definition.IsImmutable)).Select(s => s.ColumnName).ToList();
                    // A fixed column remains in the visible list and stays selected there; a
                    // removed one becomes the available-side selection.
                    if (selectedVisibleColumn != null && selectedVisibleColumn.IsImmutable)
                    {
                        SelectedVisibleColumn = selectedVisibleColumn;
                    }
                    else
                    {
                        SelectedAvailableColumn = selectedVisibleColumn;
                    }
                });
            }
        }

        /// <summary>
        /// Gets the move right command.
        /// </summary>
        /// <value>
        /// The move right command.
        /// </value>
        public ICommand MoveRightCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // The first checked available column becomes the selection and then the
                    // visible-side selection once it has moved.
                    SelectedAvailableColumn = CheckedAvailableColumns.FirstOrDefault();

                    ConfigColumnDefinition selectedAvailableColumn = SelectedAvailableColumn;
                    // Union appends the checked columns after the current visible ones and drops
                    // any already shown, so added columns land at the end.
                    VisibleColumnNames = VisibleColumns.Union(CheckedAvailableColumns).Select(s => s.ColumnName).ToList();

                    SelectedVisibleColumn = selectedAvailableColumn;
                });
            }
        }

        /// <summary>
        /// Gets the move up command.
        /// </summary>
        /// <value>
        /// The move up command.
        /// </value>
        public ICommand MoveUpCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Throws if nothing is checked; the button is expected to be enabled only
                    // through CanMoveUp.
                    SelectedVisibleColumn = CheckedVisibleColumns.First();
                    ConfigColumnDefinition selectedVisibleColumn = SelectedVisibleColumn;
                    if (selectedVisibleColumn == null || selectedVisibleColumn.IsImmutable)
                    {
                        return;
                    }

                    String columnName = selectedVisibleColumn.ColumnName;
                    List<string> columns = VisibleColumnNames.ToList();
                    int curIndex = columns.IndexOf(columnName);

                    // Index 0 cannot move, and a movable column never swaps past an immutable one
                    // above it.
                    if (curIndex > 0 && !IsColumnAboveImmutable(SelectedVisibleColumn))
                    {
                        // Remove then insert at index minus one swaps the column with its upper
                        // neighbour, e.g. [A,B,C] with C at 2 becomes [A,C,B].
                        columns.Remove(columnName);
                        columns.Insert(curIndex - 1, columnName);
                        VisibleColumnNames = columns;
                        SelectedVisibleColumn = selectedVisibleColumn;
                    }

                    // Raised even when no move happened, so the buttons reflect the new position
                    // either way.
                    OnPropertyChanged(() => CanMoveUp);
                    OnPropertyChanged(() => CanMoveDown);
                });
            }
        }

        /// <summary>
        /// Determines whether [is column above immutable].
        /// </summary>
        /// <param name="configColumnDefinition">The configuration column definition.</param>
        /// <returns></returns>
        private bool IsColumnAboveImmutable(ConfigColumnDefinition configColumnDefinition)
        {
            if (configColumnDefinition == null)
            {
                return false;
            }
            // Returns whether the column just above the given one is immutable; Last throws if the
            // column is first, so callers must ensure it is not at index 0.
            return VisibleColumns
                .TakeWhile(definition => definition.ColumnName != configColumnDefinition.ColumnName)
                .Last().IsImmutable;
        }

        /// <summary>
        /// Gets the move down command.
        /// </summary>
        /// <value>
        /// The move down command.
        /// </value>
        public ICommand MoveDownCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Throws if nothing is checked; the button is expected to be enabled only
                    // through CanMoveDown.
                    SelectedVisibleColumn = CheckedVisibleColumns.First();
                    ConfigColumnDefinition selectedVisibleColumn = SelectedVisibleColumn;
                    if (selectedVisibleColumn == null || SelectedVisibleColumn.IsImmutable)
                    {
                        return;
                    }

                    String columnName = selectedVisibleColumn.ColumnName;
                    List<string> columns = VisibleColumnNames.ToList();
                    int curIndex = columns.IndexOf(columnName);

                    // The index test runs first, so the lookup of the next column never runs past
                    // the end; a movable column never swaps past an immutable one below it.
                    if (curIndex < columns.Count - 1 && !VisibleColumns.SkipWhile(
                            definition => definition.ColumnName != SelectedVisibleColumn.ColumnName).Skip(1).First().IsImmutable)
                    {
                        // Remove then insert at index plus one swaps with the lower neighbour,
                        // e.g. [A,B,C] with A at 0 becomes [B,A,C].
                        columns.Remove(columnName);
                        columns.Insert(curIndex + 1, columnName);
                        VisibleColumnNames = columns;
                        SelectedVisibleColumn = selectedVisibleColumn;
                    }
                    OnPropertyChanged(() => CanMoveDown);
                    OnPropertyChanged(() => CanMoveUp);
                });
            }
        }
        #endregion

        #region ICalloutAware Support

        /// <summary>
        /// Gets or sets the callout.
        /// </summary>
        /// <value>
        /// The callout.
        /// </value>
        public ICallout Callout
        {
            get
            {
                return callout;
            }
            set
            {
                // Unhooks from the previous callout so a replaced callout no longer calls back
                // into this model.
                if (callout != null)
                {
                    callout.Closed -= CalloutClosed;
                }

                callout = value;

                if (callout != null)
                {
                    callout.Closed += CalloutClosed;
                }
            }
        }

        /// <summary>
        /// The callout
        /// </summary>
        private ICallout callout = null;

        /// <summary>
        /// Gets or sets the confirm command.
        /// </summary>
        /// <value>
        /// The confirm command.
        /// </value>
        public ICommand ConfirmCommand
        {
            get
            {
                return new DelegateCommand(
                    () =>
                    {
                        // Confirmed is set before closing so handlers reacting to the close
                        // already see the result.
                        Confirmed = true;
                        CloseCallout();
                    }
                );
            }
        }

        /// <summary>
        /// Gets or sets the cancel command.
        /// </summary>
        /// <value>
        /// The cancel command.
        /// </value>
        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand(
                    () =>
                    {
                        Confirmed = false;
                        CloseCallout();
                    }
                );
            }
        }

        /// <summary>
        /// Callouts the closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected virtual void CalloutClosed(object sender, EventArgs e)
        {
            // Unsubscribes once the callout has closed; the callout reference itself is kept.
            callout.Closed -= CalloutClosed;
        }

        #endregion

        #region private interface 

        /// <summary>
        /// Attaches the collection changed.
        /// </summary>
        /// <param name="value">The value.</param>
        private void AttachCollectionChanged(IEnumerable<ConfigColumnDefinition> value)
        {
            var collectionChanged = value as INotifyCollectionChanged;
            if (collectionChanged != null)
            {
                // The lambda handler cannot be removed later, so a collection assigned here keeps
                // this model subscribed for its lifetime.
                collectionChanged.CollectionChanged += (sender, args) =>
                {
                    OnPropertyChanged(() => CanMoveLeft);
                    OnPropertyChanged(() => CanMoveRight);
                    OnPropertyChanged(() => CanMoveDown);
                    OnPropertyChanged(() => CanMoveUp);
                };

            }
        }

        /// <summary>
        /// Closes the callout.
        /// </summary>
        private void CloseCallout()
        {
            // Without an attached callout, confirm and cancel only set Confirmed.
            if (Callout != null)
            {
                Callout.Close();
            }
        }

        /// <summary>
        /// Gets the configurable column with the given name.
        /// </summary>
        /// <param name="name">The column name.</param>
        /// <returns>The column definition.</returns>
        private ConfigColumnDefinition GetColumnByName(string name)
        {
            // Throws if the name is missing or ConfigurableColumns is null; with duplicate names
            // the first definition wins.
            return ConfigurableColumns.First(s => s.ColumnName == name);
        }
        #endregion
    }
}
