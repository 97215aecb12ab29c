namespace Telvimex.LC120.Analysis.AbsQuant
{
    using Telvimex.LC120.Analysis.AbsQuant.DataModel;
    using Telvimex.LC120.Infrastructure.Interface;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// The standard curves presenter.
    /// </summary>
    public class StandardCurvesPresenter : Presenter<IStandardCurves>
    {
        /// <summary>
        /// Gets or sets AbsQuantDataModel.
        /// </summary>
        public AbsQuantDataModel AbsQuantDataModel { get; set; }

        /// <summary>
        /// Gets or sets AnalyticalViewsControllerBase.
        /// </summary>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }

        /// <summary>
        /// The on close view.
        /// </summary>
        public override void OnCloseView()
        {
            this.CloseView();
        }

        /// <summary>
        /// The on view ready.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
            // When the state entry is missing or of another type, the model stays null and the
            // view gets no data source, which keeps SetDataSource from throwing on null.
            this.AbsQuantDataModel = this.WorkItem.State["AnalysisInstanceState"] as AbsQuantDataModel;
            if (this.AbsQuantDataModel != null)
            {
                this.View.SetDataSource(this.AbsQuantDataModel);
            }
        }
    }
}
