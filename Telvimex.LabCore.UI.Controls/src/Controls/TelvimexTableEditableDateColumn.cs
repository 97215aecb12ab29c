using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Telvimex.LabCore;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Table specific date column which supports menu column selection based on <see cref="TelvimexTableEditableColumnBase"/> and provides
    /// a synchronized date editing mechanism in editing mode.
    /// </summary>
    public class TelvimexTableEditableDateColumn : TelvimexTableEditableColumnBase
    {
        #region properties

        private Binding binding;

        /// <summary>
        /// Get or sets the binding to be applied for the <see cref="TelvimexDateTimePicker.SelectedDateTimeProperty"/> property
        /// </summary>
        [XamlItemBindingOfItemsControl]
        public Binding Binding
        {
            get { return this.binding; }

            set
            {
                this.binding = value;
                // Assigning null is not supported, because the path is read right after
                // assignment.
                this.SortMemberPath = this.Binding.Path.Path;
            }
        }

        /// <summary>
        /// Gets or sets the date format. <see cref="DateFormatSpecifier"/>
        /// </summary>
        /// <value>The date format.</value>
        public DateFormatSpecifier DisplayFormat { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the time picker should be visible or not.
        /// </summary>
        public bool ShowTimePicker { get; set; }

        #endregion

        #region methods

        /// <summary>
        /// Generates the cell content.
        /// </summary>
        /// <param name="cell">The cell the edit mode is required for.</param>
        /// <param name="dataItem">The data item relates to the cell.</param>
        /// <returns>The normal mode element.</returns>
        protected override FrameworkElement GetCellContentElement(DataGridCell cell, object dataItem)
        {
            return this.GetDateTimePickerElement(false);
        }

        /// <summary>
        /// Generates the edit mode cell content.
        /// </summary>
        /// <param name="cell">The cell the edit mode is required for.</param>
        /// <param name="dataItem">The data item relates to the cell.</param>
        /// <returns>The edit mode element.</returns>
        protected override FrameworkElement GetCellEditContentElement(DataGridCell cell, object dataItem)
        {
            return this.GetDateTimePickerElement(true);
        }

        /// <summary>
        /// Gets the dependency property of the specified cell that relates to the editable content.
        /// </summary>
        /// <param name="cellContent">The cell content to return the dependency property for.</param>
        /// <returns>
        /// The dependency property that represents the editable content.
        /// </returns>
        protected override DependencyProperty GetEditableProperty(FrameworkElement cellContent)
        {
            Guard.ArgumentIsNotNull(cellContent, () => cellContent);

            return TelvimexDateTimePicker.SelectedDateTimeProperty;
        }

        /// <summary>
        /// Generates the element to be contained by the cell.
        /// </summary>
        /// <param name="editable">if set to<c>true</c> the element generated for the edit case.</param>
        /// <returns>the element to be contained by the cell</returns>
        private FrameworkElement GetDateTimePickerElement(bool editable)
        {
            // Binding must be set before any cell is generated. PropertyChanged writes each picked
            // value to the item immediately instead of on focus loss.
            Binding dateTimePickerBinding = new Binding(this.Binding.Path.Path)
            {
                Mode = editable ? BindingMode.TwoWay : BindingMode.OneWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            EnableValidationOnBinding(dateTimePickerBinding);

            // In normal mode the picker is disabled and therefore display-only.
            TelvimexDateTimePicker dateTimePicker = new TelvimexDateTimePicker()
                                                                        {
                                                                            IsEnabled = editable,
                                                                            DisplayFormat = this.DisplayFormat,
                                                                            ShowTimePicker = ShowTimePicker
                                                                        };
            dateTimePicker.SetBinding(TelvimexDateTimePicker.SelectedDateTimeProperty, dateTimePickerBinding);

            return dateTimePicker;
        }

        #endregion
    }
}
