using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// One entry of an attribute grid: a caption and a value shown by a view control, or by an edit
    /// control when the grid is in edit mode. The value comes from <see cref="Binding"/> or, without
    /// one, from <see cref="PropertyPath"/> on the grid's data context.
    /// </summary>
    public class TelvimexAttributeBase : FrameworkElement, IAttributeGridFocusableItem
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(TelvimexAttributeBase), new PropertyMetadata(null));

        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(TelvimexAttributeBase), new PropertyMetadata(false));

        private bool displayOnExclusiveRow;
        private bool isColSpanActivated;

        public TelvimexAttributeBase()
        {
            HasLabel = true;
            CaptionVerticalAlignment = VerticalAlignment.Center;
            ContentVerticalAlignment = VerticalAlignment.Center;
            System.ComponentModel.DependencyPropertyDescriptor.FromProperty(VisibilityProperty, typeof(TelvimexAttributeBase))
                .AddValueChanged(this, (s, e) => OnVisibilityChanged());
        }

        /// <summary>Raised when <see cref="UIElement.Visibility"/> of the attribute changes.</summary>
        public event EventHandler VisibilityChanged;

        public virtual string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>Whether the attribute takes a grid row on its own.</summary>
        public virtual bool DisplayOnExclusiveRow
        {
            get { return displayOnExclusiveRow; }
            set { displayOnExclusiveRow = value; }
        }

        /// <summary>Whether the value spans the caption columns when there is no caption.</summary>
        public virtual bool IsColSpanActivated
        {
            get { return isColSpanActivated; }
            set { isColSpanActivated = value; }
        }

        /// <summary>Whether a caption label is built for the attribute.</summary>
        public bool HasLabel { get; set; }

        public string PropertyPath { get; set; }

        public Binding Binding { get; set; }

        public VerticalAlignment CaptionVerticalAlignment { get; set; }

        public VerticalAlignment ContentVerticalAlignment { get; set; }

        /// <summary>The grid the attribute is shown in; set by the grid when it builds its children.</summary>
        public TelvimexAttributeGridBase ParentAttribute { get; set; }

        /// <summary>The control that takes the focus for this attribute.</summary>
        public virtual Control FocusedItem
        {
            get { return null; }
        }

        /// <summary>The caption label: a text block showing the caption through the given converter.</summary>
        public virtual FrameworkElement CreateCaptionControl(TelvimexAttributeBase attribute, IValueConverter converter)
        {
            Guard.ArgumentIsNotNull(attribute, "attribute");
            var textBlock = new TextBlock { TextTrimming = TextTrimming.CharacterEllipsis };
            textBlock.SetBinding(TextBlock.TextProperty, new Binding { Source = attribute, Path = new PropertyPath(CaptionProperty), Converter = converter, Mode = BindingMode.OneWay });
            return textBlock;
        }

        /// <summary>The read-only display of the value: a text block.</summary>
        public virtual FrameworkElement CreateViewControl(Binding binding)
        {
            var textBlock = new TextBlock { Name = Name, TextTrimming = TextTrimming.CharacterEllipsis };
            if (binding != null)
            {
                textBlock.SetBinding(TextBlock.TextProperty, CopyAsOneWay(binding));
            }
            return textBlock;
        }

        /// <summary>The editor of the value: a text box.</summary>
        public virtual FrameworkElement CreateEditControl(Binding binding)
        {
            var textBox = new TelvimexTextBox { Name = Name };
            ApplyBinding(textBox, IsEnabledProperty, IsEnabledProperty);
            if (binding != null)
            {
                textBox.SetBinding(TextBox.TextProperty, binding);
            }
            return textBox;
        }

        /// <summary>Binds a property of the target to the property of this attribute that has the same name.</summary>
        public void ApplyBinding(DependencyObject target, DependencyProperty property, BindingMode mode = BindingMode.OneWay, IValueConverter converter = null, object converterParameter = null, bool collapsedValueConverter = false, TelvimexAttributeGridBase defaultAttributeGrid = null)
        {
            Guard.ArgumentIsNotNull(target, "target");
            Guard.ArgumentIsNotNull(property, "property");
            // The attribute's own data context follows the grid's unless it was set on the attribute.
            object source = this;
            if (defaultAttributeGrid != null && ReferenceEquals(target, this))
            {
                if (ReadLocalValue(property) != DependencyProperty.UnsetValue && BindingOperations.GetBindingExpression(this, property) == null)
                {
                    return;
                }
                source = defaultAttributeGrid;
            }
            var binding = new Binding { Source = source, Path = new PropertyPath(property), Mode = mode, ConverterParameter = converterParameter };
            binding.Converter = collapsedValueConverter ? CollapsedVisibilityConverter.Instance : converter;
            BindingOperations.SetBinding(target, property, binding);
        }

        /// <summary>Binds a property of the target to another property of this attribute.</summary>
        public void ApplyBinding(DependencyObject target, DependencyProperty targetProperty, DependencyProperty sourceProperty)
        {
            Guard.ArgumentIsNotNull(target, "target");
            BindingOperations.SetBinding(target, targetProperty, new Binding { Source = this, Path = new PropertyPath(sourceProperty), Mode = BindingMode.OneWay });
        }

        private static Binding CopyAsOneWay(Binding binding)
        {
            if (binding.Mode != BindingMode.TwoWay && binding.Mode != BindingMode.OneWayToSource)
            {
                return binding;
            }
            var copy = new Binding
            {
                Path = binding.Path,
                Mode = BindingMode.OneWay,
                Converter = binding.Converter,
                ConverterParameter = binding.ConverterParameter,
                ConverterCulture = binding.ConverterCulture,
                StringFormat = binding.StringFormat,
                FallbackValue = binding.FallbackValue,
                TargetNullValue = binding.TargetNullValue,
            };
            if (binding.Source != null)
            {
                copy.Source = binding.Source;
            }
            else if (binding.RelativeSource != null)
            {
                copy.RelativeSource = binding.RelativeSource;
            }
            else if (binding.ElementName != null)
            {
                copy.ElementName = binding.ElementName;
            }
            return copy;
        }

        private void OnVisibilityChanged()
        {
            var handler = VisibilityChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>Shows a value control only when its attribute is visible; hidden becomes collapsed.</summary>
        private sealed class CollapsedVisibilityConverter : IValueConverter
        {
            public static readonly CollapsedVisibilityConverter Instance = new CollapsedVisibilityConverter();

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return value is Visibility && (Visibility)value == Visibility.Visible ? Visibility.Visible : Visibility.Collapsed;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return value;
            }
        }
    }
}
