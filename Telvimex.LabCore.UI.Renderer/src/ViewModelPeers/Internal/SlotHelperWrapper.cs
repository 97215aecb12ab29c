/*
 * Republishes a SlotHelper's state and events as its own: the helper's property changes are raised
 * again as this object's PropertyChanged, and its Opened and Closed events are relayed with
 * SlotChangedEventArgs. The wrapper subscribes to the helper's Opened and Closed only while at
 * least one handler is attached, and all subscription changes happen under one lock.
 */
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.UI.Modeling;
using Telvimex.LabCore.UI.Renderer.ViewModels;
using System;

namespace Telvimex.LabCore.UI.Renderer.ViewModelPeers.Internal {

	/// <summary>
	/// Provides a wrapper for access to the <see cref="SlotHelper"/>.
	/// </summary>
	public class SlotHelperWrapper : ObservableObject, ISlotHelper {

		private readonly object syncObj;
		private readonly SlotHelper slotHelper;

		private EventHandler<SlotChangedEventArgs> opened;
		private EventHandler<SlotChangedEventArgs> closed;

		internal SlotHelperWrapper(SlotHelper slotHelper) {
			syncObj = new object();
			Guard.ArgumentIsNotNull(slotHelper, () => slotHelper);

			this.slotHelper = slotHelper;
			this.slotHelper.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(SlotHelperChanged);
		}

		private void SlotHelperChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			OnPropertyChanged(e.PropertyName);
		}

		public event EventHandler<SlotChangedEventArgs> Opened {
			add {
				lock (syncObj) {
					// The helper subscription is made only when the first handler arrives.
					if (opened == null) {
						slotHelper.Opened += OnOpened;
					}

					opened += value;
				}
			}
			remove {
				lock (syncObj) {
					opened -= value;

					// When the last handler leaves, the field is null and the wrapper detaches
					// from the helper. A later add attaches it again.
					if (opened == null) {
						slotHelper.Opened -= OnOpened;
					}
				}
			}
		}

		public event EventHandler<SlotChangedEventArgs> Closed {
			add {
				lock (syncObj) {
					if (closed == null) {
						slotHelper.Closed += OnClosed;
					}

					closed += value;
				}
			}
			remove {
				lock (syncObj) {
					closed -= value;

					if (closed == null) {
						slotHelper.Closed -= OnClosed;
					}
				}
			}
		}

		private void OnOpened(object sender, SlotEventArgs e) {
			if (opened != null) {
				// The sender is this wrapper, not the helper. Only the resource name is carried
				// over.
				opened(this, new SlotChangedEventArgs(e.ResourceName));
			}
		}

		private void OnClosed(object sender, SlotEventArgs e) {
			if (closed != null) {
				closed(this, new SlotChangedEventArgs(e.ResourceName));
			}
		}

		public bool IsOpen {
			// Read live from the helper on each call, never cached.
			get { return slotHelper.IsOpen; }
		}
	}
}
