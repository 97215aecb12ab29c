/*
 * Holds the State key under which ExperimentWorkItemController finds the experiment's
 * DomainModelContainer in a work item.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Telvimex.LC120.Infrastructure.Interface.Constants
{
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification = "Way of defining constatns given by SCSF.")]
    public class InfrastructureConstants
    {
        public const String ExperimentDomainModelKey = "ExperimentDomainModel";
    }
}
