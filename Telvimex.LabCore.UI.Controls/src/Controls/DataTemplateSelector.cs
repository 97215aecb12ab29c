using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// A content control that shows its content with the template <see cref="SelectTemplate"/>
    /// chooses for it; the choice is made again whenever the content changes or a derived class
    /// calls <see cref="OnContentChanged()"/>.
    /// </summary>
    public abstract class DataTemplateSelector : ContentControl
    {
        /// <summary>The template for the item; null leaves the content without a template.</summary>
        public virtual DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return null;
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            OnContentChanged();
        }

        /// <summary>Chooses the template for the current content again.</summary>
        protected void OnContentChanged()
        {
            ContentTemplate = SelectTemplate(Content, this);
        }
    }
}
