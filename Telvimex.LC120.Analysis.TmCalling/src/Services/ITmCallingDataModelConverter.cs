namespace Telvimex.LC120.Analysis.TmCalling.Services
{
  using System.Xml;

  using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;


  /// <summary>
  /// Defines the interface for a Tm-Calling data model converter.
  /// </summary>
  public interface ITmCallingDataModelConverter
	{
	  /// <summary>
	  /// Converts the analytical module data for the Tm-Calling module.
	  /// </summary>
	  /// <param name="moduleData">The module data to convert.</param>
	  /// <returns>The converted analytical module data.</returns>
	  ModuleData Convert( XmlElement[] moduleData );
    }
}
