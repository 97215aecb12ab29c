using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using Telvimex.LabCore;
using Telvimex.LabCore.UI.Controls.Configuration;
using Telvimex.LabCore.UI.Controls.Converters;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Table specific CheckBox column which supports menu columnselection and provides a checkbox for each cell.
    /// The <see cref="CheckBox.IsChecked"/> property is changeable by a user for editable rows.
    /// </summary>
    public class TelvimexTableEditableCheckBoxColumn : TelvimexTableEditableColumnBase
    {
        #region properties

        private Binding binding;

        /// <summary>
        /// Get or sets the binding to be applied for the <see cref="ToggleButton.IsChecked"/> property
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

        #endregion

        #region overrides

        /// <summary>
        /// Generates the cell content.
        /// </summary>
        /// <param name="cell">The cell the edit mode is required for.</param>
        /// <param name="dataItem">The data item relates to the cell.</param>
        /// <returns>The normal mode element.</returns>
        protected override FrameworkElement GetCellContentElement(DataGridCell cell, object dataItem)
        {
            return this.GetCheckBoxElement(false);
        }

        /// <summary>
        /// Generates the edit mode cell content.
        /// </summary>
        /// <param name="cell">The cell the edit mode is required for.</param>
        /// <param name="dataItem">The data item relates to the cell.</param>
        /// <returns>The edit mode element.</returns>
        protected override FrameworkElement GetCellEditContentElement(DataGridCell cell, object dataItem)
        {
            return this.GetCheckBoxElement(true);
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

            return ToggleButton.IsCheckedProperty;
        }
                
        private FrameworkElement GetCheckBoxElement(bool editable)
        {
            // Construct the binding
            TelvimexCheckBox newCheckBox = new TelvimexCheckBox()
            {
                IsEnabled = editable,
                VerticalAlignment = VerticalAlignment.Stretch,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalContentAlignment = VerticalAlignment.Center,
                HorizontalContentAlignment = HorizontalAlignment.Center,
            };
            // Without a Binding, the check box is created unbound.
            if (this.Binding != null)
            {
                // A fresh binding is built from the path alone for every element. In normal mode
                // it is OneWay, so the disabled box never writes back.
                Binding b = new Binding(this.Binding.Path.Path)
                    {
                        Mode = editable ? BindingMode.TwoWay : BindingMode.OneWay
                    };
                EnableValidationOnBinding(b);
                newCheckBox.SetBinding(ToggleButton.IsCheckedProperty, b);
            }

            return newCheckBox;
        }

        #endregion
    }
}
