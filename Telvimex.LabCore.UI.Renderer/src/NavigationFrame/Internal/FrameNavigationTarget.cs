/*
 * Wraps a panel manager, created on demand by the injected factory, so that navigated content is
 * added to it as views, and re-raises the manager's content-change notifications as its own
 * ContentListChanged event. Initialize must succeed before SetContent does anything; before that
 * or after disposal, content is dropped with a trace warning.
 */
using System;

using Telvimex.LabCore;
using Telvimex.LabCore.Tracing;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.ContentTargetArea;
using Telvimex.LabCore.UI.Renderer.PanelManagement;

namespace Telvimex.LabCore.UI.Renderer.NavigationFrame.Internal
{
    public class FrameNavigationTarget : IFrameNavigationTarget
    {
        private readonly IPanelManagementFactory panelManagementFactory;
        /// <summary>
        /// Stays null until Initialize runs, so SetContent and Dispose check state before touching
        /// it.
        /// </summary>
        private IPanelManager panelManager;

        private bool isDisposed;
        private bool isInitialized;

        /// <summary>
        /// Initializes a new instance of the <see cref="FrameNavigationTarget"/> class.
        /// </summary>
        /// <param name="panelManagementFactory">The panel management factory.</param>
        public FrameNavigationTarget(IPanelManagementFactory panelManagementFactory)
        {
                        Guard.ArgumentIsNotNull(panelManagementFactory, () => panelManagementFactory);
                    this.panelManagementFactory = panelManagementFactory;
        }

        public void Initialize(int? capacity)
        {
            // A target that was initialized and then disposed fails here with
            // InvalidOperationException, because this check comes before the disposed check.
            if (isInitialized)
            {
                throw new InvalidOperationException("The frame navigation target is already initialized.");
            }

            if (isDisposed)
            {
                throw new ObjectDisposedException("FrameNavigationTarget");
            }

            // A null capacity selects the factory's parameterless overload rather than passing any
            // number.
            if (capacity.HasValue)
            {
                this.panelManager = this.panelManagementFactory.CreatePanelManager(capacity.Value);
            }
            else
            {
                this.panelManager = this.panelManagementFactory.CreatePanelManager();
            }

            this.panelManager.PanelContentChanged += PanelContentContentChanged;

            this.panelManager.IsJournalingEnabled = false;
            // Set last, so if the factory throws, the target stays uninitialized and Initialize
            // can be called again.
            this.isInitialized = true;
        }

        private void PanelContentContentChanged(object sender, PanelContentChangedEventArgs e)
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot cause a null invocation.
            var handler = this.ContentListChanged;

            if (handler != null)
            {
                // Forwards the panel manager as sender, not this target.
                handler(sender, e);
            }
        }

        /// <summary>
        /// Adds the presentation data as a view to the panel manager.
        /// </summary>
        /// <param name="presentationData">The presentation data.</param>
        /// <param name="context">The context.</param>
        public void SetContent(IPresentationData presentationData, NavigationContext context)
        {
            if (this.isInitialized && !this.isDisposed)
            {
                panelManager.AddView(presentationData, context);
                return;
            }

            Tracer.Create<FrameNavigationTarget>().Warning("Content was received when the target is not ready.");
        }

        /// <summary>
        /// Occurs when [content list changed].
        /// </summary>
        public event EventHandler<PanelContentChangedEventArgs> ContentListChanged;

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!this.isDisposed && this.panelManager != null)
                {
                    this.panelManager.Dispose();
                }

                // Set even when no panel manager was created, so a later Initialize throws
                // ObjectDisposedException.
                this.isDisposed = true;
            }
        }
    }
}
