using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
	/// <summary>
	/// Passes fluorescence input through to the algorithm package. Channel positions, thresholds
	/// and quantification settings come from adfDefinition, not from the inputs.
	/// </summary>
	public interface ICalculationPackageService
	{
		/// <summary> Service to Calculate Data by calling the CalculateLcValues
		/// from the Algorithm package</summary>
		/// <param name="pcrFluorescenceValues"> The Data for the Calculation
		/// input of the algoritm packagefunction CalculateLcValues</param>
		/// <param name="adfDefinition"> A xml node with the channel settings (Position, Threshold and Quantification Values)
		/// </param>
		/// <param name="algorithmLibraryPath"> The runtime directory of the Algorithmlibrary</param>
		/// <returns>An GraphResult object with the calculation results</returns>
		IEnumerable<GraphResult> Calculate(IEnumerable<GraphInput> pcrFluorescenceValues, XmlNode adfDefinition, string algorithmLibraryPath);
	}
}
