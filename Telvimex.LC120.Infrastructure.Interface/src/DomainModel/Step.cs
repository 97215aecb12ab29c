/*
 * Gives each new Step a fresh Guid key and exposes the related category's name as a read-only
 * value.
 */
using System;

namespace Telvimex.LC120.Infrastructure.Interface.DomainModel
{
    public partial class Step
    {

        public Step()
        {
            this.ID = Guid.NewGuid();
        }

        public string DataAcquisitionFromCategory
        {
            get
            {
        
                // No related category yields null rather than an exception.
                if(this.DimCategory == null)
                 {
                    return null;
                 }

                return this.DimCategory.Name;
            }
        }
            
        
    }
}
