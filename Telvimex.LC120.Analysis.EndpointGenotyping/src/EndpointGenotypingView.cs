using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using log4net;
using Telvimex.LC120.Analysis.EndpointGenotyping.Controls;
using Telvimex.LC120.Analysis.EndpointGenotyping.Services;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Common.Resources;
using Telvimex.LC120.Infrastructure.Common.Analysis.Views;

using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Analysis.Interface.Services;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.EndpointGenotyping.Properties;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Commands;
using Telvimex.LC120.Infrastructure.Interface;

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
	/// <summary>
	/// The SmartPart rendering an Endpoint Genotyping analysis.
	/// </summary>
	[SmartPart]
	public class EndpointGenotypingView : XtraUserControl, IEndpointGenotypingView, INotificationsReceiver
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(EndpointGenotypingView));
		
		private EndpointGenotypingViewPresenter _presenter;

		private IContainer components;

		private LayoutViewManager layoutViewManager;

		/// <summary>
		/// Initializes a new instance of the <see cref="EndpointGenotypingView"/> class.
		/// </summary>
		public EndpointGenotypingView()
		{
			InitializeComponent();
			// Double buffering with user painting reduces flicker when the layout sections are
			// redrawn.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			UpdateStyles();
		}

		#region IEndpointGenotypingView Members

		public LayoutViewManager LayoutViewManager
		{
			get { return layoutViewManager;}
		}
		#region Implementation of IView

		/// <summary>
		/// Handles exceptions which occurred durion DataModelBuilding on UI thread.
		/// </summary>
		/// <param name="exception">The exception.</param>
		public void HandleExceptionOnUi(Exception exception)
		{
			// BeginInvoke queues the handler on the control's UI thread without waiting, so the
			// model-building thread is not blocked.
			base.BeginInvoke(new Action<Exception>(HandleException), exception);
		}

		#endregion

		#region Implementation of ILayoutViewsManagingUiProvider

		/// <summary>
		/// Initializes the view.
		/// </summary>
		/// <param name="viewFactory">The view factory.</param>
		public void InitializeView(IViewFactory viewFactory)
		{
			this.layoutViewManager.InitializeViews(viewFactory);
		}

		/// <summary>
		/// Sets the view factory.
		/// </summary>
		/// <param name="viewFactory">The view factory.</param>
		public void SetViewFactory(IViewFactory viewFactory)
		{
			this.layoutViewManager.InitializeViews(viewFactory);
		}

		/// <summary>
		/// Shows the information message.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="caption">The caption.</param>
		public void ShowInformationMessage(string message, string caption)
		{
			XtraMessageBox.Show(this.LookAndFeel, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Gets the sections count.
		/// </summary>
		public ViewsCount ViewsCount
		{
			get { return this.layoutViewManager.NumberOfViews; }
		}
		#endregion
		#endregion

	
		/// <summary>
		/// Gets or sets the window manager for showing dialogs.
		/// </summary>
		/// <value>The window provider service.</value>
		[ServiceDependency]
		public IWindowsProviderService WindowsProviderService { get; set; }

		public void ManageContextSensitiveToolBar(IShellExtensionService shellExtensionService)
		{
				// Uses the command registered under the same name that OnSettingsRequested
				// handles.
				var command = Presenter.WorkItem.Commands["OpenAnalysisSettings"];
				shellExtensionService.AddToolBarItem(CommonResources.AnalysisSettingsCaption, Analysis.Interface.Properties.Resources.Analysis_Settings.ToBitmap(), command);
		}
		/// <summary>
		/// Displays contents of one layout section.
		/// </summary>
		public void OnShow1SectionClick()
		{
			this.layoutViewManager.NumberOfViews = ViewsCount.Show1;
		}

		/// <summary>
		///  Displays contents of two layout sections.
		/// </summary>
		public void OnShow2SectionsClick()
		{
			this.layoutViewManager.NumberOfViews = ViewsCount.Show2;
		}

		/// <summary>
		///  Displays contents of three layout sections.
		/// </summary>
		public void OnShow3SectionsClick()
		{
			this.layoutViewManager.NumberOfViews = ViewsCount.Show3;
		}

		/// <summary>
		///  Displays contents of four layout sections.
		/// </summary>
		public void OnShow4SectionsClick()
		{
			this.layoutViewManager.NumberOfViews = ViewsCount.Show4;
		}

		/// <summary>
		/// Shows the settings dialog.
		/// </summary>
		public void ShowSettingsDialog()
		{
			// Asks whether to retry while the model is still building. Each retry re-checks by
			// recursion, so the dialog opens only once the model is initialized.
			if (!Presenter.DataModel.IsInitialized)
			{
				// The data model is still uninitialized. Dont show the dialog!
				if (WindowsProviderService.ShowRetryWarning(CommonResources.SettingsDisabledMessage, CommonResources.SettingsDisabledCaption))
				{
					ShowSettingsDialog();
				}
			}
			else
			{
				// The dialog edits the model's live Settings object together with the genes and
				// dyes. It is disposed as soon as it closes.
				using (SettingsForm dialog = new SettingsForm(
						Presenter.DataModel.EndpointGenotypingGenes,
						this.Presenter.DataModel.DyesUsedInAnalysis,
						SettingsHelper.GetSettings(), 
						Presenter.DataModel.Settings, WindowsProviderService))
				{
					dialog.ShowDialog();
				}
			}
		}

        
		#region Private helper methods

		/// <summary>
		/// Handles the exception.
		/// </summary>
		/// <param name="exception">The exception.</param>
		private void HandleException(Exception exception)
		{
			// Only model-building failures are logged and shown to the user. Any other exception
			// is rethrown on the UI thread.
			if (exception is Infrastructure.Common.Analysis.DataModelBuildingException)
			{
				log.Error("Error occured during the data model building process.", exception);

				WindowsProviderService.ShowDetailedErrorMessage(exception.Message, Resources.DataModelBuildingErrorCaption);
			}
			else
			{
				// Rethrowing exceptions which are not of expected type DataModelBuildingException.
				// These will be handled by the application's UnhandledExceptionEventHandler.
				throw exception;
			}
			
		}
		#endregion

		[CommandHandler("OpenAnalysisSettings")]
		public void OnSettingsRequested(object sender, EventArgs e)
		{
		  ShowSettingsDialog();
		}

		/// <summary>
		/// Handles the <see cref="E:System.Windows.Forms.UserControl.Load"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			// The presenter is told the view is ready before the base Load event fires to
			// subscribers.
			this._presenter.OnViewReady();
			base.OnLoad(e);
		}

		/// <summary>
		/// Gets or sets the presenter.
		/// </summary>
		/// <value></value>
		[CreateNew]
		public EndpointGenotypingViewPresenter Presenter
		{
			set
			{
				this._presenter = value;
				// Wires the presenter back to this view, so the injected presenter can drive it
				// before the view loads.
				this._presenter.View = this;
			}
			get { return this._presenter; }
		}
		/// <summary>
		/// Releases unmanaged resources and optionally releases managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this._presenter != null)
				{
					// The view owns the presenter and disposes it together with the designer
					// components.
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
			this.layoutViewManager = new LayoutViewManager();
			this.SuspendLayout();
			// 
			// layoutViewManager
			// 
			this.layoutViewManager.NumberOfViews = ViewsCount.Show4;
			this.layoutViewManager.Location = new Point(0, 0);
			this.layoutViewManager.LookAndFeel.SkinName = "CUI 30";
			this.layoutViewManager.LookAndFeel.UseDefaultLookAndFeel = false;
			this.layoutViewManager.Name = "layoutViewManager";
			this.layoutViewManager.Size = new Size(713, 538);
			this.layoutViewManager.TabIndex = 1;
			this.layoutViewManager.Appearance.BackColor = Color.FromArgb(212, 226, 239);
			this.layoutViewManager.Appearance.Options.UseBackColor = true;
			this.layoutViewManager.Dock = DockStyle.Fill;
			// 
			// EndpointGenotypingView
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.layoutViewManager);
			this.Name = "EndpointGenotypingView";
			this.Size = new Size(713, 538);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
