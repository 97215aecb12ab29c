/*
 * A user control that hosts one layout view manager filling its area, and passes section-count,
 * settings and layout requests on to it. The presenter is injected through the Presenter property,
 * whose setter links the presenter back to this view. OnLoad tells the presenter the view is
 * ready, and Dispose tears the presenter down. The data model arrives through SetDataModel and is
 * used by the settings dialog and by SaveUserSettings. Exceptions handed to HandleExceptionOnUi
 * are queued onto the UI thread. There, data-model building failures are logged and shown, and any
 * other exception is rethrown.
 */
#region Using Directives

using System;
using System.ComponentModel;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using DevExpress.XtraEditors;

using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Infrastructure.Common;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.Reports;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Resources;
using Telvimex.LC120.Infrastructure.Common.Utils;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Core;

using System.Drawing;
using System.Windows.Forms;

using Telvimex.LC120.Analysis.TmCalling.Properties;
using Telvimex.LC120.Analysis.TmCalling.Dialogs;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Analysis.Interface;

#endregion

namespace Telvimex.LC120.Analysis.TmCalling
{
    [SmartPart]
    public class TmCallingView : UserControl, ITmCallingView, INotificationsReceiver
    {
        private TmCallingDataModel model;

        [ServiceDependency]
        public IWindowsProviderService WindowsProviderService { get; set; }

        public TmCallingView()
        {
            InitializeComponent();
            // Double buffering, with all painting done in WM_PAINT, lets redraws appear without
            // flicker; UpdateStyles applies the new flags to the control.
            this.SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );
            this.UpdateStyles();
         }

        #region ITmCallingView

        public LayoutViewManager LayoutViewManager
        {
			get { return layoutViewManager; }
        }

      
        public void HandleExceptionOnUi( Exception exception )
        {
          // BeginInvoke queues HandleException on the control's UI thread and returns at once. The
          // caller does not wait, and an exception rethrown by HandleException surfaces on the UI
          // thread rather than in the caller.
          BeginInvoke( new Action<Exception>( HandleException ), exception );
        }

        public void InitializeView( IViewFactory viewFactory )
        {
            layoutViewManager.InitializeViews( viewFactory );
        }

        /// <summary>
        /// Does the same as InitializeView: the layout manager re-initializes its views from the
        /// given factory.
        /// </summary>
        public void SetViewFactory( IViewFactory viewFactory )
        {
            layoutViewManager.InitializeViews( viewFactory );
        }


        public ViewsCount ViewsCount
        {
            get { return layoutViewManager.NumberOfViews; }
        }
        public void ManageContextSensitiveToolBar( IShellExtensionService shellExtensionService )
        {
            // The command name matches the OnSettingsRequested command handler below, so the
            // toolbar button opens the settings dialog.
            var command = Presenter.WorkItem.Commands["OpenAnalysisSettings"];
            shellExtensionService.AddToolBarItem( CommonResources.AnalysisSettingsCaption, Analysis.Interface.Properties.Resources.Analysis_Settings.ToBitmap(), command );
        }

        public void OnShow1SectionClick()
        {
            layoutViewManager.NumberOfViews = ViewsCount.OneView;
        }

        public void OnShow2SectionsClick()
        {
            layoutViewManager.NumberOfViews = ViewsCount.TwoViews;
        }

        public void OnShow3SectionsClick()
        {
            layoutViewManager.NumberOfViews = ViewsCount.ThreeViews;
        }

        public void OnShow4SectionsClick()
        {
            layoutViewManager.NumberOfViews = ViewsCount.FourViews;
        }

        public void ShowSettingsDialog()
        {
            if ( !Presenter.DataModel.IsInitialized )
            {
                // When the user chooses retry, the method calls itself and checks again. The
                // warning therefore repeats until the model is initialized or the user declines.
                if ( WindowsProviderService.ShowRetryWarning( CommonResources.SettingsDisabledMessage, CommonResources.SettingsDisabledCaption ) )
                {
                    ShowSettingsDialog();
                }
            }
            else
            {
                // The dialog edits the model set through SetDataModel; the using block disposes it
                // once the modal dialog closes.
                using ( var dialog = new TmCallingSettingsDialog( model, WindowsProviderService ) )
                {
                    dialog.ShowDialog();
                }
            }
        }

        #endregion

        #region ISupportsUserSettings Members

		public void SaveUserSettings()
		{
			// Needs SetDataModel to have been called first. The stored settings are what the
			// presenter's ShowViewsFromSettings restores later.
			model.LayoutManagerUserSettings = layoutViewManager.GetUserSettings();
		}

        #endregion

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger( typeof( TmCallingView ) );
        private void HandleException( Exception exception)
        {
          // Only DataModelBuildingException is handled here: it is logged and its message is shown
          // in an error dialog. Every other exception is rethrown.
          if (exception is DataModelBuildingException)
          {
            log.Error("Error occured during the data model building process.", exception);
            this.WindowsProviderService.ShowDetailedErrorMessage(exception.Message, Resources.DataModelBuildingErrorCaption);
          }
         else {
           throw exception;
         } 
        }

        [CommandHandler( "OpenAnalysisSettings" )]
        public void OnSettingsRequested( object sender, EventArgs e )
        {
            ShowSettingsDialog();
        }

        public void SetDataModel( TmCallingDataModel model )
        {
            this.model = model;
        }

        protected override void OnLoad( EventArgs e )
        {
            // The presenter is notified before base.OnLoad raises the Load event, so its setup
            // runs ahead of any Load handlers.
            _presenter.OnViewReady();
            base.OnLoad( e );
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( _presenter != null )
                {
                    _presenter.Dispose();
                }
                if ( components != null )
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        #region Designer Code

        #region Properties

        /// <summary>
        /// CreateNew makes the object builder create a fresh presenter for this view. The setter
        /// assigns the presenter's View, so the presenter can reach this control.
        /// </summary>
        [CreateNew]
        public TmCallingViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion

        private TmCallingViewPresenter _presenter;
        private IContainer components = null;
        private LayoutViewManager layoutViewManager;
        #endregion

        /// <summary>
        /// Creates the layout manager docked to fill the control, starting with four views. The
        /// constructor calls this method before the paint styles are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutViewManager = new LayoutViewManager();

            this.SuspendLayout(  );
            this.layoutViewManager.Appearance.BackColor = System.Drawing.Color.FromArgb(212,226,239);
            this.layoutViewManager.Appearance.Options.UseBackColor = true;
            this.layoutViewManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutViewManager.Location = new System.Drawing.Point( 0, 0 );
            this.layoutViewManager.LookAndFeel.SkinName = "CUI 30";
            this.layoutViewManager.LookAndFeel.UseDefaultLookAndFeel = false;
            this.layoutViewManager.Name = "layoutViewManager";
            this.layoutViewManager.NumberOfViews = Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.ViewsCount.FourViews;
            this.layoutViewManager.Size = new System.Drawing.Size( 629, 557 );
            this.layoutViewManager.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.layoutViewManager );
            this.Name = "TmCallingView";
            this.Size = new System.Drawing.Size( 629, 557 );
            this.ResumeLayout( false );
        }
    }
}
