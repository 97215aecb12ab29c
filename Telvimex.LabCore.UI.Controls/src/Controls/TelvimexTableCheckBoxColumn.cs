/*
 * Read-only, non-sortable check box column for Telvimex tables that shows its bound value in a
 * disabled, centred TelvimexCheckBox in both display and edit mode. Both generate methods share
 * one builder. It reuses a check box already in the cell, applies the element or editing style and
 * binds IsChecked to the column's Binding. Name is stored in FrameworkElement.NameProperty and
 * marked as the runtime name, so an x:Name in XAML sets it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    [RuntimeNameProperty("Name")]
    public class TelvimexTableCheckBoxColumn : DataGridCheckBoxColumn, IConfigurableColumn
    {
        public static readonly DependencyProperty ConfigColumnDisplayTextProperty =
            DependencyProperty.Register("ConfigColumnDisplayText", typeof(string), typeof(TelvimexTableCheckBoxColumn),
                new PropertyMetadata(null));

        public static readonly DependencyProperty IsImmutableColumnProperty =
            DependencyProperty.Register("IsImmutableColumn", typeof(bool), typeof(TelvimexTableCheckBoxColumn),
                new PropertyMetadata(false));

        public TelvimexTableCheckBoxColumn()
        {
            // These are defaults set at construction; markup or code can still change them
            // afterwards.
            CanUserSort = false;
            IsReadOnly = true;
        }

        public string Name
        {
            get { return (string)this.GetValue(FrameworkElement.NameProperty); }
            set { this.SetValue(FrameworkElement.NameProperty, value); }
        }

        public string ConfigColumnDisplayText
        {
            get { return (string)this.GetValue(ConfigColumnDisplayTextProperty); }
            set { this.SetValue(ConfigColumnDisplayTextProperty, value); }
        }

        public bool IsImmutableColumn
        {
            get { return (bool)this.GetValue(IsImmutableColumnProperty); }
            set { this.SetValue(IsImmutableColumnProperty, value); }
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            return GenerateCheckBox(false, cell);
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return GenerateCheckBox(true, cell);
        }

        private TelvimexCheckBox GenerateCheckBox(bool isEditing, DataGridCell cell)
        {
            // An existing TelvimexCheckBox in the cell is reused, so switching between display and
            // edit mode updates the same element instead of replacing it.
            var checkBox = (cell != null ? cell.Content as TelvimexCheckBox : null) ?? new TelvimexCheckBox();

            checkBox.IsThreeState = IsThreeState;
            ApplyStyle(isEditing, defaultToElementStyle: true, element: checkBox);
            checkBox.HorizontalAlignment = HorizontalAlignment.Center;
            // Disabled in both modes, so the user cannot toggle the value from the grid.
            checkBox.IsEnabled = false;
            ApplyBinding(checkBox, ToggleButton.IsCheckedProperty);

            return checkBox;
        }

        private void ApplyStyle(bool isEditing, bool defaultToElementStyle, FrameworkElement element)
        {
            var style = this.PickStyle(isEditing, defaultToElementStyle);
            // A null style leaves the element's current Style in place, which on a reused check
            // box is whatever was applied before.
            if (style == null)
            {
                return;
            }

            element.Style = style;
        }

        private void ApplyBinding(DependencyObject target, DependencyProperty property)
        {
            var binding = this.Binding;
            if (binding != null)
            {
                BindingOperations.SetBinding(target, property, binding);
            }
            else
            {
                // Clearing matters for reused check boxes, which could still hold a binding from
                // an earlier call.
                BindingOperations.ClearBinding(target, property);
            }
        }
        
        private Style PickStyle(bool isEditing, bool defaultToElementStyle)
        {
            var style = isEditing ? this.EditingElementStyle : this.ElementStyle;

            // Only edit mode falls back: with EditingElementStyle null and fallback on,
            // ElementStyle is used; display mode returns ElementStyle even when it is null.
            if (isEditing && defaultToElementStyle)
            {
                if (style == null)
                {
                    style = this.ElementStyle;
                }
            }
            return style;
        }
    }
}
