using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using Telvimex.LC120.InstrumentManager.Model.Interfaces;
using Telvimex.LC120.InstrumentManager.Utilities;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Text;

namespace Telvimex.LC120.InstrumentManager.Model
{
    /// <summary>
    ///     List of instruments and handling of update and selected LC.
    /// </summary>
    public class InstrumentListHandler : IInstrumentListHandler, IDisposable
    {
        #region Constants

        /// <summary>
        /// This is in milliseconds. The timer is one-shot and is re-armed after each pass, so a
        /// slow pass delays the next one rather than overlapping it.
        /// </summary>
        private const Int32 UpdateInterval = 2000;

        #endregion

        #region Fields

        private readonly BindingList<IInstrument> instruments;

        private Timer updateTimer;

        private IInstrumentCommunicator communicator;
        private IInstrument selectedInstrument;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="InstrumentListHandler" /> class.
        /// </summary>
        /// <param name="communicator">
        ///     An object that implements <see cref="IInstrumentCommunicator" /> interface to handle
        ///     communication with LC. Cannot be null.
        /// </param>
        /// <exception cref="System.ArgumentNullException">communicator;Argument can not be null.</exception>
        public InstrumentListHandler(IInstrumentCommunicator communicator)
        {
            if (communicator == null)
            {
                throw new ArgumentNullException("communicator", "Argument can not be null.");
            }

            this.communicator = communicator;
            this.instruments = new BindingList<IInstrument>();
            // This subscription enforces the single-default rule and forwards list changes.
            this.instruments.ListChanged += this.InstrumentsListChanged;

            // The timer's due time is the interval and its period is infinite, so the first poll
            // fires two seconds after construction and each later one is scheduled by
            // UpdateTimeElapsed.
            this.updateTimer = new Timer(this.UpdateTimeElapsed, this, InstrumentListHandler.UpdateInterval, Timeout.Infinite);
        }

        #endregion

        #region Events

        /// <summary>
        ///     Occurs when the instrument list is changed.
        /// </summary>
        public event EventHandler<InstrumentListChangedEventArgs> InstrumentListChanged;

        #endregion

        #region Properties

        /// <summary>
        ///     Gets the communicator.
        /// </summary>
        /// <value>The communicator.</value>
        public IInstrumentCommunicator Communicator
        {
            get
            {
                return this.communicator;
            }
        }

        /// <summary>
        ///     Gets the instruments.
        /// </summary>
        /// <value>The instruments.</value>
        public IEnumerable<IInstrument> Instruments
        {
            get
            {
                return this.instruments;
            }
        }

        /// <summary>
        ///     Gets or sets the selected instrument.
        /// </summary>
        /// <value>The selected instrument.</value>
        public IInstrument SelectedInstrument
        {
            get
            {
                return this.selectedInstrument;
            }

            set
            {
                this.selectedInstrument = value;
            }
        }

        #endregion

        #region All other members

        /// <summary>
        ///     Adds the instrument.
        /// </summary>
        /// <param name="instrument">The instrument.</param>
        public void AddInstrument(IInstrument instrument)
        {
            if (instrument != null)
            {
                lock (this.instruments)
                {
                    // The Add raises ItemAdded as well, so listeners receive two
                    // InstrumentListChanged events per add.
                    this.instruments.Add(instrument);
                }

                this.RaiseInstrumentListChanged();
            }
        }

        /// <summary>
        ///     Clears the instruments.
        /// </summary>
        public void ClearInstruments()
        {
            lock (this.instruments)
            {
                this.instruments.Clear();
            }

            this.RaiseInstrumentListChanged();
        }

        /// <summary>
        ///     Removes the specified instrument, if it exists.
        /// </summary>
        /// <param name="instrument">The instrument to remove.</param>
        public void RemoveInstrument(IInstrument instrument)
        {
            lock (this.instruments)
            {
                this.instruments.Remove(instrument);
            }

            this.RaiseInstrumentListChanged();
        }

        /// <summary>
        ///     Removes the instrument with the specified id, if it exists.
        /// </summary>
        /// <param name="instrumentId">The InstrumentId of the instrument to remove.</param>
        public void RemoveInstrument(Guid instrumentId)
        {
            // This lookup runs without the lock, so only the Remove is serialized with polling.
            IInstrument instrument = this.Instruments.Where(candidate => candidate.Id == instrumentId)
                                         .FirstOrDefault();
            if (instrument != null)
            {
                lock (this.instruments)
                {
                    this.instruments.Remove(instrument);
                }

                this.RaiseInstrumentListChanged();
            }
        }

        /// <summary>
        ///     Raises the instrument list changed.
        /// </summary>
        private void RaiseInstrumentListChanged()
        {
            if (this.InstrumentListChanged != null)
            {
                this.InstrumentListChanged(this, new InstrumentListChangedEventArgs());
            }
        }

        /// <summary>
        ///     Raises the instrument list changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void RaiseInstrumentListChanged(string propertyName)
        {
            if (this.InstrumentListChanged != null)
            {
                this.InstrumentListChanged(this, new InstrumentListChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        ///     Deserializes the device status - action is however performed via XSD schema, validation occurs during
        ///     deserialization.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <returns>
        ///     The <see cref="Telvimex.LC120.InstrumentManager.Instrument" /> type initialized from the XML blob provided in
        ///     <paramref name="stream" />
        /// </returns>
        private Telvimex.LC120.InstrumentManager.Instrument DeserializeDeviceStatus(Stream stream)
        {
            var composedSchemas = new XmlSchemaSet();
            composedSchemas.Add(null, DeviceStatusSchemaInfo.Instance.DeviceStatusSchemaReader);

            var readerSettings = new XmlReaderSettings()
                                 {
                                     ValidationType = ValidationType.Schema,
                                     ValidationFlags = XmlSchemaValidationFlags.None,
                                     Schemas = composedSchemas,
                                     IgnoreWhitespace = true,
                                     IgnoreComments = true
                                 };
            using (var streamReader = new StreamReader(stream, Encoding.UTF8))
            {
                using (var xmlReader = XmlReader.Create(streamReader, readerSettings))
                {
                    var xmlSerializer = new XmlSerializer(typeof (Telvimex.LC120.InstrumentManager.Instrument));
                    return xmlSerializer.Deserialize(xmlReader) as Telvimex.LC120.InstrumentManager.Instrument;
                }
            }
        }

        /// <summary>
        ///     Updates the instruments.
        /// </summary>
        public void UpdateInstruments()
        {
            lock (this.instruments)
            {
                if (this.instruments.Count > 0)
                {
                    // Iterating backwards keeps indexes valid if an item is removed during
                    // UpdateStatus.
                    for (var i = this.instruments.Count - 1; i >= 0; i--)
                    {
                        this.communicator.UpdateStatus(this.instruments[i]);
                    }
                }
            }
        }

        /// <summary>
        ///     Handles the ListChanged event of the instruments.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ListChangedEventArgs" /> instance containing the event data.</param>
        private void InstrumentsListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    this.RaiseInstrumentListChanged();
                    break;

                case ListChangedType.ItemChanged:
                    if (e.PropertyDescriptor != null && e.PropertyDescriptor.Name == "IsDefault")
                    {
                        // An item that turned default clears the flag on all others. Those nested
                        // changes come back through this handler with IsDefault false, so they do
                        // not recurse further.
                        if (this.instruments[e.NewIndex].IsDefault)
                        {
                            for (var i = 0; i < this.instruments.Count; i++)
                            {
                                if (i != e.NewIndex)
                                {
                                    this.instruments[i].IsDefault = false;
                                }
                            }
                        }

                        // This is raised both when an item became default and when one stopped
                        // being default, including for each cleared item.
                        this.RaiseInstrumentListChanged("IsDefault");
                    }

                    break;

                case ListChangedType.Reset:
                    this.RaiseInstrumentListChanged();
                    break;

                case ListChangedType.ItemDeleted:
                    this.RaiseInstrumentListChanged();
                    break;
            }
        }

        /// <summary>
        ///     Handles the Elapsed event of the updateTimer element.
        /// </summary>
        /// <param name="state">The source of the event.</param>
        private void UpdateTimeElapsed(Object state)
        {
            var handler = state as InstrumentListHandler;
            // A null timer means Dispose has run, so a callback that was already queued does
            // nothing.
            lock (this.instruments)
            {
                if (handler != null && handler.communicator != null && handler.updateTimer != null)
                {
                    handler.UpdateInstruments();

                    if (handler.updateTimer != null)
                    {
                        // The timer is re-armed only after the pass completes, which keeps at most one
                        // poll running at a time.
                        handler.updateTimer.Change(InstrumentListHandler.UpdateInterval, Timeout.Infinite);
                    }
                }
            }
        }

        /// <summary>
        ///     Performs actions when the object is to be disposed.
        /// </summary>
        public void Dispose()
        {
            // The timer is stopped before it is disposed, and the field is then nulled, so an
            // in-flight callback sees null and does not re-arm.
            lock (this.instruments)
            {
                this.updateTimer.Change(-1, -1);
                this.updateTimer.Dispose();
                this.updateTimer = null;

                this.communicator.Dispose();
                this.communicator = null;
            }
        }

        #endregion
    }
}
