namespace Telvimex.LC120.Infrastructure.Common.Controls.LayoutView {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.Collections;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
    using Telvimex.LC120.Infrastructure.Interface.DomainModel;

    /// <summary>
    /// Base view factory, that provide the availables views
    /// </summary>
    public abstract class ViewFactoryBase : IViewFactory, IDisposable {
      #region public properties
      /// <summary>
      /// Gets the Default views.
      /// </summary>
      public abstract Dictionary<ViewPosition, string> DefaultViews { get; }
      #endregion

      #region private members
      private AnalyticalViewsControllerBase analyticalViewsControllerBase;
      /// <summary>
      /// Null until InitializeAvailableViews runs, and again after Dispose.
      /// </summary>
      private System.Collections.ObjectModel.ReadOnlyCollection<ViewInfo> availableViews;
      private WorkItem workItem;
      #endregion

      #region IViewFactory Members

      /// <summary>
      /// Get the Available views.
      /// </summary>
      public IEnumerable<ViewInfo> AvailableViews {
        get {
          if (this.availableViews == null) {
            // Reading AvailableViews before InitializeAvailableViews, or after Dispose, throws.
            throw new InvalidOperationException("Available views were not initialized.");
          }
          return this.availableViews;
        }
      }

      /// <summary>
      /// Gets the work item.
      /// </summary>
      public WorkItem WorkItem {
        get { return this.workItem; }
      }

      /// <summary>
      /// Gets the analytical views controller base.
      /// </summary>
      public AnalyticalViewsControllerBase AnalyticalViewsControllerBase {
        get { return this.analyticalViewsControllerBase; }
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="ViewFactoryBase"/> class.
      /// </summary>
      /// <param name="workItem">The work item.</param>
      /// <param name="analyticalViewsControllerBase">The analytical views controller base.</param>
      /// <exception cref="System.ArgumentNullException">
      /// </exception>
      public ViewFactoryBase(WorkItem workItem, AnalyticalViewsControllerBase analyticalViewsControllerBase) {
        // Both arguments are required. No property of the factory is ever null before Dispose.
        if (workItem == null) {
          throw new ArgumentNullException("workItem");
        }

        if (analyticalViewsControllerBase == null) {
          throw new ArgumentNullException("analyticalViewsControllerBase");
        }

        this.workItem = workItem;
        this.analyticalViewsControllerBase = analyticalViewsControllerBase;
      }

      /// <summary>
      /// Create a smart part.
      /// </summary>
      /// <param name="id">Id of the view to create</param>
      public abstract UserControl CreateView(string id);

      /// <summary>
      /// Close the given smart part.
      /// </summary>
      /// <param name="view">smart part to close</param>
      public void CloseView(UserControl view) {
        if (view != null) {
          // Removed from the work item before Dispose so SmartParts never holds a disposed
          // control. A null view is ignored. Must not be called after this factory is disposed,
          // since that clears workItem.
          this.workItem.SmartParts.Remove(view);
          view.Dispose();
        }
      }
      #endregion

      #region protected properties
      /// <summary>
      /// The all views.
      /// </summary>
      protected abstract IEnumerable<ViewInfo> Views { get; }

      #endregion

      #region IViewFactory members
      /// <summary>
      /// Initialize the available views
      /// </summary>
      public void InitializeAvailableViews(DimExperiment experiment) {
        if (experiment == null) {
          throw new ArgumentNullException("experiment");
        }

        // Views is read once here, because an override may build a new sequence on every call.
        ViewInfo[] viewInfos = this.Views.ToArray();
        List<ViewInfo> availableItems = new List<ViewInfo>();
        foreach (ViewInfo viewInfo in viewInfos) {
          // IsViewAvailable runs once per view, and the order of Views is kept.
          if (this.IsViewAvailable(viewInfo, experiment)) {
            availableItems.Add(viewInfo);
          }
        }

        // Replaces any earlier list. If no view passes, the result is an empty collection, and
        // AvailableViews returns it without throwing.
        this.availableViews = new System.Collections.ObjectModel.ReadOnlyCollection<ViewInfo>(availableItems);
      }

      /// <summary>
      /// This method performs a specific  treatment of view regarding analytical method of current experiment
      /// </summary>
      /// <param name="viewInfo">Name of the view concerned by the verification</param>
      /// <param name="experiment">Current experiment</param>
      public abstract bool IsViewAvailable(ViewInfo viewInfo, DimExperiment experiment);
      #endregion
      #region Dispose
      /// <summary>
      /// Releases unmanaged and - optionally - managed resources
      /// </summary>
      public void Dispose() {
        this.Dispose(true);
        GC.SuppressFinalize(this);
      }

      /// <summary>
      /// Releases unmanaged and - optionally - managed resources
      /// </summary>
      /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
      protected virtual void Dispose(bool disposing) {
        // Only drops the references. The work item and the controller are not disposed here.
        if (disposing) {
          this.availableViews = null;
          this.workItem = null;
          this.analyticalViewsControllerBase = null;
        }
      }
      #endregion
   }
}
