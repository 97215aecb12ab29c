namespace Telvimex.LC120.Analysis.TmCalling
{
    using Telvimex.LC120.Analysis.Interface;
    using Telvimex.LC120.Analysis.TmCalling.DataModel;
    using Telvimex.LC120.Infrastructure.Common.Analysis.Views;
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
    using Telvimex.LC120.Infrastructure.Interface.Services;
    using System.Xml.Serialization;

    /// <summary>
    /// Interface of the <see cref="TmCallingView"/>. Implemented by the <see cref="TmCallingView"/>.
    /// </summary>
  public interface ITmCallingView : IAnalysisView
  {
    /// <summary>
    /// Provides access to the <see cref="LayoutViewManager"/>.
    /// </summary>
    LayoutViewManager LayoutViewManager { get; }

    /// <summary>
    /// Initializes the view with the specified view factory.
    /// </summary>
    /// <param name="viewFactory">The view factory.</param>
    void InitializeView( IViewFactory viewFactory );

    /// <summary>
    /// Dependencies injection. Used for easier control and unit testing to inject <see cref="TmCallingDataModel"/>.
    /// </summary>
    /// <param name="model"><see cref="TmCallingDataModel"/></param>
    void SetDataModel( TmCallingDataModel model );

    /// <summary>
    /// Sets the view factory at run time.
    /// </summary>
    /// <param name="viewFactory">The new view factory.</param>
    void SetViewFactory( IViewFactory viewFactory );
  }
}
