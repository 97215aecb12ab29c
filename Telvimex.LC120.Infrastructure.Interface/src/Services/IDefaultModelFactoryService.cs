/*
 * Declares a factory for default domain objects: a model container, a plate, a set of categories
 * and a detection format.
 */
using System.Collections.Generic;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
	public interface IDefaultModelFactoryService
	{
		/// <summary>
		/// Takes the categories to build from, so a caller can pass the result of
		/// CreateDefaultCategories.
		/// </summary>
		FactDetectionFormat CreateDefaultDetectionFormat(IEnumerable<DimCategory> availableCategories);
		DomainModelContainer CreateDefaultModel();
		DimPlate CreateDefaultPlate();
		IEnumerable<DimCategory> CreateDefaultCategories();
	}
}
