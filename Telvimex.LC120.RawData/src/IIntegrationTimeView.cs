/*
 * Contract for a view filled from an experiment and a domain model container, with no controller
 * property.
 */
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.RawData
{
    public interface IIntegrationTimeView
	{
        void SetDataSource(DimExperiment experiment, DomainModelContainer domainModelContainer);

	}
}
