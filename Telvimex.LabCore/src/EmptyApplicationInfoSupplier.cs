/*
 * Supplies fixed application metadata: each read of Metadata builds a new ApplicationMetadata with
 * the same SystemId and Version, so changing a returned object does not affect later reads.
 */
namespace Telvimex.LabCore
{
    using Telvimex.LabCore.Unity;

    public class EmptyApplicationInfoSupplier : IApplicationInfoSupplier
    {
        public ApplicationMetadata Metadata
        {
            get
            {
                return new ApplicationMetadata
                           {
                               SystemId = "Application@Telvimex",
                               Version = "1.0"
                           };
            }
        }

    }
}
