/*
 * Each new ThermalProfile gets a random Guid key; CreateThermalProfile then overwrites it.
 */
using System;

namespace Telvimex.LC120.Infrastructure.Interface.DomainModel
{
    public partial class ThermalProfile
    {
        public ThermalProfile()
        {
            this.ID = Guid.NewGuid();
        }
    }
}
