/*
 * Edits an instrument's host, location and comments through the embedded editor control, which
 * holds the Communicator and Instrument for this form. Pressing OK validates the editor, probes
 * the host through the communicator, and rejects a version mismatch or a host that matches one of
 * the restricted addresses. Only when those checks pass is the editor text written into the
 * instrument and the dialog closed with OK. The OK path calls Communicator, so it is assigned
 * before the user can press OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Telvimex.DMCore.CUI;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.ControlKit.Dialogs;
using Telvimex.LC120.InstrumentManager.Model;
using Telvimex.LC120.InstrumentManager.Model.Interfaces;
using Telvimex.LC120.InstrumentManager.Resources;

namespace Telvimex.LC120.InstrumentManager.Controls
{
    // The model's Instrument, not the instrument reply type of the same name in the enclosing namespace.
    using Instrument = Telvimex.LC120.InstrumentManager.Model.Instrument;

    /// <summary>
    /// Dialog for the editing an instrument's settings.
    /// </summary>
    public partial class InstrumentEditorDialog : XtraForm
    {
        /// <summary>
        /// Host names or addresses the edited host may not match; null means no host is restricted.
        /// </summary>
        private IEnumerable<string> restrictedAddresses;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentEditorDialog"/> class.
        /// </summary>
        public InstrumentEditorDialog()
        {
            this.InitializeComponent();
        }
        

        /// <summary>
        /// Gets or sets the communicator.
        /// </summary>
        /// <value>The communicator.</value>
        public IInstrumentCommunicator Communicator
        {
            // Both accessors pass straight through to the editor control; the dialog keeps no
            // copy.
            get
            {
                return this.instrumentEditor.Communicator;
            }

            set
            {
                this.instrumentEditor.Communicator = value;
            }
        }

        /// <summary>
        /// Gets or sets the instrument.
        /// </summary>
        /// <value>The instrument.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IInstrument Instrument
        {
            get
            {
                return this.instrumentEditor.Instrument;
            }

            set
            {
                this.instrumentEditor.Instrument = value;
            }
        }

        /// <summary>
        /// Gets or sets the restricted addresses.
        /// </summary>
        /// <value>The restricted addresses.</value>
        public IEnumerable<string> RestrictedAddresses 
        { 
            get 
            {
                return this.restrictedAddresses;
            } 

            set 
            {
                this.restrictedAddresses = value;
            }
        }

        /// <summary>
        /// Updates the instrument with the new settings.
        /// </summary>
        private void UpdateInstrument()
        {
            // With no instrument supplied, a new one is built from the editor text; otherwise the
            // existing object is changed in place, so any caller holding that reference sees the
            // edits. A null text is stored as an empty string.
            if (this.Instrument == null)
            {
                this.Instrument = new Instrument()
                {
                    IpHost = this.instrumentEditor.HostText ?? string.Empty,
                    Location = this.instrumentEditor.LocationText ?? string.Empty,
                    Comments = this.instrumentEditor.CommentsText ?? string.Empty,
                };
            }
            else
            {
                this.Instrument.IpHost = this.instrumentEditor.HostText ?? string.Empty;
                this.Instrument.Location = this.instrumentEditor.LocationText ?? string.Empty;
                this.Instrument.Comments = this.instrumentEditor.CommentsText ?? string.Empty;
            }
        }

        /// <summary>
        /// Determines whether host is not allowed to use.
        /// </summary>
        /// <returns>True if host is restricted</returns>
        private bool IsRestrictedHost(string host)
        {
            // Starting from an empty array makes a null restriction list give false instead of
            // throwing.
            IEnumerable<string> res = new string[0];
            if (this.RestrictedAddresses != null)
            {
                // The query is lazy, so Any() below stops at the first match and no further DNS
                // lookups are made after it.
                res = from e
                      in this.RestrictedAddresses
                      where this.AreSameAddresses(e, host)
                      select e;
            }

            return res.Any();
        }

        /// <summary>
        /// Determines whether two host names or addresses refer to the same address.
        /// </summary>
        /// <returns>True if both are equal or resolve to the same first address</returns>
        private bool AreSameAddresses(string address, string host)
        {
            bool same = false;
            // Identical strings match without any DNS lookup.
            if (address == host)
            {
                same = true;
            }
            else
            {
                try
                {
                    IPAddress[] hostAddresses = Dns.GetHostAddresses(host);
                    IPAddress[] otherAddresses = Dns.GetHostAddresses(address);
                    if (hostAddresses != null && hostAddresses.Any()
                        && otherAddresses != null && otherAddresses.Any()
                        && hostAddresses[0].Equals(otherAddresses[0]))
                    {
                        same = true;
                    }
                }
                catch
                {
                    // Names that cannot be resolved are treated as different.
                }
            }

            return same;
        }

        private void CancelClick(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it.
            this.DialogResult = DialogResult.Cancel;
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            // The busy cursor covers validation and the network probes; it is turned off before
            // each message box so the user is not shown a busy cursor while reading.
            Hourglass.Enabled = true;
            // If validation leaves errors, none of the checks run and the dialog stays open.
            this.instrumentEditor.ValidateChildren();

            if (this.instrumentEditor.HasErrors == false)
            {
                string detaildErrorString = string.Empty;
                // A NotConnected result shows the failure details, and once the box is closed the
                // checks below still run.
                bool isConnectionAvailable = this.Communicator.IsConnectionAvailable(this.instrumentEditor.HostText, out detaildErrorString)
                    != InstrumentConnectionState.NotConnected;
                if (!isConnectionAvailable)
                {
                    using (DetailedErrorMessageBox box = new DetailedErrorMessageBox(
                        InstrumentManagerResource.ConnectionTestFailText + Environment.NewLine + InstrumentManagerResource.GenericCommunicationErrorText,
                        detaildErrorString,
                        this.Text))
                    {
                        Hourglass.Enabled = false;
                        box.ShowDialog();
                    }
                }

                // The host is probed a second time, and the same variable now means a version
                // mismatch rather than an available connection.
                isConnectionAvailable = this.Communicator.IsConnectionAvailable(this.instrumentEditor.HostText, out detaildErrorString)
                    == InstrumentConnectionState.VersionMismatch;
                // On a mismatch the message box is shown and the dialog stays open.
                if (isConnectionAvailable)
                {
                    using (DetailedErrorMessageBox box = new DetailedErrorMessageBox(
                   InstrumentManagerResource.VersionMismatchMessage,
                   InstrumentManagerResource.VersionMismatchMessage,
                   this.Text))
                    {
                        Hourglass.Enabled = false;
                        box.ShowDialog();
                    }
                }
                else if (IsRestrictedHost(this.instrumentEditor.HostText))
                {
                    // The host name is formatted into the message; the dialog stays open so the
                    // user can enter another host.
                    string message = string.Format(CultureInfo.InvariantCulture, InstrumentEditorResources.HostNameAlreadyExistsMessage, this.instrumentEditor.HostText);
                    using (DetailedErrorMessageBox box = new DetailedErrorMessageBox(
                        message,
                        string.Format(CultureInfo.InvariantCulture, InstrumentEditorResources.HostNameAlreadyExistsMessage, this.instrumentEditor.HostText),
                        this.Text))
                    {
                        Hourglass.Enabled = false;
                        box.ShowDialog();
                    }              
                }
                else
                {
                    // The instrument is updated before DialogResult is set to OK, so the caller
                    // reads the new values once the dialog closes.
                    this.UpdateInstrument();
                    Hourglass.Enabled = false;
                    this.DialogResult = DialogResult.OK;
                }
            }

            // Resets the cursor on every path, including the one where validation failed.
            Hourglass.Enabled = false;
        }
    }
}
