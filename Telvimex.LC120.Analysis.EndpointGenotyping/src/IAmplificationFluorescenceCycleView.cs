using System.Collections.Generic;
using System.ComponentModel;
using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgGeneral;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
   /// <summary>
   /// Interface definition of the view for the Amplification Iteration chart in Endpoint Genotyping.
   /// </summary>
   public interface IAmplificationFluorescenceCycleView
   {
      // Data Population Methods

      /// <summary>
      /// Sets the data source that provides the samples with raw data and analysis results.
      /// </summary>
      /// <param name="data">the data source to bind to</param>
      /// <param name="dyeOrderDefinition">Dye order.</param>
      void SetDataSource(BindingList<EndpointGenotypingDataSource> data, IEnumerable<string> dyeOrderDefinition);

      /// <summary>
      /// Gets or sets the AnalyticalViewsControllerBase assoctiated with the view.
      /// </summary>
      /// <value></value>
      AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }
   }
}
