using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using JetBrains.Annotations;
using Telvimex.LabCore.Diagnostics;
using Telvimex.LabCore.Reporting.UI;
using Telvimex.LabCore.Security;
using Telvimex.LabCore.Tracing;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Controls;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.UI.Navigation;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Class TelvimexGenericDefaultAction
    /// </summary>
    /// <seealso cref="TelvimexDropDownAction" />
    public abstract class TelvimexGenericDefaultAction
        : TelvimexDropDownAction
    {
        #region Public dependency properties

        /// <summary>
        /// Identifies the <see cref="TelvimexTableNameProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TelvimexTableNameProperty =
            DependencyProperty.Register("TelvimexTableName", typeof(string), typeof(TelvimexGenericDefaultAction),
                new PropertyMetadata(TelvimexTableNamePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="CaptionSelectionProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CaptionSelectionProperty =
            DependencyProperty.Register("CaptionSelection", typeof(string), typeof(TelvimexGenericDefaultAction),
                new PropertyMetadata(CaptionSelectionPropertyChanged));
        #endregion

        #region Private fields

        private ITracer tracer;
        private ICalloutService calloutService;
        private ITableReportHandler tableReportHandler;

        #endregion

        #region Abstract methods
        /// <summary>
        /// Creates the default command.
        /// </summary>
        /// <returns>The Command from type <see cref="ICommand"/> which is used on click</returns>
        protected abstract ICommand GetDefaultCommand();
        /// <summary>
        /// Resource value for describing the default action handled by this class.
        /// </summary>
        /// <value>
        /// The caption resource.
        /// </value>
        protected abstract string CaptionDefaultResource { get; }
        /// <summary>
        /// Resource value describing the actions for selected items.
        /// </summary>
        /// <value>
        /// The caption selection resource.
        /// </value>
        protected abstract string CaptionSelectionDefaultResource { get; }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the name of the Telvimex table to export from.
        /// </summary>
        /// <value>
        /// The name of the telvimex table.
        /// </value>
        public string TelvimexTableName
        {
            get { return (string)GetValue(TelvimexTableNameProperty); }
            set { SetValue(TelvimexTableNameProperty, value); }
        }

        /// <summary>
        /// Gets or sets the telvimex table.
        /// </summary>
        /// <value>
        /// The telvimex table.
        /// </value>
        public TelvimexTable Table
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the CaptionSelection dependency property value.
        /// </summary>
        /// <value>
        /// The CaptionSelection property value.
        /// </value>
        public string CaptionSelection
        {
            get { return (string)GetValue(CaptionSelectionProperty); }
            set { SetValue(CaptionSelectionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Caption property value.
        /// </summary>
        /// <value>
        /// The Caption property value.
        /// </value>
        public override string Caption
        {
            get
            {
                string caption;
                TelvimexTable table;
                // Every read of Caption walks the whole visual tree from the root visual.
                TryGetRequiredTable(out table);
                if (table != null && table.HasSelectedItems)
                {
                    // With a selection, CaptionSelection comes first, then CaptionDefaultResource.
                    // The two defaults are used the other way round from their names, and derived
                    // classes supply matching values.
                    caption = CaptionSelection ?? CaptionDefaultResource;
                }
                else
                {
                    caption = base.Caption ?? CaptionSelectionDefaultResource;
                }

                return caption;
            }

            set
            {
                base.Caption = value;
            }
        }

        #endregion

        #region Private properties
        /// <summary>
        /// Gets the tracer.
        /// </summary>
        /// <value>
        /// The tracer.
        /// </value>
        [CanBeNull]
        private ITracer Tracer
        {
            get
            {
                // Resolved lazily and cached; while no service locator exists, every access
                // returns null and tries again.
                if (tracer == null && ServiceLocator.Current != null)
                {
                    tracer = ServiceLocator.Current.TryResolve<ITracer>();
                }

                return tracer;
            }
        }
        /// <summary>
        /// Gets the calloutService of the global UI application.
        /// </summary>
        /// <value>
        /// The callout service.
        /// </value>
        [NotNull]
        private ICalloutService CalloutService
        {
            get
            {
                // TryResolve can return null despite the NotNull mark, and ShowError then skips the callout.
                if (calloutService == null && ServiceLocator.Current != null)
                {
                    calloutService = ServiceLocator.Current.TryResolve<ICalloutService>();
                }

                return calloutService;
            }
        }

        /// <summary>
        /// Gets the breadcrumbs info for the display log.
        /// </summary>
        /// <value>
        /// The breadcrumbs info.
        /// </value>
        public string BreadcrumbsInfo
        {
            get
            {
                var breadcrumbsInfo = GetBreadcrumbsInfo();

                if (string.IsNullOrEmpty(breadcrumbsInfo))
                {
                    var caption = ParentCaption;
                    if (caption != null)
                    {
                        breadcrumbsInfo = caption.CaptionText;
                    }
                }

                return breadcrumbsInfo;
            }
        }

        private string GetBreadcrumbsInfo()
        {
            TelvimexTable table;
            if (TryGetRequiredTable(out table))
            {
                var serviceProvider = table.GetServiceProvider();
                if (serviceProvider != null)
                {
                    // A direct cast: if the provider has no INavigationSource, navSource is null
                    // and the next line throws.
                    var navSource = (INavigationSource)serviceProvider.GetService(typeof(INavigationSource));

                    // Route display names joined with " > ", skipping empty ones. Example: "Home",
                    // "", "Samples" gives "Home > Samples".
                    return string.Join(" > ", navSource.SourceRoute.RouteNodes.Select(s => s.DisplayName).Where(s => !string.IsNullOrEmpty(s)));
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the logged user if any otherwise string.Empty.
        /// </summary>
        /// <value>
        /// The name of the logged user.
        /// </value>
        public string LoggedUser
        {
            get
            {
                var loggedUser = string.Empty;
                if (ServiceLocator.Current != null)
                {
                    // Resolve is used here rather than TryResolve, so a missing registration
                    // follows the locator's Resolve behavior.
                    var principalContainer = ServiceLocator.Current.Resolve<IPrincipalContainer>();
                    if (principalContainer != null)
                    {
                        loggedUser = principalContainer.Principal.Identity.Name;
                    }
                }

                return loggedUser;
            }
        }

        /// <summary>
        /// Gets or sets a handler to generate reports for a <see cref="TelvimexTable"/>.
        /// </summary>
        /// <value>
        /// The table report handler to generate reports.
        /// </value>
        [NotNull]
        public ITableReportHandler TableReportHandler
        {
            get
            {
                if (tableReportHandler == null && ServiceLocator.Current != null)
                {
                    tableReportHandler = ServiceLocator.Current.TryResolve<ITableReportHandler>();
                    // A failed lookup reports an error each time, because the field stays null and
                    // the next access retries.
                    if (tableReportHandler == null)
                    {
                        ShowError(UIResources.TelvimexCaptionErrorResolveDataGridReportHandler);
                    }
                }

                return tableReportHandler;
            }

            set
            {
                tableReportHandler = value;
            }
        }

        #endregion

        #region Protected methods
        /// <summary>
        /// Shows the error.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="messageParameters">The message parameters.</param>
        protected void ShowError(string errorMessage, params object[] messageParameters)
        {
            // errorMessage is a composite format string. Braces in it must match
            // messageParameters, or string.Format throws.
            var errorText = string.Format(CultureInfo.CurrentCulture, errorMessage, messageParameters);

            CalloutService?.ShowErrorCallout(String.Empty, UIResources.TelvimexCaptionErrorCalloutTitle, errorText);
            // The callout is shown before tracing. Tracer may be null here.
            Tracer?.Write(Category.Error, errorText);
        }

        /// <summary>
        /// Execute method for the right mouse click action. Is called by Button.Click event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        public override void ExecuteClickAction(object sender, RoutedEventArgs e)
        {
            // An explicitly set Command takes precedence. Only without one is the default command
            // built fresh, run with CommandParameter or this action, and then OnClickAction
            // raised.
            if (Command == null)
            {
                var command = GetDefaultCommand();
                command.Execute(CommandParameter ?? this);
                OnClickAction(sender, e);
            }
            else
            {
                base.ExecuteClickAction(sender, e);
            }
        }

        /// <summary>
        /// Gets the required <see cref="TelvimexTable" />.
        /// </summary>
        /// <returns>The required telvimex table.</returns>
        protected TelvimexTable GetRequiredTable()
        {
            TelvimexTable table;
            if (!TryGetRequiredTable(out table))
            {
                // On failure, null is returned and Table keeps its previous value.
                ShowError(UIResources.TelvimexCaptionErrorDataGridNotFound, TelvimexTableName);
            }
            else
            {
                Table = table;
            }

            return table;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexGenericDefaultAction"/> class.
        /// </summary>
        protected TelvimexGenericDefaultAction()
        {
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Occurs when [table name changes].
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        [ExcludeFromCodeCoverage]
        private static void TelvimexTableNamePropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Occurs when [caption selection changes].
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        [ExcludeFromCodeCoverage]
        private static void CaptionSelectionPropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Tries the get required <see cref="TelvimexTable" />.
        /// </summary>
        /// <param name="table">The out parameter for the required telvimex table.</param>
        /// <returns><c>true</c> if namend access to TelvimexTable was successful, else <c>false</c></returns>
        private bool TryGetRequiredTable(out TelvimexTable table)
        {
            // get parent telvimex control
            var foundElements = TelvimexVisualTreeWalker.FindAll(UIApplication.Current.RootVisual, t => t is TelvimexTable);

            // Only the first table whose Name equals TelvimexTableName is used, so duplicate names
            // resolve to the first one the walker finds. A null name matches only unnamed
            // elements.
            var fe = foundElements.FirstOrDefault(x => x.Name == TelvimexTableName);

            table = fe as TelvimexTable;
            return table != null;
        }
        #endregion
    }
}
