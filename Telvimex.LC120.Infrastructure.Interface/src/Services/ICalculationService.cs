using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
	/// <summary>
	/// Answers reflect the algorithm definition in effect at call time, so a signature or threshold
	/// map fetched earlier may not match a later PerformCalculations run. NeedsRecalculation weighs
	/// experiment data, configuration values and the model's update state. Pass resolveMeltingSteps
	/// as true when melting steps must be resolved in the same run. Connected experiments can feed
	/// standard curve values into the calculation.
	/// </summary>
	public interface ICalculationService
	{
		/// <summary>
		/// Returns the signature of the algorithm definition (ac3) that would be used for the specified
		/// dyes at the current time.
		/// </summary>
		/// <param name="dyeNames">The list of dyes.</param>
		/// <returns>A string signature of the corresponding ADF</returns>
		string GetAlgorithmDefinitionSignature(params string[] dyeNames);

		/// <summary>
		/// Returns the threshold definition of the algorithm definition (ac3) that would be used for the specified
		/// dyes at the current time.
		/// </summary>
		/// <param name="dyeName">The list of dyes.</param>
		/// <returns>Page position and threshold as a dictionary</returns>
		Dictionary<int, double> GetChannelThresholdDefinition(params string[] dyeName);

		/// <summary>
		/// Determines whether an experiment/model needs recalculation or not, based on the experiment data, configuration values
		/// and update state of the model.
		/// </summary>
		/// <param name="domainModelContainer">The model to check for recalculation.</param>
		/// <returns>true, if the model has to be recalculated; false otherwise</returns>
		bool NeedsRecalculation(DomainModelContainer domainModelContainer);

		/// <summary>
		/// Calculates the Melting Steps (TM) for the PCR experiment data
		/// - assigns software influences of melting step 
		/// </summary>
		/// <param name="experiment">PCR experiment data</param>
		void AssignMeltingSteps(DimExperiment experiment);

		/// <summary>
		/// Performs the full bias curve corrections and cq/concentration calculations using the input data, currently stored
		/// calculation results and configuration values.
		/// This overload only considers the Concentration Quantitive Value and Standard Curve calc in current Experiment.
		/// </summary>
		/// <remarks>
		/// If ConnectedExperiments Collction isnt empty, consider Standard Curves values etc. from other (connected) experiments within Calculation.
		/// </remarks>
		/// <param name="domainModelContainer">The model.</param>
		/// <param name="resolveMeltingSteps">if set to <c>true</c> melting steps are resolved as well.</param>
		void PerformCalculations(DomainModelContainer domainModelContainer, bool resolveMeltingSteps);
	}
}
