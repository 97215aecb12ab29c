using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Telvimex.LabCore;
using Telvimex.LabCore.UI.Controls.Configuration;
using Telvimex.LabCore.UI.Controls.Converters;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Base class of TelvimexTableEditable
    /// </summary>
    [System.Windows.Markup.RuntimeNameProperty("Name")]
    public abstract class TelvimexTableEditableColumnBase : DataGridColumn, ITelvimexTableEditableColumn, IConfigurableColumn
    {
        #region public properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            // The column is not a FrameworkElement, so the name is kept in
            // FrameworkElement.NameProperty. Together with RuntimeNameProperty this lets x:Name in
            // XAML set it.
            get { return (string)GetValue(FrameworkElement.NameProperty); }
            set { SetValue(FrameworkElement.NameProperty, value); }
        }

        #endregion

        #region dependency properties

        #region ConfigColumnDisplayText

        /// <summary>
        /// Identifies the <see cref="ConfigColumnDisplayText"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ConfigColumnDisplayTextProperty =
            DependencyProperty.Register("ConfigColumnDisplayText", typeof(string), typeof(TelvimexTableEditableColumnBase),
            new PropertyMetadata(null));

        #endregion

        #region IsImmutableColumn

        /// <summary>
        /// Identifies the <see cref="IsImmutableColumn"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsImmutableColumnProperty =
            DependencyProperty.Register("IsImmutableColumn", typeof(bool), typeof(TelvimexTableEditableColumnBase),
            new PropertyMetadata(false));

        #endregion

        #region EditMode

        /// <summary>
        /// Identifies the <see cref="EditMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EditModeProperty =
            DependencyProperty.Register("EditMode", typeof(bool), typeof(TelvimexTableEditableColumnBase),
            new PropertyMetadata(false, EditModeChanged));

        #endregion

        #region SwitchCellIntoEditModeCommand

        /// <summary>
        /// Identifies the <see cref="SwitchCellIntoEditModeCommand"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SwitchCellIntoEditModeCommandProperty =
            DependencyProperty.Register("SwitchCellIntoEditModeCommand", typeof(ICommand), typeof(TelvimexTableEditableColumnBase),
            new PropertyMetadata(null, SwitchCellIntoEditModeCommandChanged));

        #endregion

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexTableEditableColumnBase"/> class.
        /// </summary>
        protected TelvimexTableEditableColumnBase()
        {
            // This is the default alignment that the text column's edit element uses. Its
            // normal-mode TextBlock is always top-aligned instead.
            this.VerticalContentAlignment = VerticalAlignment.Center;
            // Sorting is off by default. Subclasses still set SortMemberPath whenever their
            // Binding is assigned.
            this.CanUserSort = false;
        }

        #endregion

        #region implement IConfigurableColumn

        /// <summary>
        /// Gets or sets the label used in the column configuration menu
        /// </summary>
        /// <value>The label.</value>
        public string ConfigColumnDisplayText
        {
            get { return (string)GetValue(ConfigColumnDisplayTextProperty); }
            set { SetValue(ConfigColumnDisplayTextProperty, value); }
        }

        #endregion

        #region abstract methods

        /// <summary>
        /// Gets a cell content element for the given cell and data item in edit mode.
        /// </summary>
        /// <param name="cell">The cell the edit mode is required for.</param>
        /// <param name="dataItem">The data item relates to the cell.</param>
        /// <returns>The edit mode element.</returns>
        protected abstract FrameworkElement GetCellEditContentElement(DataGridCell cell, object dataItem);

        /// <summary>
        /// Gets a cell content element for the given cell and data item in normal mode.
        /// </summary>
        /// <param name="cell">The cell the normal mode is required for.</param>
        /// <param name="dataItem">The data item relates to the cell.</param>
        /// <returns>The normal mode element.</returns>
        protected abstract FrameworkElement GetCellContentElement(DataGridCell cell, object dataItem);

        /// <summary>
        /// Gets the dependency property of the specified cell that relates to the editable content.
        /// </summary>
        /// <param name="cellContent">The cell content to return the dependency property for.</param>
        /// <returns>The dependency property that represents the editable content.</returns>
        protected abstract DependencyProperty GetEditableProperty(FrameworkElement cellContent);

        #endregion

        #region public methods

        /// <summary>
        /// Rebuilds the row using current EditMode.
        /// </summary>
        /// <param name="row">Row to be rebuild.</param>
        /// <remarks>Rebuilds the row.</remarks>
        public void RebuildCell(DataGridRow row)
        {
            Guard.ArgumentIsNotNull(row, () => row);

            // A cell opens in edit mode only when the column is in EditMode and neither command
            // vetoes it. Because of short-circuiting, the veto commands run only while EditMode is
            // true.
            this.RebuildCell(row, this.EditMode && this.RaiseSwitchCellIntoEditModeCommand(row.DataContext));
        }

        /// <summary>
        /// Rebuilds the cell specified by the given row, using the given edit mode.
        /// </summary>
        /// <param name="row">Row to be rebuild.</param>
        /// <param name="editMode">flag indicating whether the row is to be rebuild in edit mode or not.</param>
        public void RebuildCell(DataGridRow row, bool editMode)
        {
            Guard.ArgumentIsNotNull(row, () => row);

            // Generate element from data item
            FrameworkElement elementContent = this.GetCellContent(row.DataContext);

            // DataGridColumn.GetCellContent returns null when no cell has been generated for this
            // item, and then nothing is rebuilt.
            if (elementContent != null)
            {
                // look for the cell
                DataGridCell cell = this.GetParentControlOfType<DataGridCell>(elementContent);

                // The cell is found by walking up from the existing content, so it is always the
                // cell of this column for this row.
                if (cell != null)
                {
                    // clear the bindings of the corresponding element content, in order to avoid stil prending invalid information
                    if (cell.Content != null)
                    {
                        // This must run before the content is replaced, because the old element is
                        // unreachable afterwards.
                        this.ClearBindingErrors((FrameworkElement)cell.Content);
                    }

                    // update the content (set the content for the doing the same as a redraw);
                    cell.Content = this.GetCellContent(cell, row.DataContext, editMode);

                    // call already handled the event
                }
                else
                {
                    // iterate through all children of the dependency object
                    UITools.RecursiveControlVisitor(row, control =>
                    {
                        // This fallback path replaces the content without clearing validation
                        // errors. Returning null stops the visit, false skips the subtree and true
                        // descends.
                        cell = control as DataGridCell;

                        // found the cell?
                        if (cell != null)
                        {
                            // is the cell part of this column?
                            if (ReferenceEquals(TelvimexTableEditableColumnBase.GetColumnContainingElement(cell), this))
                            {
                                cell.Content = this.GetCellContent(cell, row.DataContext, editMode);

                                // already handled the event
                                return null;
                            }
                            else
                            {
                                // cell belongs to another column, so don't step any further into this part of the tree
                                return false;
                            }
                        }

                        // continue
                        return true;
                    });
                }
            }
        }

        /// <summary>
        /// Gets the TelvimexTableColumn containing the specified element.
        /// </summary>
        /// <param name="element">The child element inside the column.</param>
        /// <returns>the parent column containing the given element</returns>
        public static DataGridColumn GetColumnContainingElement(FrameworkElement element)
        {
            // iterate through all ancestors with the goal to find the datagridcelll
            for (DependencyObject current = element; current != null; current = VisualTreeHelper.GetParent(current))
            {
                // look for the cell
                DataGridCell cell = current as DataGridCell;

                // found the cell?
                if (cell != null)
                {
                    // The nearest DataGridCell or DataGridColumnHeader ancestor wins. The result
                    // is null when the element is in neither.
                    return cell.Column;
                }

                // it is the header
                DataGridColumnHeader header = current as DataGridColumnHeader;

                if (header != null)
                {
                    return header.Column;
                }
            }

            return null;
        }

        #endregion

        #region IsReadOnlyColumn

        /// <summary>
        /// Gets or sets a value indicating whether this instance is immutable column.
        /// </summary>
        public bool IsImmutableColumn
        {
            get { return (bool)this.GetValue(IsImmutableColumnProperty); }
            set { this.SetValue(IsImmutableColumnProperty, value); }
        }

        #endregion

        /// <summary>
        /// Gets or sets the column identifier.
        /// </summary>
        /// <value>
        /// The column identifier.
        /// </value>
        public string ColumnIdentifier { get; set; }

        #region EditModeBinding,OwnerTable

        /// <summary>
        /// This binding is a template only. It is applied to EditMode once the owner table and its
        /// DataContext are both available.
        /// </summary>
        private Binding editModeBinding;

        /// <summary>
        /// Gets or sets the edit mode binding.
        /// </summary>
        /// <value> The edit mode binding.</value>
        public Binding EditModeBinding
        {
            get { return this.editModeBinding; }
            set
            {
                this.editModeBinding = value;

                if (this.editModeBinding != null)
                {
                    // This call may apply nothing yet; it is repeated when OwnerTable or its
                    // DataContext changes.
                    this.UpdateIsEditModeBinding();
                }
            }
        }

        private TelvimexTable ownerTable;

        /// <summary>
        /// Gets or sets the owning table of the column <see cref="TelvimexTable"/>.
        /// </summary>
        /// <value> The owning table of the column <see cref="TelvimexTable"/>.</value>
        public TelvimexTable OwnerTable
        {
            get { return this.ownerTable; }
            set
            {
                // The handler is detached from the previous table, so a table that is no longer
                // the owner stops driving this column.
                if (this.ownerTable != null)
                {
                    this.ownerTable.DataContextChanged -= this.OwnerTableOnDataContextChanged;
                }

                if (value != null)
                {
                    value.DataContextChanged += this.OwnerTableOnDataContextChanged;
                }

                this.ownerTable = value;

                // The new table may already have a DataContext, so the binding is attempted right
                // away.
                this.UpdateIsEditModeBinding();
            }
        }

        /// <summary>
        /// Updates the is edit mode binding.
        /// </summary>
        internal void UpdateIsEditModeBinding()
        {
            // has binding? are all required dependant properties set?
            if (this.EditModeBinding != null && this.OwnerTable != null && this.OwnerTable.DataContext != null
                && this.EditModeBinding.Source == null && string.IsNullOrEmpty(this.EditModeBinding.ElementName) && this.EditModeBinding.RelativeSource == null)
            {
                // Source is written onto the caller's Binding object itself. After that the guard
                // above fails, so later DataContext changes do not re-target it. Bindings with an
                // explicit Source, ElementName or RelativeSource are never touched.
                this.EditModeBinding.Source = this.OwnerTable.DataContext;

                // set the new source
                BindingOperations.SetBinding(this, EditModeProperty, this.EditModeBinding);
            }
        }

        #endregion

        #region Vertical content alignment

        /// <summary>
        /// Gets or sets the vertical content alignment.
        /// </summary>
        /// <value> The vertical content alignment.</value>
        public VerticalAlignment VerticalContentAlignment { get; set; }

        #endregion

        #region EditMode

        /// <summary>
        /// Gets or sets a value indicating whether [edit mode].
        /// </summary>
        /// <value><c>true</c> if [edit mode]; otherwise, <c>false</c>.</value>
        public bool EditMode
        {
            get { return (bool)this.GetValue(EditModeProperty); }
            set { this.SetValue(EditModeProperty, value); }
        }

        #endregion

        #region SwitchCellIntoEditModeCommand

        /// <summary>
        /// Gets or sets the switch cell into edit mode command.
        /// </summary>
        /// <value>The switch cell into edit mode command.</value>
        public ICommand SwitchCellIntoEditModeCommand
        {
            get { return (ICommand)this.GetValue(SwitchCellIntoEditModeCommandProperty); }
            set { this.SetValue(SwitchCellIntoEditModeCommandProperty, value); }
        }

        #endregion

        #region overrides

        /// <summary>
        /// Cancels an edit of a bound cell.
        /// </summary>
        /// <param name="editingElement">A reference to the currently edited element returned by <see cref="GenerateEditingElement"/> earlier.</param>
        /// <param name="uneditedValue">The prior value of the cell that was returned by <see cref="PrepareCellForEdit"/>.</param>
        protected override void CancelCellEdit(FrameworkElement editingElement, object uneditedValue)
        {
            // no edit available
        }

        /// <summary>
        /// Generates a cell for this column for the case the cell is editable.
        /// </summary>
        /// <param name="cell">The cell the object will be generated for.</param>
        /// <param name="dataItem">The object that represents the current row.</param>
        /// <returns>The <see cref="FrameworkElement"/>.</returns>
        /// <remarks>
        /// </remarks>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            // Both generators ignore the DataGrid's own edit cycle and use the column's EditMode
            // alone. Unlike RebuildCell, they do not consult the veto commands.
            return this.GetCellContent(cell, dataItem, this.EditMode);
        }

        /// <summary>
        /// Generates a cell for this column for the case the cell is NOT editable.
        /// </summary>
        /// <param name="cell">The cell the object will be generated for.</param>
        /// <param name="dataItem">The object that represents the current row.</param>
        /// <returns>The <see cref="FrameworkElement"/>.</returns>
        /// <remarks>
        /// </remarks>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            return this.GetCellContent(cell, dataItem, this.EditMode);
        }

        /// <summary>
        /// Gets the cell content, selecting whether it is an edit mode element or normal element based on the specified edit mode.
        /// </summary>
        /// <param name="cell">The cell the content will be generated for.</param>
        /// <param name="dataItem">The object that represents the current row.</param>
        /// <param name="editMode">Indicates whether the content has to be seen as an edit mode element or not.</param>
        /// <returns>The <see cref="FrameworkElement" />.</returns>
        /// <remarks>
        /// </remarks>
        protected virtual FrameworkElement GetCellContent(DataGridCell cell, object dataItem, bool editMode)
        {
            // The result can be null, for example a template column with neither template set.
            FrameworkElement element = editMode
                ? this.GetCellEditContentElement(cell, dataItem)
                : this.GetCellContentElement(cell, dataItem);

            return element;
        }

        /// <summary>
        /// Returns a System.Object to use for cancelling an edit, and then prepares the cell
        /// for editing. This method is called before the cell is placed in edit mode.
        /// </summary>
        /// <param name="editingElement">A reference to the currently edited element returned by <see cref="GenerateEditingElement"/> earlier.</param>
        /// <param name="editingEventArgs">Information about the user gesture that is causing a cell to enter edit mode.</param>
        /// <returns>An object holding the state of the item being bound before editing.</returns>
        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            // No unedited value is kept, and CancelCellEdit does nothing, so cancelling never
            // restores a value.
            return null;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Rebuilds the visible rows when the edit mode changed.
        /// </summary>
        /// <param name="d">The column whose edit mode changed.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        protected static void EditModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TelvimexTableEditableColumnBase col = d as TelvimexTableEditableColumnBase;

            // Every visible row is rebuilt, whichever way the value changed.
            if (col != null && e.NewValue is bool)
            {
                col.RebuildVisibleGridRows();
            }
        }

        private void RebuildVisibleGridRows()
        {
            if (this.OwnerTable != null)
            {
                // Only realized rows are rebuilt. Rows generated later get their content through
                // GenerateElement with the current EditMode.
                foreach (TelvimexTableRow row in this.OwnerTable.GetVisibleTableRows())
                {
                    this.RebuildCell(row);
                }
            }
        }

        private void OwnerTableOnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            this.UpdateIsEditModeBinding();
        }

        /// <summary>
        /// Switches the cell into normal mode if edit mode was changed on any cell.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void SwitchCellIntoEditModeCommandChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            TelvimexTableEditableColumnBase col = obj as TelvimexTableEditableColumnBase;
            if (col != null)
            {
                // The rebuild is queued on the dispatcher rather than run inside the
                // property-changed callback, so it happens after the current change has been
                // processed.
                col.Dispatcher.BeginInvoke((Action)(() =>
                {
                    col.RebuildVisibleGridRows();
                }));
            }
        }

        /// <summary>
        /// Gets the parent control of the specified type for the specified control
        /// </summary>
        /// <typeparam name="T">Type to return</typeparam>
        /// <param name="element">Control to get the parent control for</param>
        /// <returns>The parent of the specified type or null if not found</returns>
        protected T GetParentControlOfType<T>(DependencyObject element) where T : DependencyObject
        {
            // The element itself counts as a match. The walk follows the visual tree only.
            while (element != null && !(element is T))
            {
                element = VisualTreeHelper.GetParent(element);
            }

            // Reaching the root without a match returns null.
            if (!(element is T))
            {
                return default(T);
            }

            return (T)element;
        }

        /// <summary>
        /// Enables the validation on the specified binding
        /// </summary>
        /// <param name="binding">Binding to enable validation on</param>
        protected void EnableValidationOnBinding(Binding binding)
        {
            Guard.ArgumentIsNotNull(binding, () => binding);
            // All four validation sources are switched on, so exceptions, IDataErrorInfo and
            // INotifyDataErrorInfo errors all show on the element.
            binding.NotifyOnValidationError = true;
            binding.ValidatesOnNotifyDataErrors = true;
            binding.ValidatesOnDataErrors = true;
            binding.ValidatesOnExceptions = true;
        }

        /// <summary>
        /// Raises the <see cref="SwitchCellIntoEditModeCommand"/>, to check if table cell should be switched into edit mode or not.
        /// </summary>
        /// <param name="item">Item of the given row which the cell should be switched into edit mode.</param>
        /// <returns>true if cell should be switched.</returns>
        protected bool RaiseSwitchCellIntoEditModeCommand(object item)
        {
            // Without an owner table nothing can veto, and the cell always switches.
            if (this.OwnerTable != null)
            {
                // raise columns SwitchCellIntoEditModeCommand
                ICommand columnSwitchCellIntoEditModeCommand = this.OwnerTable.SwitchCellIntoEditModeCommand;
                if (columnSwitchCellIntoEditModeCommand != null)
                {
                    // The table-level command is asked first. If it cancels, the column's own
                    // command is never executed.
                    TelvimexTableColumnItemCancelEventArgs cancelArgs = new TelvimexTableColumnItemCancelEventArgs(this, item);
                    columnSwitchCellIntoEditModeCommand.Execute(cancelArgs);
                    if (cancelArgs.Cancel)
                    {
                        return false;
                    }
                }

                // update table binding if not yet done
                if (!this.isSwitchCellIntoEditBindingUpdated)
                {
                    // This re-targeting happens at most once per column instance, on the first
                    // check that has an OwnerTable. The flag is never reset.
                    this.UpdateSwitchCellIntoEditoModeCommandBinding();

                    this.isSwitchCellIntoEditBindingUpdated = true;
                }

                // raise handlers SwitchCellIntoEditModeCommand
                ICommand rowSwitchCellIntoEditModeCommand = this.SwitchCellIntoEditModeCommand;
                // This is the second veto, raised with only the row item and without the column.
                if (rowSwitchCellIntoEditModeCommand != null)
                {
                    TelvimexTableItemCancelEventArgs cancelArgs = new TelvimexTableItemCancelEventArgs(item);
                    rowSwitchCellIntoEditModeCommand.Execute(cancelArgs);

                    if (cancelArgs.Cancel)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the binding expression of a <see cref="DependencyProperty"/> for a given object.
        /// Nice to use in converter.
        /// </summary>
        /// <param name="dp">the <see cref="DependencyProperty"/>.</param>
        /// <returns>the binding expression stored in the object for the property.</returns>
        private BindingExpression GetBindingExpression(DependencyProperty dp)
        {
            // This returns null unless a binding was set locally on this column.
            return ReadLocalValue(dp) as BindingExpression;
        }

        /// <summary>
        /// Updates the binding description which is stored in <see cref="SwitchCellIntoEditModeCommand"/> but which
        /// is later evaluated by columns <see cref="SwitchCellIntoEditModeCommand"/>
        /// </summary>
        /// <remarks>
        /// Adapt relative binding to binding, use column DataContext as source, if relative binding has been defined at all.
        /// In difference to all other changes, <see cref="SwitchCellIntoEditModeCommand"/> RelativeBinding is only evaluated
        /// at certain times, therefore re-target to source.
        /// </remarks>
        private void UpdateSwitchCellIntoEditoModeCommandBinding()
        {
            BindingExpression expression = this.GetBindingExpression(SwitchCellIntoEditModeCommandProperty);
            if (expression != null)
            {
                // Only the path, Mode and BindsDirectlyToSource are carried over; a RelativeSource
                // is replaced by the table's DataContext as Source (a binding takes only one of them).
                // Converter, validation and other settings of the original binding are not.
                Binding newBinding = new Binding(expression.ParentBinding.Path.Path);

                newBinding.Mode = expression.ParentBinding.Mode;
                newBinding.BindsDirectlyToSource = expression.ParentBinding.BindsDirectlyToSource;
                newBinding.Source = this.OwnerTable.DataContext;

                BindingOperations.SetBinding(
                    this,
                    TelvimexTableEditableColumnBase.SwitchCellIntoEditModeCommandProperty,
                    newBinding);
            }
        }

        /// <summary>
        /// Clears the binding errors.
        /// </summary>
        /// <param name="cellContent">Content of the cell.</param>
        private void ClearBindingErrors(FrameworkElement cellContent)
        {
            Guard.ArgumentIsNotNull(cellContent, () => cellContent);

            DependencyProperty editableProperty = this.GetEditableProperty(cellContent);

            if (editableProperty != null)
            {
                BindingExpression expression = cellContent.GetBindingExpression(editableProperty);
                if (expression != null)
                {
                    // Errors are cleared only when present. UpdateTarget then reloads the source
                    // value, so the element no longer shows the rejected input.
                    if (expression.HasValidationError)
                    {
                        Validation.ClearInvalid(expression);
                        expression.UpdateTarget();
                    }
                }
            }
        }

        /// <summary>
        /// Flag which indicates if the SwitchCellIntoEditModeCommand Binding has already been updated.
        /// </summary>
        private bool isSwitchCellIntoEditBindingUpdated;

        #endregion
    }
}
