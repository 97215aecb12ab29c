/*
 * Represents one wizard step as a bindable node that raises change notifications, and also serves
 * as the placeholder the progress indicator inserts when it hides steps. Its display title depends
 * on its state: the full Title is shown only while the step is current or next, and the short
 * StepTitle otherwise.
 */
using Telvimex.LabCore.ComponentModel;
using System.Windows;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class DefaultWizardNode : ObservableObject, IWizardNode
    {
        /// <summary>
        /// The progress indicator compares a node's StepTitle with this value to tell whether the
        /// first shown item is an inserted placeholder.
        /// </summary>
        internal const string DefaultStepTitle = "...";
        
        private bool isCurrent;
        private bool isNext;
        private string title;
        private bool isLast;
        
        public DefaultWizardNode()
            : base()
        {
            isCurrent = false;
            isNext = false;
            StepTitle = DefaultStepTitle;
        }

        public bool IsFirst { get; set; }

        public string Title
        {
            get
            {
                return title;
            }

            set
            {
                if (value != title)
                {
                    title = value;
                    OnPropertyChanged(() => Title);
                }
            }
        }

        public string StepTitle { get; set; }

        public bool IsCurrent
        {
            get
            {
                return isCurrent;
            }

            set
            {
                if (isCurrent != value)
                {
                    isCurrent = value;
                    OnPropertyChanged(() => IsCurrent);

                    // TitleBoundProperty and BreadcrumbBoundStyle are computed from IsCurrent, so
                    // bindings to them are told to read them again when it changes.
                    OnPropertyChanged(() => TitleBoundProperty);
                    OnPropertyChanged(() => BreadcrumbBoundStyle);
                }
            }
        }
              
        public bool IsLast
        {
            get
            {
                return isLast;
            }

            set
            {
                // Unlike the other setters, this raises the notification even when the value is
                // unchanged; the progress indicator assigns IsLast on every shown item after each
                // pass.
                isLast = value;
                OnPropertyChanged(() => IsLast);
            }
        }

        public bool IsNext
        {
            get
            {
                return isNext;
            }

            set
            {
                if (isNext != value)
                {
                    isNext = value;
                    OnPropertyChanged(() => IsNext);
                    OnPropertyChanged(() => TitleBoundProperty);
                }
            }
        }

        /// <summary>
        /// For example, a node with a Title and the default StepTitle shows its Title while current
        /// or next, and the placeholder text in every other state.
        /// </summary>
        public string TitleBoundProperty
        {
            get
            {
                if (IsCurrent)
                {
                    return Title;
                }
                else
                {
                    return (isNext) ? Title : StepTitle;
                }
            }
        }

        public Style BreadcrumbBoundStyle
        {
            get
            {
                return null;
            }
        }
    }
}
