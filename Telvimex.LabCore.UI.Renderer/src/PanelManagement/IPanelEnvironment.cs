/*
 * Gives a view-model hosted in a panel slot a view of its own slot and of its parent and child
 * slots: their contents, view-models, active flags and its breadcrumb node. It also passes typed
 * values to neighbouring slots through keyed channels and asks for slots to be closed, collapsed,
 * expanded, maximized or shown. The Begin methods take an optional completion callback.
 */
using Telvimex.LabCore.UI.Navigation.Messaging;

namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	/// <summary>
	///		Provides a hosted view-model with information about its panel and its neighbours.
	/// </summary>
	public interface IPanelEnvironment
	{
		#region Properties

		object ChildViewModel { get; }

		object ParentViewModel { get; }

		PanelSlotContents ChildContents { get; }

		PanelSlotContents ParentContents { get; }

		bool HasChild { get; }

		bool HasParent { get; }

		PanelSlotContents Contents { get; }

		bool IsProcessingChanges { get; }

		bool IsClosing { get; }

		IBreadcrumbNode Breadcrumb { get; }

		bool IsMember { get; }

		bool IsActive { get; }

		bool IsParentActive { get; }

		bool IsChildActive { get; }

		#endregion Properties

		#region Methods

		/// <summary>
		/// Writes and reads to a neighbouring slot report through their bool result whether they
		/// took place.
		/// </summary>
		bool TryWriteChildChannel<T>(T value, string channelKey = "");

		bool TryReadChildChannel<T>(out T value, string channelKey = "");

		bool TryWriteParentChannel<T>(T value, string channelKey = "");

		bool TryReadParentChannel<T>(out T value, string channelKey = "");

		Channel<T> TryOpenParentChannel<T>(string channelKey = "");

		Channel<T> TryOpenChildChannel<T>(string channelKey = "");

		/// <summary>
		/// Journaling is on unless false is passed.
		/// </summary>
		void BeginCloseSlot(bool doMoveUp, bool isJournaled = true, AsyncOperationCallback callback = null);

		void BeginCloseChildSlot(bool doMoveUp, bool isJournaled = true, AsyncOperationCallback callback = null);

		void CollapseSlot();

		void ExpandSlot();

		void MaximizeSlot();

		void BeginShowParentSlot(AsyncOperationCallback callback = null);

		void BeginShowChildSlot(AsyncOperationCallback callback = null);

		bool TryBeginShowChildSlot(AsyncOperationCallback callback = null);

		void BeginShowSlot(AsyncOperationCallback callback = null);

		#endregion Methods
	}
}
