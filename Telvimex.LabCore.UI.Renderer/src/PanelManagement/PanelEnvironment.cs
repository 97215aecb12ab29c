/*
 * Gives a view or view model hosted in a panel slot a handle to its own slot and to its
 * neighbours. Only the slot contents and the panel manager are stored. The slot itself is found
 * anew on each call by searching the manager's current list for those contents, so the environment
 * stops being a member once the contents are removed. Slot operations are forwarded to the panel
 * manager, and channel reads and writes target the parent or child view model.
 */
namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	using System;
	using System.Linq;
	using System.Linq.Expressions;
	using JetBrains.Annotations;
	using Telvimex.LabCore.Collections;
	using Telvimex.LabCore.ComponentModel;
	using Telvimex.LabCore.Diagnostics;
	using Telvimex.LabCore.UI.Navigation;
	using Telvimex.LabCore.UI.Navigation.Messaging;
	using Telvimex.LabCore.UI.Navigation.Routing;



	public class PanelEnvironment : ObservableObject, IPanelEnvironment
	{
		#region Constructors

		public PanelEnvironment(IPanelManager panelManager, PanelSlotContents contents)
		{
			Guard.ArgumentIsNotNull(panelManager, () => panelManager);
			Guard.ArgumentIsNotNull(contents, () => contents);

			this.PanelManager = panelManager;
			this.Contents = contents;
		}

		#endregion



		#region Internal stuff

		public PanelSlotContents Contents { get; private set; }
		


		/// <summary>
		/// Throws InvalidOperationException when the contents are no longer in the current list.
		/// CollapseSlot, ExpandSlot and MaximizeSlot go through here, so they throw in that case.
		/// </summary>
		[NotNull]
		internal PanelSlot Slot
		{
			get
			{
				PanelSlot result;
				if(this.TryGetSlot(out result))
				{
					return result;
				}
				else
				{
					var message = @"This operation is not available because the slot is not a member of the panel environment. ";
					throw new InvalidOperationException(message);
				}
			}
		}


		public bool IsMember
		{
			get
			{
				PanelSlot slot;
				return this.TryGetSlot(out slot);
			}
		}


		internal IPanelManager PanelManager { get; set; }

		#endregion



		#region Slot management

		/// <summary>
		/// If the slot is not a member, the callback receives an InvalidOperationException result
		/// and the panel manager is not called.
		/// </summary>
		public void BeginCloseSlot(bool doMoveUp, bool isJournaled = true, AsyncOperationCallback callback = null)
		{
			PanelSlot slot;
			if(this.TryGetSlotOrNotify(out slot, callback))
			{
				this.PanelManager.BeginCloseSlot(slot, doMoveUp, isJournaled, callback);
			}
		}

		/// <summary>
		/// The child is the slot right after this one in the current list: a slot at index 2 in a
		/// four-slot list closes index 3. With no following slot, the callback gets a default
		/// AsyncOperationResult and nothing is closed.
		/// </summary>
		public void BeginCloseChildSlot(bool doMoveUp, bool isJournaled = true, AsyncOperationCallback callback = null)
		{
			PanelSlot slot;
			if(this.TryGetSlotOrNotify(out slot, callback))
			{
				var currentList = this.PanelManager.CurrentList;

				var childIndex = currentList.IndexOf(slot, 0) + 1;
				if(childIndex < currentList.Count)
				{
					this.PanelManager.BeginCloseSlot(currentList[childIndex], doMoveUp, isJournaled, callback);
				}
				else
				{
					if(callback != null)
					{
						callback(new AsyncOperationResult());
					}
				}
			}
		}


		public IBreadcrumbNode Breadcrumb
		{
			get
			{
				return this.Contents.Breadcrumb;
			}
		}

		public bool IsProcessingChanges
		{
			get
			{
				return this.PanelManager.IsProcessingChanges;
			}
		}


		/// <summary>
		/// Returns false when the slot is not a member, without asking the panel manager.
		/// </summary>
		public bool IsClosing
		{
			get
			{
				PanelSlot slot;
				if(this.TryGetSlot(out slot))
				{
					return this.PanelManager.IsClosingSlot(slot);
				}

				return false;
			}
		}


		public void CollapseSlot()
		{
			this.PanelManager.Collapse(this.Slot);
		}


		public void ExpandSlot()
		{
			this.PanelManager.Expand(this.Slot);
		}


		public void MaximizeSlot()
		{
			this.PanelManager.Maximize(this.Slot);
		}


		/// <summary>
		/// A missing slot is reported through the callback, but being on the root slot throws
		/// InvalidOperationException synchronously and the callback is not invoked.
		/// </summary>
		public void BeginShowParentSlot(AsyncOperationCallback callback = null)
		{
			PanelSlot slot;
			if(this.TryGetSlotOrNotify(out slot, callback))
			{
				var slotToShow = this.PanelManager.TryGetParentOf(slot);
				if(slotToShow == null)
				{
					var message = @"We are already on the root slot";
					throw new InvalidOperationException(message);
				}
				this.PanelManager.BeginShowSlot(slotToShow, callback);
			}
		}


		public void BeginShowChildSlot(AsyncOperationCallback callback = null)
		{
			if(!this.TryBeginShowChildSlot(callback))
			{
				throw new InvalidOperationException("No child available to show.");
			}
		}

		/// <summary>
		/// Returns false only when the slot is a member and has no child. When the slot is not a
		/// member, the error goes to the callback and true is returned, so BeginShowChildSlot does
		/// not throw in that case.
		/// </summary>
		public bool TryBeginShowChildSlot(AsyncOperationCallback callback = null)
		{
			PanelSlot slot;
			if(this.TryGetSlotOrNotify(out slot, callback))
			{
				var slotToShow = this.PanelManager.TryGetChildOf(slot);
				if(slotToShow == null)
				{
					return false;
				}

				this.PanelManager.BeginShowSlot(slotToShow, callback);
			}

			return true;
		}



		public void BeginShowSlot(AsyncOperationCallback callback = null)
		{
			PanelSlot slot;
			if(this.TryGetSlotOrNotify(out slot, callback))
			{
				this.PanelManager.BeginShowSlot(slot, callback);
			}
		}

		public bool IsActive
		{
			get
			{
				PanelSlot slot;
				return this.TryGetSlot(out slot) && slot.IsActive;
			}
		}


		public bool IsParentActive
		{
			get
			{
				PanelSlot slot;
				if(this.TryGetSlot(out slot))
				{
					var parentSlot = this.PanelManager.TryGetParentOf(slot);
					return parentSlot != null && parentSlot.IsActive;
				}
				else
				{
					return false;
				}
			}
		}

		public bool IsChildActive
		{
			get
			{
				PanelSlot slot;
				if(this.TryGetSlot(out slot))
				{
					var childSlot = this.PanelManager.TryGetChildOf(slot);
					return childSlot != null && childSlot.IsActive;
				}
				else
				{
					return false;
				}
			}
		}


		/// <summary>
		/// Returns null when the slot is not a member, has no child, or the child has no
		/// presentation data.
		/// </summary>
		[CanBeNull]
		public object ChildViewModel
		{
			get
			{
				if(this.ChildContents?.PresentationData != null)
				{
					return this.ChildContents.PresentationData.Model;
				}
				else
				{
					return null;
				}
			}
		}


		[CanBeNull]
		public object ParentViewModel
		{
			get
			{
				if(this.ParentContents?.PresentationData != null)
				{
					return this.ParentContents.PresentationData.Model;
				}
				else
				{
					return null;
				}
			}
		}


		[CanBeNull]
		public PanelSlotContents ChildContents
		{
			get
			{
				PanelSlot slot;

				if(this.TryGetSlot(out slot))
				{
					var childSlot = this.PanelManager.TryGetChildOf(slot);
					if(childSlot != null)
					{
						return childSlot.Contents;
					}

					return null;
				}

				return null;
			}
		}


		[CanBeNull]
		public PanelSlotContents ParentContents
		{
			get
			{
				PanelSlot slot;

				if(this.TryGetSlot(out slot))
				{
					var parentSlot = this.PanelManager.TryGetParentOf(slot);
					if(parentSlot != null)
					{
						return parentSlot.Contents;
					}

					return null;
				}

				return null;
			}
		}

		/// <summary>
		/// Based on the view model, so a child slot whose presentation data or model is null counts
		/// as absent.
		/// </summary>
		public bool HasChild
		{
			get
			{
				return this.ChildViewModel != null;
			}
		}

		public bool HasParent
		{
			get
			{
				return this.ParentViewModel != null;
			}
		}


		/// <summary>
		/// Returns false without calling ChannelBuilder when there is no child view model;
		/// otherwise the result is ChannelBuilder's.
		/// </summary>
		public bool TryWriteChildChannel<T>(T value, string channelKey = "")
		{
			var targetObject = this.ChildViewModel;

			if(targetObject == null)
			{
				return false;
			}

			return ChannelBuilder.TryWriteChannel(targetObject, value, channelKey);
		}

		/// <summary>
		/// When the child view model is missing, value is set to its default and false is returned.
		/// </summary>
		public bool TryReadChildChannel<T>(out T value, string channelKey = "")
		{
			var targetObject = this.ChildViewModel;

			if(targetObject == null)
			{
				value = default(T);
				return false;
			}

			return ChannelBuilder.TryReadChannel(targetObject, out value, channelKey);
		}


		public bool TryWriteParentChannel<T>(T value, string channelKey = "")
		{
			var targetObject = this.ParentViewModel;

			if(targetObject == null)
			{
				return false;
			}

			return ChannelBuilder.TryWriteChannel(targetObject, value, channelKey);
		}


		public bool TryReadParentChannel<T>(out T value, string channelKey = "")
		{
			var targetObject = this.ParentViewModel;

			if(targetObject == null)
			{
				value = default(T);
				return false;
			}

			return ChannelBuilder.TryReadChannel(targetObject, out value, channelKey);
		}


		/// <summary>
		/// Returns null when there is no parent view model, without opening a channel.
		/// </summary>
		public Channel<T> TryOpenParentChannel<T>(string channelKey = "")
		{
			var targetObject = this.ParentViewModel;

			if(targetObject == null)
			{
				return null;
			}

			return ChannelBuilder.OpenChannel<T>(targetObject, channelKey);
		}


		public Channel<T> TryOpenChildChannel<T>(string channelKey = "")
		{
			var targetObject = this.ChildViewModel;

			if(targetObject == null)
			{
				return null;
			}

			return ChannelBuilder.OpenChannel<T>(targetObject, channelKey);
		}



		/// <summary>
		/// Does a linear scan using reference equality on the contents. SingleOrDefault throws if
		/// two slots in the current list share the same contents instance, so each contents object
		/// must appear at most once.
		/// </summary>
		private bool TryGetSlot(out PanelSlot slot)
		{
			slot = this.PanelManager.CurrentList.Where(s => object.ReferenceEquals(s.Contents, this.Contents)).SingleOrDefault();
			return slot != null;
		}


		/// <summary>
		/// Wraps TryGetSlot. When the slot is missing and a callback is given, it reports an
		/// InvalidOperationException through that callback, and callers return without calling the
		/// panel manager.
		/// </summary>
		private bool TryGetSlotOrNotify(out PanelSlot slot, AsyncOperationCallback callback)
		{
			if(this.TryGetSlot(out slot))
			{
				return true;
			}

			// Notify about problem
			if(callback != null)
			{
				var exception =
					new InvalidOperationException(
						$"This operation is not available because the slot is out of scope.");
				callback(new AsyncOperationResult(exception));
			}

			return false;
		}

		#endregion
	}
}
