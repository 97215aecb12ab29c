using System.Collections.Generic;

namespace Telvimex.LC120.InstrumentManager.Model.Interfaces
{
    /// <summary>
    /// Describes the instrument storage handler, which takes care about the read and write of the instrument
    /// list
    /// </summary>
    public interface IInstrumentStorageHandler
    {
        /// <summary>
        /// Reads back the list written by Store.
        /// </summary>
        IEnumerable<IInstrument> Load();
        /// <summary>
        /// Writes the whole list given, replacing what was stored.
        /// </summary>
        void Store(IEnumerable<IInstrument> instrumentsToStore);
    }
}
