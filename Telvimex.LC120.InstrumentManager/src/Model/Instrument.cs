/*
 * Holds the state of one LC instrument (address, default flag, location, comments, status, files
 * and running-experiment data) and exposes it for data binding through PropertyChanged. Every
 * setter except NetworkHostEntry hands its assignment to a dispatcher captured when the instance
 * is constructed, so writes from background threads are applied and announced through that
 * dispatcher. IpHost, IsDefault, Location, InstrumentSoftwareVersion and Status raise
 * PropertyChanged only when the value actually changes, while Comments, ErrorMessage, OnlineData
 * and SerialNumber raise it on every assignment. Status drives the derived IsOnline and StatusText
 * values, and a change of IpHost or of online state discards the cached NetworkHostEntry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Threading;
using Dispatcher = Telvimex.LC120.InstrumentManager.Utilities.UiDispatcher;
using Telvimex.LC120.InstrumentManager.Model.Interfaces;
using Telvimex.LC120.InstrumentManager.Utilities;

namespace Telvimex.LC120.InstrumentManager.Model
{
    /// <summary>
    ///     Data and behaviour of an LC
    /// </summary>
    public class Instrument : IInstrument, INotifyPropertyChanged
    {
        private string comments;
        /// <summary>
        /// Captured once in the constructor; every backing-field write in the setters below, apart
        /// from NetworkHostEntry, goes through it.
        /// </summary>
        private Dispatcher dispatcher;
        private string errorMessage;
        private IEnumerable<IExperimentFile> files;
        private Guid id;
        private string ipHost;
        private bool isDefault;
        private string location;
        private Size plateSize;
        private IRunningExperimentData onlineData;
        /// <summary>
        /// Starts as Offline, so IsOnline is false until a status update arrives.
        /// </summary>
        private InstrumentStatus status = InstrumentStatus.Offline;
        private string serialNumber;
        /// <summary>
        /// Starts empty rather than null, so the first assignment of any different value, null
        /// included, raises a change notification.
        /// </summary>
        private string instrumentSoftwareVersion = string.Empty;

        /// <summary>
        ///     Initializes a new instance of the <see cref="Instrument" /> class.
        /// </summary>
        public Instrument()
        {
            // Id is fixed here and has no setter, so each new instance gets its own identity,
            // including instances rebuilt from storage.
            this.id = Guid.NewGuid();
            // We instantiate the dispatcher here because the instrument can be created on a background thread.
            // We then update the instruments through binding and it is updated from a background thread without a dispatcher.
            this.dispatcher = Dispatcher.CurrentDispatcher;
            // The plate size is assigned only here and PlateSize has no setter, so it stays 12 by
            // 8 for the life of the instance.
            this.plateSize = new Size(12, 8); // default for EWS
            // No host has been resolved yet; the entry is also cleared whenever the host or the
            // online state changes.
            this.NetworkHostEntry = null;
        }

        /// <summary>
        ///     Gets or sets the comments.
        /// </summary>
        /// <value>The comments.</value>
        public string Comments
        {
            get
            {
                return this.comments;
            }

            set
            {
                // Assigns and notifies without comparing, so writing the same text again still
                // raises Comments.
                this.dispatcher.Invoke(
                    DispatcherPriority.Normal, new Action(
                                                   () =>
                                                   {
                                                       {
                                                           this.comments = value;
                                                           this.RaisePropertyChanged("Comments");
                                                       }
                                                   }));
            }
        }

        /// <summary>
        ///     Gets the error message.
        /// </summary>
        /// <value>The error message.</value>
        public string ErrorMessage
        {
            get
            {
                return this.errorMessage;
            }

            set
            {
                // Like Comments, no equality check is made, so every assignment raises
                // ErrorMessage.
                this.dispatcher.Invoke(
                    DispatcherPriority.Normal, new Action(
                                                   () =>
                                                   {
                                                       {
                                                           this.errorMessage = value;
                                                           this.RaisePropertyChanged("ErrorMessage");
                                                       }
                                                   }));
            }
        }

        /// <summary>
        ///     Gets the files on LC.
        /// </summary>
        /// <value>The files on LC.</value>
        public IEnumerable<IExperimentFile> Files
        {
            get
            {
                return this.files;
            }

            set
            {
                this.dispatcher.Invoke(
                    DispatcherPriority.Normal, new Action(
                                                   () =>
                                                   {
                                                       // Raises when either side is null or the two
                                                       // sequences differ under ExperimentFileComparer;
                                                       // only when both are non-null and equal does nothing
                                                       // happen. Because the third test alone covers any
                                                       // null, assigning null twice raises twice, each time
                                                       // storing a new empty list.
                                                       if (this.files == null && value != null ||
                                                           this.files != null && value == null ||
                                                           this.files == null || value == null ||
                                                           !this.files.SequenceEqual(value, new ExperimentFileComparer()))
                                                       {
                                                           // A null value is stored as an empty list, so after
                                                           // any assignment Files is non-null.
                                                           this.files = value ??
                                                                        new List<IExperimentFile>();
                                                           this.RaisePropertyChanged("Files");
                                                       }
                                                   }));
            }
        }


        public Guid Id => this.id;

        /// <summary>
        ///     Gets or sets the IP or host name of the LC.
        /// </summary>
        /// <value>The IP or host name of the LC.</value>
        public string IpHost
        {
            get
            {
                return this.ipHost;
            }

            set
            {
                // Read before the dispatcher call so the comparison after it can tell whether the
                // host actually changed.
                var oldIpHost = this.ipHost;
                this.dispatcher.Invoke(
                    DispatcherPriority.Normal, new Action(
                                                   () =>
                                                   {
                                                       if (this.ipHost != value)
                                                       {
                                                           this.ipHost = value;
                                                           // The cached host entry belonged to the previous
                                                           // address, so it is discarded.
                                                           NetworkHostEntry = null;
                                                           this.RaisePropertyChanged("IpHost");
                                                       }
                                                   }));
                // This check sees the new value only once the dispatched delegate has run; a
                // changed host sets the status to Looking, which counts as offline until the next
                // status update.
                if (this.ipHost != oldIpHost)
                {
                    Status = InstrumentStatus.Looking;
                }
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is startup default.
        /// </summary>
        /// <value><c>true</c> if this instance is startup default; otherwise, <c>false</c>.</value>
        public bool IsDefault
        {
            get
            {
                return this.isDefault;
            }

            set
            {
                this.dispatcher.Invoke(
                    DispatcherPriority.Normal, new Action(
                                                   () =>
                                                   {
                                                       // Compared first so that reassigning the same flag
                                                       // raises nothing.
                                                       if (this.isDefault != value)
                                                       {
                                                           this.isDefault = value;
                                                           this.RaisePropertyChanged("IsDefault");
                                                       }
                                                   }));
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is online.
        /// </summary>
        /// <value><c>true</c> if this instance is online; otherwise, <c>false</c>.</value>
        public bool IsOnline
        {
            get
            {
                var ret = true;
                // Six statuses count as offline; any other value counts as online, so for example
                // Looking gives false and anything outside the list gives true.
                switch (Status)
                {
                    case InstrumentStatus.Offline:
                    case InstrumentStatus.Looking:
                    case InstrumentStatus.RemoteMonitoringDeactivated:
                    case InstrumentStatus.NotConnected:
                    case InstrumentStatus.Startup:
                    case InstrumentStatus.VersionMismatch:
                        ret = false;
                        break;

                    default:
                        ret = true;
                        break;
                }

                return ret;
            }
        }

        /// <summary>
        ///     The cached host entry.
        /// </summary>
        public IPHostEntry NetworkHostEntry { get; set; }

        /// <summary>
        ///     Gets or sets the location.
        /// </summary>
        /// <value>The location.</value>
        public string Location
        {
            get
            {
                return this.location;
            }

            set
            {
                this.dispatcher.Invoke(
                    DispatcherPriority.Normal, new Action(
                                                   () =>
                                                   {
                                                       if (this.location != value)
                                                       {
                                                           this.location = value;
                                                           this.RaisePropertyChanged("Location");
                                                       }
                                                   }));
            }
        }

        /// <summary>
        ///     Gets or sets the online data read from the LC via IP.
        /// </summary>
        /// <value>The online data.</value>
        public IRunningExperimentData OnlineData
        {
            get
            {
                return this.onlineData;
            }

            set
            {
                this.dispatcher.Invoke(
                    DispatcherPriority.Normal, new Action(
                                                   () =>
                                                   {
                                                       {
                                                           // No equality check, so every assignment of online
                                                           // data raises OnlineData.
                                                           this.onlineData = value;
                                                           this.RaisePropertyChanged("OnlineData");
                                                       }
                                                   }));
            }
        }

        /// <summary>
        ///     Gets or sets the serial number.
        /// </summary>
        /// <value>The serial number.</value>
        public string SerialNumber
        {
            get
            {
                return this.serialNumber;
            }

            set
            {
                this.dispatcher.Invoke(
                    DispatcherPriority.Normal, new Action(
                                                   () =>
                                                   {
                                                       {
                                                           // No equality check, so every assignment raises
                                                           // SerialNumber.
                                                           this.serialNumber = value;
                                                           this.RaisePropertyChanged("SerialNumber");
                                                       }
                                                   }));
            }
        }

        /// <summary>
        ///     Gets or sets the instrument software version.
        /// </summary>
        /// <value>The instrument software version.</value>
        public string InstrumentSoftwareVersion
        {
            get
            {
                return this.instrumentSoftwareVersion;
            }

            set
            {
                this.dispatcher.Invoke(
                    DispatcherPriority.Normal, new Action(
                                                   () =>
                                                   {
                                                       if (this.instrumentSoftwareVersion != value)
                                                       {
                                                           this.instrumentSoftwareVersion = value;
                                                           this.RaisePropertyChanged("InstrumentSoftwareVersion");
                                                       }
                                                   }));
            }
        }

        /// <summary>
        /// Read-only; the value comes only from the constructor.
        /// </summary>
        public Size PlateSize
        {
            get
            {
                return this.plateSize;
            }
        }

        /// <summary>
        ///     Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public InstrumentStatus Status
        {
            get
            {
                return this.status;
            }

            set
            {
                this.dispatcher.Invoke(
                    DispatcherPriority.Normal, new Action(
                                                   () =>
                                                   {
                                                       // Comparing first means reassigning the current
                                                       // status raises nothing and leaves the host entry
                                                       // alone.
                                                       if (this.status != value)
                                                       {
                                                           // IsOnline reads the status field, so it must be
                                                           // sampled before the field is overwritten;
                                                           // afterwards the same getter gives the new state.
                                                           var wasOnline = IsOnline;
                                                           this.status = value;
                                                           if (IsOnline != wasOnline)
                                                           {
                                                               // Only crossing the online boundary clears the
                                                               // entry: Offline to Looking keeps it, while Offline
                                                               // to any status outside IsOnline's list clears it.
                                                               NetworkHostEntry = null;
                                                           }

                                                           this.RaisePropertyChanged("Status");
                                                           // StatusText and IsOnline are computed from Status
                                                           // and have no setters of their own, so their
                                                           // notifications are raised here.
                                                           this.RaisePropertyChanged("StatusText");
                                                           this.RaisePropertyChanged("IsOnline");
                                                       }
                                                   }));
            }
        }

        /// <summary>
        ///     Gets the status text.
        /// </summary>
        /// <value>The status text.</value>
        public string StatusText
        {
            get
            {
                // Computed on every read from Status, so it has no backing field.
                return this.Status.GetDescription();
            }
        }

        /// <summary>
        ///     Contains the file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns><c>true</c> if the instrument contains the filename, <c>false</c> otherwise.</returns>
        public bool ContainsFile(string fileName)
        {
            // A null name stays null and so matches only files whose Name is also null, because a
            // trimmed non-null name never equals null.
            string tmpName = null;
            if (fileName != null)
            {
                // Trimming and upper-casing both sides makes the match ignore surrounding spaces
                // and case: " run1.xml " matches "RUN1.XML".
                tmpName = fileName.Trim().ToUpperInvariant();
            }

            // files is null until Files has been assigned, and Any on a null sequence throws
            // ArgumentNullException.
            return this.files.Any(f =>
                                  {
                                      var ret = false;
                                      if (f.Name != null)
                                      {
                                          if (f.Name.Trim().ToUpperInvariant() == tmpName)
                                          {
                                              ret = true;
                                          }
                                      }
                                      else if (f.Name == tmpName)
                                      {
                                          ret = true;
                                      }

                                      return ret;
                                  });
        }

        /// <summary>
        ///     Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Raises the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void RaisePropertyChanged(string propertyName)
        {
            // Checks for subscribers first, so with no handlers attached a notification does
            // nothing.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
