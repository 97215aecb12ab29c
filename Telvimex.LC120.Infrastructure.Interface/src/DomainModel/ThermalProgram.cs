/*
 * Each new ThermalProgram gets a random Guid key; CreateThermalProgram then overwrites it.
 */
using System;

namespace Telvimex.LC120.Infrastructure.Interface.DomainModel
{
    public partial class ThermalProgram
    {
        public ThermalProgram()
        {
            this.ID = Guid.NewGuid();
        }
    }
}
