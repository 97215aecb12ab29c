using System;
using System.Collections.Generic;

namespace Telvimex.LC120.InstrumentManager.Model.Interfaces
{
    /// <summary>
    /// Describes the list handler which takes care of the instruments who store in the instrument manager tool
    /// </summary>
    public interface IInstrumentListHandler : IDisposable
    {
        event EventHandler<InstrumentListChangedEventArgs> InstrumentListChanged;

        IInstrumentCommunicator Communicator { get; }

        /// <summary>
        /// Read-only view; change the list only through Add, Remove or Clear so
        /// InstrumentListChanged is raised.
        /// </summary>
        IEnumerable<IInstrument> Instruments { get; }

        IInstrument SelectedInstrument { get; set; } 

        void AddInstrument(IInstrument instrument);
        void ClearInstruments();
        void RemoveInstrument(IInstrument instrument);
        /// <summary>
        /// Removes by Id, for callers that hold only the Guid and not the instance.
        /// </summary>
        void RemoveInstrument(Guid instrumentId);
    }
}
