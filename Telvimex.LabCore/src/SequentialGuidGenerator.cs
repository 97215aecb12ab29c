using System;
using System.Runtime.InteropServices;

namespace Telvimex.LabCore
{
    #region NativeMethods

    internal class NativeMethods
    {
        [DllImport("rpcrt4.dll", SetLastError = true)]
        internal static extern int UuidCreateSequential(out Guid guid);
    }
    #endregion

    /// <summary>
    /// Defines a method for generating sequential <see cref="Guid"/> instances.
    /// </summary>
    /// <remarks>
    /// The Sequential garuntee of <see cref="Guid"/> instances handles the czse where we will insert a bunch af data
    /// in a MS_sql Server table and sorting or using index on guid.As we like get the data is same sequance.
    /// </remarks>
    public static class SequentialGuidGenerator
    {
        #region NewGuid

        /// <summary>
        /// For generating Sequential <see cref="Guid"/> instances.
        /// </summary>
        /// <returns>Sequential <see cref="Guid"/> instances.</returns>
        public static Guid NewGuid()
        {
            Guid guid;
            // The return status is ignored; the out value is used even when only a locally unique
            // id could be produced.
            NativeMethods.UuidCreateSequential(out guid);

            var unSortedGuid = guid.ToByteArray();
            // ToByteArray stores the first three fields little-endian; reversing those groups puts
            // the sequential bytes in forward order before the Guid is rebuilt from them.
            byte[] reversedArray = {
               unSortedGuid[3], unSortedGuid[2], unSortedGuid[1], unSortedGuid[0],
               unSortedGuid[5], unSortedGuid[4], unSortedGuid[7], unSortedGuid[6],
               unSortedGuid[8], unSortedGuid[9], unSortedGuid[10], unSortedGuid[11],
               unSortedGuid[12], unSortedGuid[13], unSortedGuid[14], unSortedGuid[15]
            };
            return new Guid(reversedArray);
        }

        #endregion NewGuid
    }
}
