using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telvimex.LabCore;
using Telvimex.LabCore.UI.Controls.Configuration;
using Telvimex.LabCore.UI.Controls.Converters;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// TelvimexTableColumn based on <see cref="DataGridTextColumn"/> adapted for TelvimexTable usage. It supports
    /// syncronizing grid data immideately instead of at the end of editimg. Furthermore a mechanism that view style can be separated from
    /// binding convert is provided. Moreover, the column supports menu column selection.
    /// </summary>
    [System.Windows.Markup.RuntimeNameProperty("Name")]
    public class TelvimexTableTextColumn : DataGridTextColumn, IConfigurableColumn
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

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexTableTextColumn"/> class.
        /// </summary>
        public TelvimexTableTextColumn()
        {
            // standard value assignments.
            this.TextAlignment = TextAlignment.Left;
            this.ShowEllipsis = true;
            this.CanUserSort = false;
            // This column is read-only and unsortable by default.
            this.IsReadOnly = true;
        }

        #endregion

        #region binding

        /// <summary>
        /// Gets or sets the binding for the Text of the column.
        /// </summary>
        [XamlItemBindingOfItemsControl]
        public override BindingBase Binding
        {
            get { return base.Binding; }

            set
            {
                // Only a plain Binding is accepted here, because of the cast. The converter is
                // adjusted only when a different instance is assigned, and before base stores it.
                // ConvertDateTimeToUtc has no setter logic, so it must be set before Binding to
                // take effect.
                if (!ReferenceEquals(base.Binding, value))
                {
                    this.AdjustConverter((Binding)value);
                    base.Binding = value;
                }
            }
        }

        #endregion

        #region ConfigColumnDisplayText,Dependency Property

        /// <summary>
        /// Identifies the <see cref="ConfigColumnDisplayText"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ConfigColumnDisplayTextProperty =
            DependencyProperty.Register("ConfigColumnDisplayText", typeof(string), typeof(TelvimexTableTextColumn), 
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
            DependencyProperty.Register("IsImmutableColumn", typeof(bool), typeof(TelvimexTableTextColumn),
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

        /// <summary>
        /// Gets or sets a value indicating whether to convert datetimes to utc datetime string values.
        /// </summary>
        public bool ConvertDateTimeToUtc { get; set; }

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

        private bool showMultipleLines;

        /// <summary>
        /// Gets or sets a value indicating whether [show multiple lines].
        /// </summary>
        /// <value><c>true</c> if [show multiple lines]; otherwise, <c>false</c>.</value>
        public bool ShowMultipleLines 
        {
            get
            {
                return showMultipleLines;
            }

            set
            {
                if (value != this.showMultipleLines)
                {
                    this.showMultipleLines = value;
                    // A change of ShowMultipleLines assigns a copy of the current binding, so the
                    // converter is adjusted on a binding that is not yet in use.
                    if (this.Binding != null)
                    {
                        this.Binding = CopyBinding((Binding)this.Binding);
                    }
                }
            }
        }

        /// <summary>
        /// When overridden in a derived class, returns a <see cref="T:System.Windows.FrameworkElement"/> that is bound to a data value.
        /// </summary>
        /// <param name="cell">The cell the edit mode is required for.</param>
        /// <param name="dataItem">The data item relates to the cell.</param>
        /// <returns>
        /// When implemented in a derived class, returns a <see cref="T:System.Windows.FrameworkElement"/> that is bound to a data value.
        /// </returns>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            FrameworkElement element = base.GenerateElement(cell, dataItem);

            TextBlock textBlock = element as TextBlock;
            if (textBlock == null)
            {
                return element;
            }

            // The margin is cleared and the text is top-aligned so its layout is consistent with
            // the other columns.
            textBlock.Margin = new Thickness(0);
            textBlock.TextAlignment = this.TextAlignment;
            textBlock.TextTrimming = this.ShowEllipsis ? TextTrimming.WordEllipsis : TextTrimming.None;
            textBlock.VerticalAlignment = VerticalAlignment.Top;
            // Wrapping follows ShowMultipleLines. In single-line mode, line breaks are also
            // flattened by the converter.
            textBlock.TextWrapping = ShowMultipleLines ? TextWrapping.Wrap : TextWrapping.NoWrap;

            return textBlock;
        }

        /// <summary>
        /// Creates an unused copy of the given binding.
        /// </summary>
        /// <param name="source">The binding to copy.</param>
        /// <returns>The copy.</returns>
        private static Binding CopyBinding(Binding source)
        {
            Binding copy = new Binding
            {
                Path = source.Path,
                XPath = source.XPath,
                Mode = source.Mode,
                UpdateSourceTrigger = source.UpdateSourceTrigger,
                Converter = source.Converter,
                ConverterParameter = source.ConverterParameter,
                ConverterCulture = source.ConverterCulture,
                StringFormat = source.StringFormat,
                FallbackValue = source.FallbackValue,
                TargetNullValue = source.TargetNullValue,
                BindingGroupName = source.BindingGroupName,
                Delay = source.Delay,
                NotifyOnSourceUpdated = source.NotifyOnSourceUpdated,
                NotifyOnTargetUpdated = source.NotifyOnTargetUpdated,
                NotifyOnValidationError = source.NotifyOnValidationError,
                ValidatesOnDataErrors = source.ValidatesOnDataErrors,
                ValidatesOnExceptions = source.ValidatesOnExceptions,
                ValidatesOnNotifyDataErrors = source.ValidatesOnNotifyDataErrors,
                BindsDirectlyToSource = source.BindsDirectlyToSource,
                IsAsync = source.IsAsync,
                AsyncState = source.AsyncState,
                UpdateSourceExceptionFilter = source.UpdateSourceExceptionFilter
            };

            if (source.ElementName != null)
            {
                copy.ElementName = source.ElementName;
            }
            else if (source.RelativeSource != null)
            {
                copy.RelativeSource = source.RelativeSource;
            }
            else if (source.Source != null)
            {
                copy.Source = source.Source;
            }

            foreach (var rule in source.ValidationRules)
            {
                copy.ValidationRules.Add(rule);
            }

            return copy;
        }

        /// <summary>
        /// Adjusts the converter, depending on <see cref="ShowMultipleLines"/> property..
        /// </summary>
        /// <param name="binding">The binding.</param>
        private void AdjustConverter(Binding binding)
        {
            if (binding != null)
            {
                // The UTC converter replaces any existing converter. The single-line converter is
                // added only when there is none. Multi-line mode removes only the single-line
                // converter and keeps a caller's own converter.
                if (this.ConvertDateTimeToUtc)
                {
                    binding.Converter = new UtcDateTimeConverter();
                }
                else if (binding.Converter == null && !this.ShowMultipleLines)
                {
                    binding.Converter = new MultipleToSingleLineConverter();
                }
                else if (this.showMultipleLines && binding.Converter is MultipleToSingleLineConverter)
                {
                    binding.Converter = null;
                }
            }
        }
    }
}
