namespace Telvimex.LC120.Analysis.AbsQuant
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Windows.Forms;

	using log4net;

	using Microsoft.Practices.CompositeUI;
	using Microsoft.Practices.CompositeUI.Commands;
	using Microsoft.Practices.CompositeUI.SmartParts;
	using Microsoft.Practices.ObjectBuilder;

	using Telvimex.LC120.Analysis.Interface;
	using Telvimex.LC120.Analysis.AbsQuant.DataModel;
	using Telvimex.LC120.Analysis.AbsQuant.Dialogs;
	using Telvimex.LC120.Analysis.AbsQuant.Properties;
	using Telvimex.LC120.Infrastructure.Common;
	using Telvimex.LC120.Infrastructure.Common.Analysis;
	using Telvimex.LC120.Infrastructure.Common.Analysis.Views;
	using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
	using Telvimex.LC120.Infrastructure.Interface.Services;

	/// <summary>
	/// Absolute quantification view.
	/// </summary>
	[SmartPart]
	public class AbsQuantView : UserControl, IAbsQuantView, IAnalysisView, INotificationsReceiver
	{
		/// <summary>
		/// Logger.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(typeof(AbsQuantView));

		/// <summary>
		/// Presenter for this view.
		/// </summary>
		private AbsQuantViewPresenter _presenter;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Layout view manager hosting the analysis views.
		/// </summary>
		private LayoutViewManager layoutViewManager;

		/// <summary>
		/// Initializes a new instance of the <see cref="AbsQuantView"/> class.
		/// </summary>
		public AbsQuantView()
		{
			this.InitializeComponent();

			// Draws the control itself in one pass with double buffering so that resizing or
			// switching layouts does not flicker.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.UpdateStyles();
		}

		#region IAbsQuantView Members

		/// <summary>
		/// Gets layout view manager.
		/// </summary>
		public LayoutViewManager LayoutViewManager
		{
			get { return layoutViewManager; }
		}

		/// <summary>
		/// Links "Analysis Settings" command to the image and method on shell tool bar. 
		/// </summary>
		/// <param name="shellExtensionService">Shell extension service to set context sensitive tool bar.</param>
		/// <exception cref="ArgumentNullException"><paramref name="shellExtensionService"/> is null.</exception>
		[SuppressMessage(
			"Microsoft.Design",
			"CA1062:Validate arguments of public methods",
			MessageId = "2",
			Justification = "Validating arguments is done by the presenter.")]
		public void ManageContextSensitiveToolBar(IShellExtensionService shellExtensionService)
		{
			// Get the analysis settings command from the presenter
			var settingsCommand = this.Presenter.WorkItem.Commands["OpenAnalysisSettings"];

			// Add the button and command to the shell toolbar
			// The settings icon that the other analysis modules show (Analysis.Interface's
			// Properties.Resources.Analysis_Settings) is not there yet: the button has none.
			shellExtensionService.AddToolBarItem(
				Infrastructure.Common.Resources.CommonResources.AnalysisSettingsCaption,
				null,
				settingsCommand);
		}

		/// <summary>
		/// Called from presenter when showing "one section"-button was clicked on user interface.
		/// </summary>
		public void OnShow1SectionClick()
		{
			this.layoutViewManager.NumberOfViews = ViewsCount.One;
		}

		/// <summary>
		/// Called from presenter when showing "two sections"-button was clicked on user interface.
		/// </summary>
		public void OnShow2SectionsClick()
		{
			this.layoutViewManager.NumberOfViews = ViewsCount.Two;
		}

		/// <summary>
		/// Called from presenter when showing "three sections"-button was clicked on user interface.
		/// </summary>
		public void OnShow3SectionsClick()
		{
			this.layoutViewManager.NumberOfViews = ViewsCount.Three;
		}

		/// <summary>
		/// Called from presenter when showing "four sections"-button was clicked on user interface.
		/// </summary>
		public void OnShow4SectionsClick()
		{
			this.layoutViewManager.NumberOfViews = ViewsCount.Four;
		}

		/// <summary>
		/// Opens the settings dialog.
		/// </summary>
		public void ShowSettingsDialog()
		{
			if (!this.Presenter.DataModel.IsInitialized)
			{
				// The data model is still being built here, so the dialog cannot run yet. A retry
				// opens this method again, recursively, once per confirmation until the model is
				// initialized or the user declines.
				if (this.WindowsProviderService.ShowRetryWarning(
					Telvimex.LC120.Infrastructure.Common.Resources.CommonResources.SettingsDisabledMessage,
					Telvimex.LC120.Infrastructure.Common.Resources.CommonResources.SettingsDisabledCaption))
				{
					this.ShowSettingsDialog();
				}
			}
			else
			{
				var thresholds = this.Presenter.GetDyeThresholds();
				// A null result means no thresholds could be obtained, so no dialog is shown.
				if (thresholds == null)
				{
					return;
				}

				// The dialog is modal and is disposed as soon as it closes. Changes are made
				// through the data model passed in, not through a return value.
				using (var settingsDlg = new SettingsForm(this.Presenter.DataModel, thresholds, this.WindowsProviderService))
				{
					settingsDlg.ShowDialog();
				}
			}
		}

		#endregion

		#region Implementation of IAnalysisView

		/// <summary>
		/// Gets number of views to be shown by this module.
		/// </summary>
		public ViewsCount ViewsCount
		{
			get { return this.layoutViewManager.NumberOfViews; }
		}

		#endregion
		#region Implementation of INotificationsReceiver

		/// <summary>
		/// Called by business logic in order to report an exception that occurred in a background thread.
		/// </summary>
		/// <param name="exception">Exception that is to be processed by the view.</param>
		public void HandleExceptionOnUi(Exception exception)
		{
			// Background threads must not touch controls, so the exception is marshalled to the UI
			// thread. BeginInvoke does not wait, so the caller continues before the exception is
			// handled.
			this.BeginInvoke(new Action<Exception>(this.HandleException), exception);
		}

		#endregion

		#region Command Handlers

		/// <summary>
		/// Handles clicking of "analysis settings" - button in toolbar.
		/// </summary>
		/// <param name="sender">Reference to sender of command.</param>
		/// <param name="e">Event arguments.</param>
		[CommandHandler("OpenAnalysisSettings")]
		public void OnSettingsRequested(object sender, EventArgs e)
		{
			this.ShowSettingsDialog();
		}

		#endregion

		#region Protected and Internal Methods

		/// <summary>
		/// Notifies the presenter that the view is ready.
		/// </summary>
		/// <param name="e">Event argument.</param>
		protected override void OnLoad(EventArgs e)
		{
			// The presenter is told before the base load runs, so it can set up views before Load
			// subscribers see the control.
			this._presenter.OnViewReady();

			base.OnLoad(e);

			this.Disposed += new EventHandler(this.AbsQuantView_Disposed);
		}

		private void AbsQuantView_Disposed(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Handles exception on user interface.
		/// </summary>
		/// <param name="exception">Exception that is to be processed by the view.</param>
		private void HandleException(Exception exception)
		{
			// Only data model building failures are shown to the user as an error message. Any
			// other exception is rethrown on the UI thread, which resets its stack trace.
			if (exception is DataModelBuildingException)
			{
				AbsQuantView.log.Error("Error occured during the data model building process.", exception);

				this.WindowsProviderService.ShowDetailedErrorMessage(
					exception.Message,
					Resources.DataModelBuildingErrorCaption);
			}
			else
			{
				throw exception;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">Managed cleaning.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this._presenter != null)
				{
					// The view owns its presenter and disposes it together with the designer
					// components.
					this._presenter.Dispose();
				}

				if (this.components != null)
				{
					this.components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Designer Generated Code

		/// <summary>
		/// Required method for designer.
		/// </summary>
		private void InitializeComponent()
		{
			this.layoutViewManager = new LayoutViewManager();
			this.SuspendLayout();

			// layoutViewManager
			this.layoutViewManager.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
			this.layoutViewManager.Appearance.Options.UseBackColor = true;
			this.layoutViewManager.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutViewManager.Location = new System.Drawing.Point(0, 0);
			this.layoutViewManager.LookAndFeel.SkinName = "CUI 30";
			this.layoutViewManager.LookAndFeel.UseDefaultLookAndFeel = false;
			this.layoutViewManager.Name = "layoutViewManager";
			this.layoutViewManager.NumberOfViews = Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.ViewsCount.Four;
			this.layoutViewManager.Size = new System.Drawing.Size(434, 370);
			this.layoutViewManager.TabIndex = 1;

			// AbsQuantView
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.layoutViewManager);
			this.Name = "AbsQuantView";
			this.Size = new System.Drawing.Size(434, 370);
			this.ResumeLayout(false);
		}

		#endregion

		#region Hosted Services
		
		/// <summary>
		/// Gets or sets the windows provider service
		/// </summary>
		[ServiceDependency]public IWindowsProviderService WindowsProviderService { get; set; }

		#endregion
		
		#region Hosted Presenter

		/// <summary>
		/// Gets or sets the presenter for this view.
		/// </summary>
		[CreateNew]
		public AbsQuantViewPresenter Presenter
		{
			get
			{
				return this._presenter;
			}

			set
			{
				// A null value is ignored and the current presenter is kept. A non-null value gets
				// linked back to this view so the presenter can call into it.
				if (value != null)
				{
					this._presenter = value;
					this._presenter.View = this;
				}
			}
		}

		#endregion
	}
}
