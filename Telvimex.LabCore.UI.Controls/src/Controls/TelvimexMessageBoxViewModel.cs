using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.MarkupExtensions;
using Telvimex.LabCore.UI.Parameterization;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// ViewModel/Context for Telvimex MessageBox defining the behavior of TelvimexMessageBox and TelvimexMessageBoxControl.
    /// </summary>
    public class TelvimexMessageBoxViewModel : ICalloutAware
    {
        /// <summary>
        /// Private delegate behind CloseRequest. The commands below raise it directly and stay
        /// silent when nobody has subscribed.
        /// </summary>
        private event EventHandler<TelvimexMessageBoxEventArgs> CloseRequestHandler;

        private object content;

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>
        /// The command which will be executed upon clicking the cancel button
        /// </value>
        public ICommand CancelCommand
        {
            get
            {
                // Every read of this property builds a new DelegateCommand. Nothing is cached, so
                // two reads never return the same instance.
                return
                    new DelegateCommand(
                        () =>
                        {
                            // With no CloseRequest subscriber the click raises nothing.
                            if (CloseRequestHandler != null)
                            {
                                CloseRequestHandler(this, new TelvimexMessageBoxEventArgs(TelvimexMessageBoxReturnValue.Cancel));
                            }
                        });
            }
        }

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>
        /// The command which will be executed upon clicking the save button
        /// </value>
        public ICommand SaveCommand
        {
            get
            {
                return
                    new DelegateCommand(
                        () =>
                        {
                            if (CloseRequestHandler != null)
                            {
                                CloseRequestHandler(this, new TelvimexMessageBoxEventArgs(TelvimexMessageBoxReturnValue.Save));
                            }
                        });
            }
        }

        /// <summary>
        /// Gets the confirm command.
        /// </summary>
        /// <value>
        /// The command which will be executed upon clicking the confirm (ok) button
        /// </value>
        public ICommand ConfirmCommand
        {
            get
            {
                return
                    new DelegateCommand(
                        () =>
                        {
                            if (CloseRequestHandler != null)
                            {
                                // Confirm reports Ok only when UseObsoleteOkReturnValue is set.
                                // With the default false it reports Confirm.
                                if (UseObsoleteOkReturnValue)
                                {
                                    CloseRequestHandler(this, new TelvimexMessageBoxEventArgs(TelvimexMessageBoxReturnValue.Ok));
                                }
                                else
                                {
                                    CloseRequestHandler(this, new TelvimexMessageBoxEventArgs(TelvimexMessageBoxReturnValue.Confirm));
                                }
                            }
                        });
            }
        }

        /// <summary>
        /// Gets the discard command.
        /// </summary>
        /// <value>
        /// The command which will be executed upon clicking the discard button
        /// </value>
        public ICommand DiscardCommand
        {
            get
            {
                return
                    new DelegateCommand(
                        () =>
                        {
                            if (CloseRequestHandler != null)
                            {
                                CloseRequestHandler(this, new TelvimexMessageBoxEventArgs(TelvimexMessageBoxReturnValue.Discard));
                            }
                        });
            }
        }

        /// <summary>
        /// Gets the rollback command.
        /// </summary>
        /// <value>
        /// The command which will be executed upon clicking the rollback button
        /// </value>
        public ICommand RollbackCommand
        {
            get
            {
                return
                    new DelegateCommand(
                        () =>
                        {
                            if (CloseRequestHandler != null)
                            {
                                CloseRequestHandler(this, new TelvimexMessageBoxEventArgs(TelvimexMessageBoxReturnValue.Rollback));
                            }
                        });
            }
        }

        /// <summary>
        /// Gets the commit command.
        /// </summary>
        /// <value>
        /// The command which will be executed upon clicking the commit button
        /// </value>
        public ICommand CommitCommand
        {
            get
            {
                return
                    new DelegateCommand(
                        () =>
                        {
                            if (CloseRequestHandler != null)
                            {
                                CloseRequestHandler(this, new TelvimexMessageBoxEventArgs(TelvimexMessageBoxReturnValue.Commit));
                            }
                        });
            }
        }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>
        /// The content of the MessageBox. If content is handed over as string content is wrapped into a textblock control.
        /// </value>
        public object Content
        {
            get
            {
                return content;
            }
            set
            {
                // A string is replaced by a wrapping bold TextBlock capped at 300 wide, so the
                // getter returns that TextBlock and not the string. Null is not a string and is
                // stored as it is.
                if (value is string)
                {
                    var txb = new TextBlock
                        {
                            Text = (string)value,
                            TextWrapping = TextWrapping.Wrap,
                            MaxWidth = 300,
                            Style = FontExtension.ProvideValue<Style>(Vsg2015Font.TextBlockBoldStyle)
                        };

                    // Because the TextBlock is stored, GetInnerCalloutAware later inspects the
                    // TextBlock and its DataContext.
                    content = txb;
                }
                else
                {
                    content = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the icon style.
        /// </summary>
        /// <value>
        /// The icon style.
        /// </value>
        public Style IconStyle
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the obsolete OK return value should be used. The default value is false.
        /// </summary>
        /// <value>
        /// true if obsolete OK return value should be used; otherwise, false.
        /// </value>
        public bool UseObsoleteOkReturnValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the confirm or cancel button is visible. The default value is false.
        /// </summary>
        /// <value>
        /// true if confirm cancel button visible; otherwise, false.
        /// </value>
        public bool ConfirmCancelButtonVisible
        {
            // These flags are plain auto-properties without change notification. A view only picks
            // up values that are set before it reads them.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the confirm button is visible. The default value is false.
        /// </summary>
        /// <value>
        /// true if the confirm button is visible; otherwise, false.
        /// </value>
        public bool ConfirmButtonVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the save or discard button is visible. The default value is false.
        /// </summary>
        /// <value>
        /// true if save discard button visible; otherwise, false.
        /// </value>
        public bool SaveDiscardButtonVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the save or cancel button is visible. The default value is false.
        /// </summary>
        /// <value>
        /// true if save cancel button visible; otherwise, false.
        /// </value>
        public bool SaveCancelButtonVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the save, discard or cancel button is visible. The default value is false.
        /// </summary>
        /// <value>
        /// true if save discard cancel button visible; otherwise, false.
        /// </value>
        public bool SaveDiscardCancelButtonVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the commit, rollback or cancel button is visible. The default value is false.
        /// </summary>
        /// <value>
        /// true if commit rollback cancel button visible; otherwise, false.
        /// </value>
        public bool CommitRollbackCancelButtonVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the cancel or discard button is visible. The default value is false.
        /// </summary>
        /// <value>
        /// true if the cancel discard button is visible; otherwise, false.
        /// </value>
        public bool CancelDiscardButtonVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating the visibility of the TelvimexMessageBoxIcons.
        /// </summary>
        /// <value>
        /// The visibility of the MessageBoxIcon.
        /// </value>
        public Visibility IconVisibility
        {
            get;
            set;
        }

        /// <summary>
        /// Request the Dialog Close
        /// </summary>
        public event EventHandler<TelvimexMessageBoxEventArgs> CloseRequest
        {
            add { CloseRequestHandler += value; }
            remove { CloseRequestHandler -= value; }
        }

        #region ICalloutAware impl

        /// <summary>
        /// Callout is not stored here. It is passed on to the content or to the content's
        /// DataContext. Without such a target the getter returns null and the setter discards the
        /// value.
        /// </summary>
        public ICallout Callout
        {
            get
            {
                ICalloutAware calloutAware = GetInnerCalloutAware();
                return calloutAware != null ? calloutAware.Callout : null;
            }
            set
            {
                ICalloutAware calloutAware = GetInnerCalloutAware();
                if (calloutAware != null)
                {
                    calloutAware.Callout = value;
                }
            }
        }

        private ICalloutAware GetInnerCalloutAware()
        {
            // The content itself takes precedence. Its DataContext is consulted only when the
            // content is not ICalloutAware but is a FrameworkElement.
            ICalloutAware calloutAware = content as ICalloutAware;
            if (calloutAware == null)
            {
                FrameworkElement contentFrameworkElement = content as FrameworkElement;
                if (contentFrameworkElement != null)
                {
                    calloutAware = contentFrameworkElement.DataContext as ICalloutAware;
                }
            }

            // Content whose DataContext is this view model would make Callout call itself without
            // end. Returning null breaks that loop.
            if (calloutAware == this)
            {
                return null;
            }

            return calloutAware;
        }

        #endregion
    }

    /// <summary>
    /// Provide a simple class to wrap the ReturnValue of a TelvimexMessageBox
    /// </summary>
    public class TelvimexMessageBoxEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="result">Result of TelvimexMessageBox</param>
        public TelvimexMessageBoxEventArgs(TelvimexMessageBoxReturnValue result)
        {
            // Result has a public setter, so a handler can replace it after the event is raised.
            Result = result;
        }

        /// <summary>
        /// Result of TelvimexMessageBox as <see cref="TelvimexMessageBoxReturnValue"/>
        /// </summary>
        public TelvimexMessageBoxReturnValue Result { get; set; }
    }
}
