/*
 * Declares the contract for one networked instrument: its identity, network address, status,
 * stored experiment files and the data of its running experiment, with changes reported through
 * INotifyPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;

namespace Telvimex.LC120.InstrumentManager.Model.Interfaces
{
    public interface IInstrument : INotifyPropertyChanged
    {
        string Comments { get; set; }
        string ErrorMessage { get; set; }
        IEnumerable<IExperimentFile> Files { get; set; }
        Guid Id { get; }
        string IpHost { get; set; }
        bool IsDefault { get; set; }
        /// <summary>
        /// Read-only through this interface, so callers cannot set the online state directly.
        /// </summary>
        bool IsOnline { get; }
        string Location { get; set; }
        IRunningExperimentData OnlineData { get; set; }
        string SerialNumber { get; set; }
        InstrumentStatus Status { get; set; }
        string InstrumentSoftwareVersion { get; set; }
        string StatusText { get; }
        bool ContainsFile(string fileName);
        Size PlateSize { get; }
        IPHostEntry NetworkHostEntry { get; set; }
    }
}
