/*
 * Manages the list of panel slots that show the application's views. It adds views from
 * presentation data and a navigation context, finds a slot's parent or child, and shows, closes,
 * collapses, expands, maximizes or moves to slots. Registered interceptors take part in slot list
 * changes, and PanelContentChanged reports them. Journal entries can be created, and the whole
 * state can be reset.
 */
using System;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Journaling;
using Telvimex.LabCore.UI.Navigation.Routing;

namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	/// <summary>
	///		Manages the panel slots that display the views of the application.
	/// </summary>
	public interface IPanelManager : IDisposable
	{
		#region Properties

		int Capacity { get; }

		PanelSlotList CurrentList { get; }

		bool IsProcessingChanges { get; }

		bool IsJournalingEnabled { get; set; }

		#endregion Properties

		#region Methods

		/// <summary>
		/// The capacity can only be changed here, because the Capacity property has no setter.
		/// </summary>
		void SetCapacityAsync(int newCapacity);

		void AddView(IPresentationData presentationData, NavigationContext context);

		PanelSlot TryGetParentOf(PanelSlot slot);

		PanelSlot TryGetChildOf(PanelSlot slot);

		ParameterCollection GetMergedSuccessorParameters(PanelSlot slot);

		void BeginShowSlot(PanelSlot slot, AsyncOperationCallback callback = null);

		void BeginCloseSlot(PanelSlot slot, bool doMoveUp, bool isJournaled, AsyncOperationCallback callback = null);

		void Collapse(PanelSlot slot);

		void Expand(PanelSlot slot);

		void Maximize(PanelSlot slot);

		void BeginMoveToSlot(IRoute targetRoute, Func<PanelSlot, RequestData> requestBuilderFunc, AsyncOperationCallback callback);

		void RegisterInterceptor(IPanelManagerInterceptor interceptor);

		void UnregisterInterceptor(IPanelManagerInterceptor interceptor);

		IJournalEntry CreateJournalEntry();

		void Reset();

		bool IsClosingSlot(PanelSlot slot);

		#endregion Methods

		#region Events

		event EventHandler<PanelContentChangedEventArgs> PanelContentChanged;

		#endregion Events
	}
}
