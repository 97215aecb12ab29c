namespace Telvimex.LC120.Analysis.TmCalling.Services
{
  using Telvimex.LC120.Analysis.TmCalling.DataModel;

  using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;


  /// <summary>
  /// Defines the interface for a Tm-Calling data model serializer.
  /// </summary>
  public interface ITmCallingDataModelSerializer
	{
	  /// <summary>
	  /// Serializes the specified Tm-Calling data model.
	  /// </summary>
	  /// <param name="dataModel">The Tm-Calling data model.</param>
      ModuleData Serialize( TmCallingDataModel dataModel );
    }
}
