using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Controls.Configuration;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Table specific template column which supports menu columnselection and may applies datatemplates for non-editing and editing.
    /// </summary>
    [System.Windows.Markup.RuntimeNameProperty("Name")]
    public class TelvimexTableTemplateColumn : DataGridTemplateColumn, IConfigurableColumn
    {
        #region public properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            // The column is not a FrameworkElement, so x:Name is routed to
            // FrameworkElement.NameProperty through RuntimeNameProperty.
            get { return (string)GetValue(FrameworkElement.NameProperty); }
            set { SetValue(FrameworkElement.NameProperty, value); }
        }

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexTableTemplateColumn"/> class.
        /// </summary>
        public TelvimexTableTemplateColumn()
        {
            // default values set 
            this.CanUserSort = false;
            // This column is read-only and unsortable by default.
            this.IsReadOnly = true;
        }

        #endregion

        #region ConfigColumnDisplayText,Dependency Property

        /// <summary>
        /// Identifies the <see cref="ConfigColumnDisplayText"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ConfigColumnDisplayTextProperty =
            DependencyProperty.Register("ConfigColumnDisplayText", typeof(string), typeof(TelvimexTableTemplateColumn), 
            new PropertyMetadata(null));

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

        #region IsImmutableColumn,Dependency Property

        /// <summary>
        /// Identifies the <see cref="IsImmutableColumn"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsImmutableColumnProperty =
            DependencyProperty.Register("IsImmutableColumn", typeof(bool), typeof(TelvimexTableTemplateColumn),
            new PropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether this instance is read only column.
        /// </summary>
        public bool IsImmutableColumn
        {
            get { return (bool)GetValue(IsImmutableColumnProperty); }
            set { SetValue(IsImmutableColumnProperty, value); }
        }

        #endregion
    }
}
