namespace Telvimex.LC120.Analysis.TmCalling.Services
{
  using Telvimex.LC120.Infrastructure.Interface.DomainModel;


  /// <summary>
  /// Defines the contract for the Tm-Calling setup service.
  /// </summary>
  public interface ITmCallingSetupService
	{
    /// <summary>
    /// Gets the melting step number of the current run.
    /// </summary>
    /// <param name="experiment">The experiment object (not modified).</param>
    /// <param name="meltingStepNumber">The melting step number that was found.</param>
    /// <returns>Returns true if the melting step could be found, otherwise false.</returns>
    bool GetMeltingStepNumber( DimExperiment experiment, out int? meltingStepNumber );
  }
}
