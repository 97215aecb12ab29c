/*
 * Hosts the HRM analysis in a layout manager that splits the area into one to four sections, which
 * the section-count methods switch by setting the manager's NumberOfViews. The presenter arrives
 * through the injected Presenter property, which also points the presenter's View back at this
 * control; OnLoad then calls OnViewReady on it, and Dispose disposes it. Exceptions reported
 * through HandleExceptionOnUi are queued onto the control's UI thread: model building errors are
 * logged and shown to the user, and any other exception is rethrown there. The toolbar gets a
 * settings button bound to the "OpenAnalysisSettings" command, whose handler opens the settings
 * dialog with the presenter's data model.
 */
using System;
using System.Windows.Forms;
using log4net;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.Hrm.Properties;
using Telvimex.LC120.Analysis.Hrm.Services;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.Analysis.Views;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.Hrm
{
    /// <summary>
    /// Public view for HRM analysis
    /// </summary>
    [SmartPart]
    public class HrmView : UserControl, IHrmView, IAnalysisView, Telvimex.LC120.Analysis.Interface.INotificationsReceiver
    {
        /// <summary>
        /// One logger shared by every instance; in this class it records only data model building
        /// errors.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(HrmView));
        private HrmViewPresenter _presenter;

        /// <summary>
        /// Gets or sets the IWindowsProviderService service
        /// </summary>
        [ServiceDependency]
        public IWindowsProviderService WindowsProviderService { get; set; }

        /// <summary>
        /// Gets or sets the IHrmValidationService service
        /// </summary>
        [ServiceDependency]
        public IHrmValidationService ValidationService { get; set; }

        /// <summary>
        /// Gets or sets the IHrmDialogsService service
        /// </summary>
        [ServiceDependency]
        public IHrmDialogsService DialogsService { get; set; }

        /// <summary>
        /// Constructor for HrmView
        /// </summary>
        public HrmView()
        {
            InitializeComponent();
            // Painting in WM_PAINT into a double buffer skips the separate background erase, which
            // reduces flicker when the sections are resized; UpdateStyles applies the new styles
            // to the existing control.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }

        public LayoutViewManager LayoutViewManager
        {
            get
            {
                return layoutViewManager;
            }
        }

        #region INotificationsReceiver Members

        public void HandleExceptionOnUi(Exception exception)
        {
            // BeginInvoke posts the call to the thread that owns the control's handle and returns
            // without waiting, so the handle must already exist; the exception is handled later,
            // inside the UI message loop.
            BeginInvoke(new Action<Exception>(HandleException), exception);
        }

        #endregion
        /// <summary>
        /// Gets view layout
        /// </summary>
        public ViewsCount ViewsCount { get { return layoutViewManager.NumberOfViews; } }

        #region IAnalysisView Members

        /// <summary>
        /// Creates and configures the analysis toolbar.
        /// </summary>
        /// <param name="shellExtensionService">The service allowing access to the toolbar.</param>
        public void ManageContextSensitiveToolBar(IShellExtensionService shellExtensionService)
        {
            if(shellExtensionService == null)
            {
                throw new ArgumentNullException("shellExtensionService");
            }

            // The command is looked up by name in the presenter's WorkItem, and
            // OnSettingsRequested is registered under the same name, so clicking the toolbar item
            // runs that handler. This needs Presenter to be set already.
            Command settingsCommand = this.Presenter.WorkItem.Commands["OpenAnalysisSettings"];
            shellExtensionService.AddToolBarItem(Resources.SettingsMenuCaption,
                                Telvimex.LC120.Analysis.Interface.Properties.Resources.Analysis_Settings.ToBitmap(), settingsCommand);
        }

        #endregion

        #region IHrmView Members

        public void OnShow1SectionClick()
        {
            layoutViewManager.NumberOfViews = ViewsCount.One;
        }

        public void OnShow2SectionsClick()
        {
            layoutViewManager.NumberOfViews = ViewsCount.Two;
        }

        public void OnShow3SectionsClick()
        {
            layoutViewManager.NumberOfViews = ViewsCount.Three;
        }

        public void OnShow4SectionsClick()
        {
            layoutViewManager.NumberOfViews = ViewsCount.Four;
        }

        /// <summary>
        /// Show settings dialog service
        /// </summary>
        public void ShowSettingsDialog()
        {
            DialogsService.ShowSettings(Presenter.DataModel, false);
        }

        #endregion

        #region Commands

        [CommandHandler("OpenAnalysisSettings")]
        public void OnSettingsRequested(object sender, EventArgs e)
        {
            ShowSettingsDialog();
        }

        #endregion
        /// <summary>
        /// Handles a given exception: reports data model building errors to the user and rethrows any other exception
        /// </summary>
        /// <remarks>This fuction is called from a ui thread only.</remarks>
        private void HandleException(Exception exception)
        {
            // Only DataModelBuildingException is turned into a user message; its Message text
            // becomes the dialog body.
            if(exception is DataModelBuildingException)
            {
                log.Error("Error occured during the data model building process.", exception);
                WindowsProviderService.ShowDetailedErrorMessage(exception.Message,
                                                                Resources.DataModelBuildingErrorCaption);
            }
            else
            {
                // Because this runs from the queued BeginInvoke call, the rethrow surfaces on the
                // UI thread rather than on the thread that reported it.
                throw exception;
            }
        }

        /// <summary>
        /// Called when the view has been loaded.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Unlike Dispose, there is no null check here: Presenter must have been injected
            // before the control loads, or this throws NullReferenceException.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(_presenter != null)
                {
                    _presenter.Dispose();
                }
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer

        private System.ComponentModel.IContainer components;
        private Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.LayoutViewManager layoutViewManager;

        /// <summary>
        /// The manager fills the whole control and starts with four sections, so ViewsCount reports
        /// Four until one of the section methods changes it.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutViewManager = new Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.LayoutViewManager();
            this.SuspendLayout();
            // 
            // layoutViewManager
            // 
            this.layoutViewManager.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.layoutViewManager.Appearance.Options.UseBackColor = true;
            this.layoutViewManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutViewManager.Location = new System.Drawing.Point(0, 0);
            this.layoutViewManager.LookAndFeel.SkinName = "CUI 30";
            this.layoutViewManager.LookAndFeel.UseDefaultLookAndFeel = false;
            this.layoutViewManager.Name = "layoutViewManager";
            this.layoutViewManager.NumberOfViews = Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.ViewsCount.Four;
            this.layoutViewManager.Size = new System.Drawing.Size(507, 429);
            this.layoutViewManager.TabIndex = 1;
            // 
            // HrmView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutViewManager);
            this.Name = "HrmView";
            this.Size = new System.Drawing.Size(507, 429);
            this.ResumeLayout(false);
        }

        #endregion

		/// <summary>
        /// Public presenter class.
        /// </summary>
        [CreateNew]
        public HrmViewPresenter Presenter
        {
            get
            {
                return _presenter;
            }
            set
            {
                // A null value is ignored, so the current presenter stays attached; a non-null one
                // gets this control as its View, which OnViewReady then works with.
                if(value != null)
                {
                    _presenter = value;
                    _presenter.View = this;
                }
            }
        }
    }
}
