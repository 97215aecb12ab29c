/*
 * Contract for a time-based amplification view that takes bindable raw data rows and a dye order,
 * plus a controller reference.
 */
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telvimex.LC120.RawData
{
    public interface IAmplificationFluorescenceTimeView
	{
		AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }

		void SetDataSource(BindingList<RawDataSource> data, IEnumerable<string> dyeOrderDefinition);
	}
}
