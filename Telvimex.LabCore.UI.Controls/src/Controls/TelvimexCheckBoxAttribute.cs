/*
 * Check box attribute: the view control is a disabled check box, and the edit control is an
 * enabled one that is kept in EditControl and returned as FocusedItem. Both bind IsChecked to the
 * given binding when there is one.
 */
using System.Windows;
using System.Windows.Data;
using Telvimex.LabCore.UI.Controls.Extensions;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class TelvimexCheckBoxAttribute : TelvimexAttributeBase
    {
        public TelvimexCheckBox EditControl { get; private set; }

        public override System.Windows.Controls.Control FocusedItem
        {
            get { return EditControl; }
        }

        public override FrameworkElement CreateViewControl(Binding binding)
        {
            TelvimexCheckBox viewControl = new TelvimexCheckBox
                {
                    Name = Name,
                    IsEnabled = false,
                    HorizontalAlignment = HorizontalAlignment.Left
                };
            if (binding != null)
            {
                viewControl.SetBinding(TelvimexCheckBox.IsCheckedProperty, binding);
            }
            return viewControl;
        }

        public override FrameworkElement CreateEditControl(Binding binding)
        {
            // Each call replaces EditControl, so after a grid rebuild FocusedItem refers to the
            // newest control.
            EditControl = new TelvimexCheckBox
                {
                    Name = Name,
                    HorizontalAlignment = HorizontalAlignment.Left
                };
            // Only the edit control takes its Visibility and IsEnabled from the attribute; the
            // view control stays disabled.
            ApplyBinding(EditControl, VisibilityProperty);
            ApplyBinding(EditControl, IsEnabledProperty, IsEnabledProperty);
            if (binding != null)
            {
                EditControl.SetBinding(TelvimexCheckBox.IsCheckedProperty, binding);
            }
            return EditControl;
        }
    }
}
