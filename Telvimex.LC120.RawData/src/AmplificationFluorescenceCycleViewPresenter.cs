/*
 * Once its view is ready, the presenter reads the raw data model from the work item's shared state
 * and hands its data source and dye order to the view. The controller property only passes through
 * to the view.
 */
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.RawData
{
	public class AmplificationFluorescenceCycleViewPresenter : Presenter<IAmplificationFluorescenceCycleView>
	{
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                return View.AnalyticalViewsControllerBase;
            }
            set
            {
                View.AnalyticalViewsControllerBase = value;
            }
        }

		#region EventListeners

		public override void OnViewReady()
		{
			base.OnViewReady();

			// If nothing is stored under this key, or the stored object is of another type, the
			// cast yields null and the view is given no data.
			var dataModel = WorkItem.State["RawDataModelId"] as RawDataModel;
			if (dataModel != null)
			{
                View.SetDataSource(dataModel.DataSource, dataModel.DyeOrderDefinition);
			}
		}

		#endregion EventListeners
	}
}
