using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Telvimex.LabCore;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// TelvimexTableColumn based on <see cref="DataGridTextColumn"/> adapted for TelvimexTable usage. It supports
    /// syncronizing grid data immideately instead of at the end of editimg. Furthermore a mechanism that view style can be separated from
    /// binding convert is provided. Moreover, the column supports menu column selection.
    /// </summary>
    public class TelvimexTableEditableTextColumn : TelvimexTableEditableColumnBase
    {
        private Binding binding;

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexTableEditableTextColumn"/> class.
        /// </summary>
        public TelvimexTableEditableTextColumn()
        {
            // standard value assignments.
            this.TextAlignment = TextAlignment.Left;
            // Text is left-aligned and trimmed with an ellipsis unless configured otherwise.
            this.ShowEllipsis = true;
        }

        /// <summary>
        /// Get or sets the binding to be applied for the <see cref="TextBox.Text"/> property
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
        /// Gets or sets the text alignment.
        /// </summary>
        /// <value>The text alignment.</value>
        public TextAlignment TextAlignment { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the [show ellipsis].
        /// </summary>
        /// <value><c>true</c> if [show ellipsis]; otherwise, <c>false</c>.</value>
        public bool ShowEllipsis { get; set; }

        /// <summary>
        /// Generates the cell content.
        /// </summary>
        /// <param name="cell">The cell the edit mode is required for.</param>
        /// <param name="dataItem">The data item relates to the cell.</param>
        /// <returns>The cell content for normal mode.</returns>
        protected override FrameworkElement GetCellContentElement(DataGridCell cell, object dataItem)
        {
            // Validation is not enabled on this binding, so validation errors appear only on the
            // edit-mode text box.
            Binding normalModeBinding = new Binding(this.Binding.Path.Path)
            {
                Mode = BindingMode.TwoWay,
            };

            TextBlock textBlock = new TextBlock()
                { TextAlignment = this.TextAlignment, VerticalAlignment = VerticalAlignment.Top };
            textBlock.SetBinding(TextBlock.TextProperty, normalModeBinding);

            textBlock.TextTrimming = this.ShowEllipsis ? TextTrimming.WordEllipsis : TextTrimming.None;

            return textBlock;
        }

        /// <summary>
        /// Generates the edit mode cell content.
        /// </summary>
        /// <param name="cell">The cell the edit mode is required for.</param>
        /// <param name="dataItem">The data item relates to the cell.</param>
        /// <returns>The cell content for edit mode.</returns>
        protected override FrameworkElement GetCellEditContentElement(DataGridCell cell, object dataItem)
        {
            Binding editModeBinding = new Binding(this.Binding.Path.Path)
            {
                Mode = BindingMode.TwoWay,
            };
            EnableValidationOnBinding(editModeBinding);

            // In edit mode the vertical alignment follows VerticalContentAlignment, Center by
            // default. Normal mode is always Top.
            TelvimexTextBox telvimexTextBox = new TelvimexTextBox()
            {
                TextAlignment = this.TextAlignment,
                VerticalAlignment = this.VerticalContentAlignment
            };

            telvimexTextBox.SetBinding(TextBox.TextProperty, editModeBinding);

            return telvimexTextBox;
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

            return TextBox.TextProperty;
        }
    }
}
