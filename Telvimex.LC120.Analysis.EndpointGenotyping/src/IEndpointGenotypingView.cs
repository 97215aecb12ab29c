using Telvimex.LC120.Infrastructure.Common.Analysis.Views;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using LayoutProperties = Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.LayoutViewManager;

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
   /// <summary>
   /// Interface definition for the view to the EPG analysis in the Analysis Presentation Layer
   /// </summary>
   public interface IEndpointGenotypingView : IAnalysisView
   {
      #region Data Propagation Methods

      /// <summary>
      /// Initializes the control with default settings as needed
      /// </summary>
      /// <param name="viewFactory">The view factory.</param>
      void InitializeView(IViewFactory viewFactory);

      /// <summary>
      /// Sets the view factory to create layout views.
      /// </summary>
      /// <param name="viewFactory">The view factory.</param>
      void SetViewFactory(IViewFactory viewFactory);

      /// <summary>
      /// Convenience method to display a message
      /// </summary>
      /// <param name="message">message to be displayed</param>
      /// <param name="caption">caption of the message</param>
      void ShowInformationMessage(string message, string caption);

      #endregion Data Propagation Methods

      #region Public Properties

      /// <summary>
      /// Gets LayoutViewManager
      /// </summary>
      LayoutProperties LayoutViewManager { get; }

      #endregion Public Properties
   }
}
