/*
 * Holds one wizard step as a content control. Its dependency properties mark the step's place
 * among the steps (first, current, next, last) and carry its titles, so styles and bindings can
 * read them. The step's view comes from its Content. A separate enum tells how the wizard ended.
 */
using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Controls.Controls;

namespace Telvimex.LabCore.UI.Controls.ViewModels
{
    /// <summary>A step of a wizard: its content (the interaction item) and its place among the steps.</summary>
    public class TelvimexWizardItem : ContentControl, IWizardNode
    {
        /// <summary>
        /// All four place flags default to false, so a step counts as none of first, current, next
        /// or last until they are set.
        /// </summary>
        public static readonly DependencyProperty IsFirstProperty =
            DependencyProperty.Register("IsFirst", typeof(bool), typeof(TelvimexWizardItem), new PropertyMetadata(false));

        public static readonly DependencyProperty IsCurrentProperty =
            DependencyProperty.Register("IsCurrent", typeof(bool), typeof(TelvimexWizardItem), new PropertyMetadata(false));

        public static readonly DependencyProperty IsNextProperty =
            DependencyProperty.Register("IsNext", typeof(bool), typeof(TelvimexWizardItem), new PropertyMetadata(false));

        public static readonly DependencyProperty IsLastProperty =
            DependencyProperty.Register("IsLast", typeof(bool), typeof(TelvimexWizardItem), new PropertyMetadata(false));

        /// <summary>
        /// Title and StepTitle both default to null, and neither is derived from the other.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(TelvimexWizardItem), new PropertyMetadata(null));

        public static readonly DependencyProperty StepTitleProperty =
            DependencyProperty.Register("StepTitle", typeof(string), typeof(TelvimexWizardItem), new PropertyMetadata(null));

        /// <summary>
        /// The wrappers only read and write the dependency values, so bindings and styles that set
        /// a property directly skip any logic added to these accessors.
        /// </summary>
        public bool IsFirst
        {
            get { return (bool)GetValue(IsFirstProperty); }
            set { SetValue(IsFirstProperty, value); }
        }

        public bool IsCurrent
        {
            get { return (bool)GetValue(IsCurrentProperty); }
            set { SetValue(IsCurrentProperty, value); }
        }

        public bool IsNext
        {
            get { return (bool)GetValue(IsNextProperty); }
            set { SetValue(IsNextProperty, value); }
        }

        public bool IsLast
        {
            get { return (bool)GetValue(IsLastProperty); }
            set { SetValue(IsLastProperty, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public string StepTitle
        {
            get { return (string)GetValue(StepTitleProperty); }
            set { SetValue(StepTitleProperty, value); }
        }

        /// <summary>The content of the step; its data context is the step's view model.</summary>
        public FrameworkElement InteractionItem
        {
            // Yields null when Content is not a FrameworkElement, such as a plain string or no
            // content at all.
            get { return Content as FrameworkElement; }
        }
    }

    /// <summary>How a wizard ended.</summary>
    public enum WizardReturnResult
    {
        /// <summary>
        /// Aborted is the first member, so a default value of this enum reads as Aborted.
        /// </summary>
        Aborted,
        Finished
    }
}
