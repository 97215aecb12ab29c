/*
 * Presenter for the melting fluorescence chart. When the view is ready, it reads the raw data
 * model from the work item's shared state under the key RawDataModelId and hands it to the view.
 * It also passes the view's analytical views controller through as a property.
 */
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.RawData
{
    public class MeltingFluorescenceTimeViewPresenter : Presenter<IMeltingFluorescenceTimeView>
    {
        #region properties

        /// <summary>
        /// Gets or sets the analytical views controller base.
        /// </summary>
        /// <value>The analytical views controller base.</value>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                return this.View.AnalyticalViewsControllerBase;
            }
            set
            {
                this.View.AnalyticalViewsControllerBase = value;
            }
        }
        #endregion properties

        #region ctor

        public MeltingFluorescenceTimeViewPresenter()
        { }

        #endregion ctor

        #region methods

        /// <summary>
        /// If the state holds nothing, or an object that is not a RawDataModel, the view is left
        /// without data.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
            RawDataModel dataModel = base.WorkItem.State["RawDataModelId"] as RawDataModel;
            if (dataModel != null)
            {
                base.View.SetData(dataModel);
            }
        }

        #endregion methods
    }
}
