/*
 * Shows non-modal and error callouts anchored to one fixed hotspot, each wrapped as an activity
 * that completes when its callout closes. Each callout shown also subscribes to this context's
 * Closed event, so Close asks every callout shown since the last Close to close, and marks the
 * context closed.
 */
using System;
using System.Windows;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Renderer.Navigation;
using Telvimex.LabCore.UI.Renderer.NavigationBar;


namespace Telvimex.LabCore.UI.Renderer.NavigationBar {
	class FavoriteTogglingContext : IFavoriteTogglingContext {
		const string NavigationButtonTarget = "NavigationFavorite";
		readonly ICalloutService calloutService;
		
		public FavoriteTogglingContext(ICalloutService calloutService) {
			// The field is stored and handed to the guard check in one expression, so it is
			// already set when the check runs.
			Telvimex.LabCore.Guard.ArgumentIsNotNull(this.calloutService = calloutService, () => this.calloutService);
		}

		public string HotspotId {
			get { return NavigationButtonTarget; }
		}

		
		public IActivity ShowCalloutActivity(object content) {
			return new AsyncOperationCallbackActivity(
			   informCompletedCallback => {
					ICallout callout = calloutService.ShowCallout(this.HotspotId, content, isModal: false);
					callout.Closed += (sender, a) => informCompletedCallback(new Telvimex.LabCore.AsyncOperationResult());
					// This ties the callout's lifetime to the context, so calling Close on the
					// context also closes this callout.
					this.Closed += (sender, e) => callout.Close();
				});
		}


		public IActivity ShowErrorCalloutActivity(string title, object content) {
			return new AsyncOperationCallbackActivity(
			 informCompletedCallback => {
				 var callout = calloutService.ShowErrorCallout(this.HotspotId, title, content);
				 callout.Closed += (sender, a) => informCompletedCallback(new Telvimex.LabCore.AsyncOperationResult());
				 this.Closed += (sender, e) => callout.Close();
			 });
		}

		public event EventHandler Closed;
		public void Close() {
			this.IsClosed = true;
			var handler = this.Closed;
			if (handler != null) {
				// Clearing the event before invoking it makes each handler run once, and a second
				// Close call finds no handler to raise.
				this.Closed = null;
				handler(this, EventArgs.Empty);
			}
		}

		public bool IsClosed { get; private set; }
	}
}
