using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Table specific template column which supports menu columnselection and may applies datatemplates for non-editing and editing.
    /// </summary>
    public class TelvimexTableEditableTemplateColumn : TelvimexTableEditableColumnBase
    {
        #region properties

        /// <summary>
        /// Gets or sets the data template for edit mode.
        /// </summary>
        /// <value>The data template.</value>
        public DataTemplate CellEditingTemplate { get; set; }

        /// <summary>
        /// Gets or sets the data template.
        /// </summary>
        /// <value>The data template.</value>
        public DataTemplate CellTemplate { get; set; }

        #endregion

        #region overrides

        /// <summary>
        /// Generates the edit mode cell content.
        /// </summary>
        /// <param name="cell">The cell the edit mode is required for.</param>
        /// <param name="dataItem">The data item relates to the cell.</param>
        /// <returns>The cell content for edit mode.</returns>
        protected override FrameworkElement GetCellEditContentElement(DataGridCell cell, object dataItem)
        {
            // Each mode falls back to the other template. With both templates null, the cell
            // content is null.
            return this.GetTemplateContent(this.CellEditingTemplate ?? this.CellTemplate);
        }

        /// <summary>
        /// Generates the normal cell content.
        /// </summary>
        /// <param name="cell">The cell the edit mode is required for.</param>
        /// <param name="dataItem">The data item relates to the cell.</param>
        /// <returns>The cell content for normal mode.</returns>
        protected override FrameworkElement GetCellContentElement(DataGridCell cell, object dataItem)
        {
            // Each mode falls back to the other template. With both templates null, the cell
            // content is null.
            return this.GetTemplateContent(this.CellTemplate ?? this.CellEditingTemplate);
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
            // No validation support available
            return null;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Gets the template content.
        /// </summary>
        /// <param name="template">The template.</param>
        /// <returns>the template content</returns>
        private FrameworkElement GetTemplateContent(DataTemplate template)
        {
            // LoadContent builds a new element tree on each call. A template whose root is not a
            // FrameworkElement yields null.
            return template != null ? template.LoadContent() as FrameworkElement : null;
        }

        #endregion
    }
}
