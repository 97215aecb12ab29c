namespace Telvimex.LC120.Analysis.TmCalling.Services
{
  using Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.TmCallingCalculated;
  using Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.TmCallingGeneral;
  using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

  /// <summary>
  /// Defines the interface for a Tm-Calling data model deserializer.
  /// </summary>
  public interface ITmCallingDataModelDeserializer
  {
    /// <summary>
    /// Deserializes the general data from the analytical module data for the Tm-Calling module.
    /// </summary>
    /// <param name="moduleData">The module data to deserialize.</param>
    /// <returns>The deserialized analytical module general data.</returns>
    tmDataModelGeneralType DeserializeGeneralData( ModuleData moduleData );

    /// <summary>
    /// Deserializes the calculated data from the analytical module data for the Tm-Calling module.
    /// </summary>
    /// <param name="moduleData">The module data to deserialize.</param>
    /// <returns>The deserialized analytical module calculated data.</returns>
    tmDataModelCalculatedType DeserializeCalculatedData( ModuleData moduleData );
  }
}
