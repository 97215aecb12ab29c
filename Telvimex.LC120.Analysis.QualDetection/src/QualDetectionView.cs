/*
 * The main qualitative-detection analysis control. It hosts a LayoutViewManager that shows one to
 * four analysis views, starting with four, and lets the user change that count. It also opens the
 * analysis settings dialog through the "OpenAnalysisSettings" command and can place that command
 * on the shell toolbar. The injected presenter is told the view is ready in OnLoad and fills the
 * layout manager through the LayoutViewManager property. Exceptions from other threads reach the
 * UI thread through HandleExceptionOnUi: data model building errors are logged and shown, and
 * every other exception is rethrown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using log4net;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.QualDetection.Dialogs;
using Telvimex.LC120.Analysis.QualDetection.Properties;
using Telvimex.LC120.Analysis.QualDetection.Services;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.Resources;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Infrastructure.Common.Analysis.Views;

namespace Telvimex.LC120.Analysis.QualDetection
{
    [SmartPart]
    public class QualDetectionView : UserControl, IQualDetectionView, INotificationsReceiver
    {
        private QualDetectionViewPresenter _presenter;
        private IContainer components = null;
        private LayoutViewManager layoutViewManager;
        /// <summary>
        /// Shared by all instances. It is used only to log data model building failures.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(QualDetectionView));

        /// <summary>
        /// Injected by the CAB object builder. It is used for the retry warning in
        /// ShowSettingsDialog and for the error dialog in HandleException.
        /// </summary>
        [ServiceDependency]
        public IWindowsProviderService WindowsProviderService
        {
            get;
            set;
        }

        public QualDetectionView()
        {
            this.InitializeComponent();
            // User painting, all painting in WM_PAINT and double buffering together make the
            // control paint through an off-screen buffer. UpdateStyles applies the changed styles
            // right away.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }


        /// <summary>
        /// Gets the layout view manager.
        /// </summary>
        /// <value>
        /// The layout view manager.
        /// </value>
        public LayoutViewManager LayoutViewManager
        {
            get { return layoutViewManager; }
        }


        public void HandleExceptionOnUi(Exception exception)
        {
            // BeginInvoke queues HandleException on the UI thread and returns without waiting. The
            // control's window handle must already exist.
            this.BeginInvoke(new Action<Exception>(this.HandleException), exception);
        }

        /// <summary>
        /// Gets the number of views.
        /// </summary>
        public ViewsCount ViewsCount
        {
            // Reads the layout manager's current view count, which the designer sets to Four.
            get { return this.layoutViewManager.NumberOfViews; }
        }


        /// <summary>
        /// Manages the context sensitive tool bar.
        /// </summary>
        /// <param name="shellExtensionService">The shell extension service.</param>
        public void ManageContextSensitiveToolBar(IShellExtensionService shellExtensionService)
        {
            // A null service means no toolbar item is added.
            if (shellExtensionService != null)
            {      
               // The command is looked up by the same name that OnSettingsRequested handles, so
               // clicking the toolbar item runs ShowSettingsDialog.
               var command = this._presenter.WorkItem.Commands["OpenAnalysisSettings"];
             
               shellExtensionService.AddToolBarItem(Resources.SettingsMenuCaption,
                                                     Telvimex.LC120.Analysis.Interface.Properties.Resources.Analysis_Settings.ToBitmap(), command);
            }
        }


        /// <summary>
        /// Shows 1 windows.
        /// </summary>
        public void OnShow1SectionClick()
        {  
            this.layoutViewManager.NumberOfViews = ViewsCount.One;
          
        }

        /// <summary>
        /// Shows 2 windows.
        /// </summary>
        public void OnShow2SectionsClick()
        {
           this.layoutViewManager.NumberOfViews = ViewsCount.Two;
        }

        /// <summary>
        /// Shows 3 windows.
        /// </summary>
        public void OnShow3SectionsClick()
        {
           this.layoutViewManager.NumberOfViews = ViewsCount.Three;          
        }

        /// <summary>
        /// Shows 4 windows.
        /// </summary>
        public void OnShow4SectionsClick()
        {
           this.layoutViewManager.NumberOfViews = ViewsCount.Four;
        }

      /// <summary>
      /// Shows the settings dialog.
      /// </summary>
      public void ShowSettingsDialog()
      {       
         // While the data model is not initialized, the user is offered a retry. Each retry calls
         // this method again and checks the model again, repeating until the model is ready or the
         // user declines. Each retry adds a stack frame.
         if (!Presenter.DataModel.IsInitialized)
         {
            if (WindowsProviderService.ShowRetryWarning(CommonResources.SettingsDisabledMessage, CommonResources.SettingsDisabledCaption))
            {
               this.ShowSettingsDialog();
            }
         }
         else
         {
            // Thresholds cover the distinct dye names in the data source. A null result means no
            // dialog is shown.
            var dyeThresholds = Presenter.GetDyeThresholds();

            if (dyeThresholds != null)
            {
               // The modal form is disposed as soon as the user closes it.
               using (var settingsForm = new SettingsForm(Presenter.DataModel, dyeThresholds, this.WindowsProviderService))
               {
                  settingsForm.ShowDialog();
               }
            }
         }
      }

        /// <summary>
        /// Called when the settings are requested.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [CommandHandler("OpenAnalysisSettings")]
        public void OnSettingsRequested(object sender, EventArgs e)
        {
            this.ShowSettingsDialog();
        }
      
       /// <summary>
       /// Handles the exception.
       /// </summary>
       /// <param name="exception">The exception.</param>
       private void HandleException(Exception exception)
       {
          // Only data model building failures are logged and shown to the user. Any other
          // exception is rethrown here on the UI thread, inside the BeginInvoke callback, not in
          // the thread that reported it.
          if (exception is DataModelBuildingException)
          {
             log.Error("Error occured during the data model building process.", exception);
             WindowsProviderService.ShowDetailedErrorMessage(exception.Message, Resources.DataModelBuildingErrorCaption);
          }
          else
          {
             throw exception;
          }


       }

        protected override void OnLoad(EventArgs e)
        {
            // The presenter is notified before the Load event is raised. This call throws if no
            // presenter was injected.
            this._presenter.OnViewReady();
            base.OnLoad(e);
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._presenter != null)
                {
                    this._presenter.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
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
         this.layoutViewManager.Size = new System.Drawing.Size(512, 388);
         this.layoutViewManager.TabIndex = 2;
         // 
         // QualDetectionView
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.layoutViewManager);
         this.Name = "QualDetectionView";
         this.Size = new System.Drawing.Size(512, 388);
         this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The object builder creates a new presenter for this view. A null assignment is ignored;
        /// any other value becomes the presenter, and the setter points its View at this control.
        /// </summary>
        [CreateNew]
        public QualDetectionViewPresenter Presenter
        {
            get { return this._presenter; }
            set
            {
                if (value != null)
                {
                    this._presenter = value;
                    this._presenter.View = this;
                }
            }
        }
    }
}
