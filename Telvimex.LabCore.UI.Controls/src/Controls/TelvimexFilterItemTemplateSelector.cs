using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Controls.ViewModels;
using Telvimex.LabCore.Filter;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Picks a filter row's layout from the selected field's type, checked in a fixed order.
    /// </summary>
    public class TelvimexFilterItemTemplateSelector : DataTemplateSelector
    {
        #region Member Properties
        private DataTemplate stringTemplate;
        private DataTemplate boolTemplate;
        private DataTemplate dateTimeTemplate;
        private DataTemplate iconAndStringTemplate;
        #endregion


        #region Constructor       
        public TelvimexFilterItemTemplateSelector()
        {
            // Name and HorizontalContentAlignment are not members of DataTemplateSelector, so
            // these resolve to members declared outside this file.
            this.Name = "TelvimexFilterItemTemplateSelector";
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }
        #endregion


        #region Dependency Properties
        /// <summary>
        /// Gets or sets the bool template.
        /// </summary>
        /// <value>
        /// The bool template.
        /// </value>
        public DataTemplate BoolTemplate
        {
            get
            {
                return boolTemplate;
            }
            set
            {
                boolTemplate = value;
                // Every template setter calls OnContentChanged, so changing any template asks for
                // the content to be refreshed.
                OnContentChanged();
            }
        }

        /// <summary>
        /// Gets or sets the string template.
        /// </summary>
        /// <value>
        /// The string template.
        /// </value>
        public DataTemplate StringTemplate
        {
            get
            {
                return stringTemplate;
            }
            set
            {
                stringTemplate = value;
                OnContentChanged();
            }
        }

        /// <summary>
        /// Gets or sets the date time template.
        /// </summary>
        /// <value>
        /// The date time template.
        /// </value>
        public DataTemplate DateTimeTemplate
        {
            get
            {
                return dateTimeTemplate;
            }
            set
            {
                dateTimeTemplate = value;
                OnContentChanged();
            }
        }

        /// <summary>
        /// Gets or sets the icon and string template.
        /// </summary>
        /// <value>
        /// The icon and string template.
        /// </value>
        public DataTemplate IconAndStringTemplate
        {
            get
            {
                return iconAndStringTemplate;
            }
            set
            {
                iconAndStringTemplate = value;
                OnContentChanged();
            }
        }

        /// <summary>
        /// Fires when FieldTypeQualifiedName changes; the cast assumes the property is only set on
        /// this selector type.
        /// </summary>
        private static void OnFieldTypeQualifiedNameChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            TelvimexFilterItemTemplateSelector telvimexButtonDropDown = (TelvimexFilterItemTemplateSelector)dependencyObject;
            telvimexButtonDropDown.OnContentChanged();
        }

        /// <summary>
        /// The field type qualified name property.
        /// </summary>
        public static readonly DependencyProperty FieldTypeQualifiedNameProperty = DependencyProperty.Register("FieldTypeQualifiedName", typeof(string), typeof(TelvimexFilterItemTemplateSelector), new PropertyMetadata(null, OnFieldTypeQualifiedNameChanged));

        /// <summary>
        /// Gets or sets the type of the field for which one would display the template.
        /// </summary>
        /// <value>
        /// The type of the field.
        /// </value>
        public string FieldTypeQualifiedName
        {
            get
            {
                return (string)GetValue(FieldTypeQualifiedNameProperty);
            }
            set
            {
                SetValue(FieldTypeQualifiedNameProperty, value);
            }
        }
        #endregion

        #region Internal Methods    
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var vm = item as TelvimexFilterItemViewModel;

            if (vm != null)
            {
                var field = vm.SelectedField;
                // Date is tested before bool, so a type name that matches both gets the date
                // layout.
                if (field != null && UITools.IsDate(field.FieldTypeQualifiedName))
                {
                    return DateTimeTemplate;
                }

                if (field != null && UITools.IsBool(field.FieldTypeQualifiedName))
                {
                    return BoolTemplate;
                } 

                // Only a field whose value list is not editable gets the icon layout; its type is
                // tested after date and bool, so those layouts win.
                if (field != null && !field.ValueListEditable)
                {
                    return IconAndStringTemplate;
                }                
          
                // A view model with no selected field, or any other type, falls back to plain
                // text.
                return StringTemplate;                
            }

            // Any item that is not a filter row view model, including null, is left to the base
            // selector.
            return base.SelectTemplate(item, container);
        }
        #endregion        
    }
}
