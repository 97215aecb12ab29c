/*
 * Contract for a view given a whole raw data model and a controller.
 */
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.RawData
{
    public interface IFluorescenceTimeView
	{
        AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }

		void SetData(RawDataModel dataModel);
	}
}
