using System;
using System.ComponentModel.Composition;
using System.Windows.Input;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.Events;
using Telvimex.LabCore.UI.Renderer.PositiveFeedbackIndicator;
using Telvimex.LabCore.UI.Renderer.ToolBarArea;
using Telvimex.LabCore.UI.Shell;

namespace Telvimex.LabCore.UI.Renderer
{
	/// <summary>
	///     The view model class for the <see cref="MainPanelControl"/>.
	/// </summary>
	/// <remarks>
	///     Instances are automatically updated using the MVVM-shell infrastructure, so any listed
	///     metadata attributes can not be changed as this results with dependent parts not to be resolved.
	/// </remarks>
	[MvvmShellLifetime]
	[ViewModel("MainPanelControl")]
	public class MainPanelControlViewModel : ObservableObject, IDisposable
	{
		#region Constructors

		/// <summary>
		///     Initializes a new instance of the <see cref="MainPanelControlViewModel"/> class.
		/// </summary>
		/// <param name="content">The main content of the application.</param>
		/// <param name="toolBarAreaControlViewModel">The view model instance for the top tool bar area.</param>
		/// <param name="eventAggregator">The event aggregator instance.</param>
		/// <param name="toolBarModel">The tool bar model.</param>
		/// <param name="feedbackModel">The positive feedback indicator model.</param>
		/// <param name="shellModel">The <see cref="IShellModel"/>.</param>
		/// <param name="shellConfiguration">The <see cref="ShellConfiguration"/>.</param>
		[ImportingConstructor]
		public MainPanelControlViewModel(
			[Import("ContentAreaMainView")] object content,
			[Import("Telvimex.LabCore.UI.Renderer.Internal")] ToolBarAreaControlViewModel toolBarAreaControlViewModel,
			IEventAggregator eventAggregator,
			IToolBarModel toolBarModel,
			[Import("Telvimex.LabCore.UI.Renderer.Internal")] IPositiveFeedbackListModel feedbackModel,
			[Import("Telvimex.LabCore.UI.Renderer.Internal")] IShellModel shellModel,
			ShellConfiguration shellConfiguration)
		{
			Guard.ArgumentIsNotNull(toolBarModel, () => toolBarModel);
			Guard.ArgumentIsNotNull(eventAggregator, () => eventAggregator);
			Guard.ArgumentIsNotNull(feedbackModel, () => feedbackModel);
			Guard.ArgumentIsNotNull(shellModel, () => shellModel);
			Guard.ArgumentIsNotNull(shellConfiguration, () => shellConfiguration);

			this.toolBarModel = toolBarModel;
			this.toolBarModel.ToolBarStateChanged += UpdateToolBarState;
			// Sets the field rather than the property so that construction neither writes the
			// value back to the model nor raises PropertyChanged.
			this.toolBarExpanded = this.toolBarModel.IsToolBarExpanded;

			this.shellModel = shellModel;
			this.shellModel.IsLockedChanged += ShellLockChanged;
			this.shellConfiguration = shellConfiguration;

			ToolBarArea = toolBarAreaControlViewModel;
			contentTabExpansionChangedEvent = eventAggregator.GetEvent<ContentTabExpansionChangedEvent>();
			Content = content;

			// Hide content area tabs when shell is locked
			this.isTabAreaVisible = !this.shellConfiguration.HideWorkAreaTabsWhenShellLocked || !this.shellModel.IsLocked;

			FeedbackModel = feedbackModel;
		}

		private void ShellLockChanged(object sender, ShellLockEventArgs e)
		{
			// When the option is off, lock changes are ignored, so the tab area stays visible, as
			// the constructor set it.
			if (shellConfiguration.HideWorkAreaTabsWhenShellLocked)
			{
				IsTabAreaVisible = !e.IsLocked;
			}
		}

		/// <summary>
		///     Updates the tool bar state.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ToolBarStateChangedEventArgs"/> instance containing the event data.</param>
		private void UpdateToolBarState(object sender, ToolBarStateChangedEventArgs e)
		{
			// Goes through the setter so the view is notified. The model is handed back the value
			// it just reported, and nothing happens when that value equals the current field.
			ToolBarExpanded = e.NewState.IsToolBarExpanded;
		}

		#endregion

		#region Public Properties

		/// <summary>
		///     Gets or sets the tool bar view model.
		/// </summary>
		/// <value>The tool bar view model.</value>
		public ToolBarAreaControlViewModel ToolBarArea { get; set; }

		/// <summary>
		///     Gets or sets a value indicating whether the tool bar area is expanded.
		/// </summary>
		/// <value><c>True</c> if the tool bar is expanded; otherwise, <c>false</c>.</value>
		public bool ToolBarExpanded
		{
			get { return toolBarExpanded; }

			set
			{
				if (toolBarExpanded != value)
				{
					toolBarExpanded = value;
					// Keeps the model in step with the view. If the model reports the change back
					// through ToolBarStateChanged, the equality check above ends the round trip.
					toolBarModel.IsToolBarExpanded = value;
					OnPropertyChanged(() => ToolBarExpanded);
				}
			}
		}

		/// <summary>
		///     Gets the main content of the application.
		/// </summary>
		/// <value>The main content of the application.</value>
		public object Content { get; private set; }

		/// <summary>
		///     Gets the command that is triggered when the content tab expansion is changed.
		/// </summary>
		/// <value>The command that is triggered when the content tab expansion is changed.</value>
		public ICommand ContentTabExpansionChangedCommand
		{
			get
			{
				return new DelegateCommand<bool>(expanded =>
				{
					// Each get of the property builds a new command, and a view may keep using one
					// after disposal. This check stops it from publishing once the view model is
					// disposed.
					if (!disposed)
					{
						contentTabExpansionChangedEvent.Publish(new ContentTabExpansionEventData
						{
							Expanded = expanded
						});
					}
				});
			}
		}

		/// <summary>
		///     Gets a value indicating whether tab area is visible.
		/// </summary>
		/// <value><c>True</c> if the tab area is visible; otherwise, <c>false</c>.</value>
		public bool IsTabAreaVisible
		{
			get { return isTabAreaVisible; }

			private set
			{
				// Has no equality check, so every handled lock change raises PropertyChanged even
				// when visibility is unchanged.
				isTabAreaVisible = value;
				OnPropertyChanged(() => IsTabAreaVisible);
			}
		}

		/// <summary>
		///     Gets the positive feedback indicator model.
		/// </summary>
		/// <value>The positive feedback indicator model.</value>
		public IPositiveFeedbackListModel FeedbackModel { get; private set; }

		#endregion

		#region IDisposable

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Repeated calls do nothing after the first.
			if (!disposed)
			{
				if (disposing)
				{
					// The models hold these handlers, so detaching them stops the models from
					// keeping this instance reachable or calling into it after disposal.
					toolBarModel.ToolBarStateChanged -= UpdateToolBarState;
					shellModel.IsLockedChanged -= ShellLockChanged;
				}

				disposed = true;
			}
		}

		#endregion

		#region Private Fields

		private bool toolBarExpanded;
		private bool disposed;
		private readonly IToolBarModel toolBarModel;
		private readonly ContentTabExpansionChangedEvent contentTabExpansionChangedEvent;
		private readonly IShellModel shellModel;
		private readonly ShellConfiguration shellConfiguration;
		private bool isTabAreaVisible;

		#endregion
	}
}
