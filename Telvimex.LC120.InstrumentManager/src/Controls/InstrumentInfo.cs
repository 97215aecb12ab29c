/*
 * Shows one instrument's status, IP address, device name, location, comment and serial number in
 * read-only DevExpress labels. RefreshView fills all of them at once, and later property-change
 * notifications update single labels. The IP address and device name come from
 * UpdateIPDeviceNameFileds. It resolves IpHost through DNS with GetNetworkEntry and caches the
 * result on the instrument's NetworkHostEntry, so later refreshes reuse it instead of querying
 * again. With no host entry, the raw IpHost text goes into the IP label or the device-name label,
 * depending on whether it parses as an address.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using log4net;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Core;
using Telvimex.LC120.InstrumentManager.Utilities;
using System.Net.Sockets;
using System.Linq;
using System.Globalization;

namespace Telvimex.LC120.InstrumentManager.Controls
{
    /// <summary>
    /// Xtra user control to view instrument details (additional device info)
    /// </summary>
    public class InstrumentInfo : InstrumentPropertyViewer
    {
        #region Constants

        /// <summary>
        /// ILog instance initialization
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(InstrumentPropertyViewer));

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentInfo"/> class.
        /// InstrumentInfo initialization
        /// </summary>
        public InstrumentInfo()
        {
            InitializeComponent();
        }

        #endregion

        #region Interface

        /// <summary>
        /// Refresh view
        /// </summary>
        public override void RefreshView()
        {
            base.RefreshView();

            if (Instrument != null)
            {
                // Also sets the status text, so Status needs no separate assignment here. The
                // first time an online instrument with no cached entry is shown, this runs a
                // synchronous DNS lookup on the calling thread.
                this.UpdateIPDeviceNameFileds();
                this.lblLocationView.Text = Instrument.Location;
                this.lblCommentView.Text = Instrument.Comments;
                this.lblSerialNumberView.Text = Instrument.SerialNumber;
                // The error message is not given a label of its own; it appears as the tooltip of
                // the status label.
                this.lblStatusView.ToolTip = Instrument.ErrorMessage;
            }
            else
            {
                // With no instrument, every value label and the status tooltip are blanked, so
                // nothing from a previously shown instrument stays on screen.
                this.lblStatusView.Text = string.Empty;
                this.lblIpAddressView.Text = string.Empty;
                this.lblDeviceNameView.Text = string.Empty;
                this.lblLocationView.Text = string.Empty;
                this.lblCommentView.Text = string.Empty;
                this.lblSerialNumberView.Text = string.Empty;
                this.lblStatusView.ToolTip = string.Empty;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Handle instrument property changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Arguments indicating property name that has changed.</param>
        protected override void OnInstrumentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnInstrumentPropertyChanged(sender, e);

            // Property names are matched as literal strings, so a renamed instrument property
            // quietly stops updating its label.
            if (e != null)
            {
                switch (e.PropertyName)
                {
                    case "Status":
                        this.lblStatusView.Text = Instrument.Status.GetDescription();
                        // A status change can bring the instrument online, which is one of the
                        // conditions UpdateIPDeviceNameFileds needs before it tries a DNS lookup.
                        UpdateIPDeviceNameFileds();
                        break;
                    // The instrument clears its cached NetworkHostEntry before it announces a
                    // changed IpHost, so the new host is looked up again.
                    case "IpHost":
                        UpdateIPDeviceNameFileds();
                        break;
                    case "Location":
                        this.lblLocationView.Text = Instrument.Location;
                        break;
                    case "Comments":
                        this.lblCommentView.Text = Instrument.Comments;
                        break;
                    case "SerialNumber":
                        this.lblSerialNumberView.Text = Instrument.SerialNumber;
                        break;
                    case "ErrorMessage":
                        this.lblStatusView.ToolTip = Instrument.ErrorMessage;
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Get ip host entry from network.
        /// </summary>
        /// <param name="ipHost">The ip host.</param>
        /// <returns>network host entry</returns>
        private IPHostEntry GetNetworkEntry(string ipHost)
        {
            // Stays null when either caught exception is thrown. The caller caches that null, and
            // because the cache check tests for null, the next update tries the lookup again.
            IPHostEntry networkEntry = null;
            try
            {
                // The hourglass is on only during the blocking lookup and is switched off in
                // finally, so it is reset even when an uncaught exception escapes.
                Hourglass.Enabled = true;
                // Dns.GetHostEntry resolves a host name to its addresses, or, given an IP literal,
                // does a reverse lookup to find the host name.
                networkEntry = Dns.GetHostEntry(ipHost);
            }
            catch (System.ArgumentException ex)
            {
                // An ArgumentException means the input is not a usable host name or address; it is
                // logged and swallowed.
                log.Error(string.Format(CultureInfo.InvariantCulture, "Error while retrieving host entry information from the network for ip/ device name : '{0}'.", Instrument.IpHost), ex);
            }
            catch (SocketException ex)
            {
                // A SocketException means resolution failed; it is logged and swallowed, while any
                // other exception type propagates to the caller.
                log.Error(string.Format(CultureInfo.InvariantCulture, "Error while retrieving host entry information from the network for ip/ device name : '{0}'.", Instrument.IpHost), ex);
            }
            finally
            {
                Hourglass.Enabled = false;
            }

            return networkEntry;
        }

        /// <summary>
        /// Updates the ip and device name fileds.
        /// </summary>
        private void UpdateIPDeviceNameFileds()
        {
            // A lookup is attempted only when nothing is cached, the instrument is online and
            // IpHost is not blank. An offline instrument falls through to the parse-based display
            // below.
            if (Instrument.NetworkHostEntry == null && Instrument.IsOnline && !string.IsNullOrWhiteSpace(Instrument.IpHost))
            {
                // The result, which is null after a failed lookup, is stored on the instrument
                // itself, where anything else reading NetworkHostEntry sees it.
                Instrument.NetworkHostEntry = GetNetworkEntry(Instrument.IpHost);
            }
            this.lblStatusView.Text = Instrument.Status.GetDescription();
            if (Instrument.NetworkHostEntry != null)
            {
                // Shows the first IPv4 address in the entry's list. If the entry holds only IPv6
                // addresses, the IpHost text is shown as entered instead.
                if (Instrument.NetworkHostEntry.AddressList.Any(e => e.AddressFamily == AddressFamily.InterNetwork))
                {
                    this.lblIpAddressView.Text = Instrument.NetworkHostEntry.AddressList.First(e => e.AddressFamily == AddressFamily.InterNetwork).ToString();
                }
                else
                {
                    this.lblIpAddressView.Text = Instrument.IpHost;
                }
                // The device name is the host name from the DNS entry; for an IP literal, this is
                // the name found by the reverse lookup.
                this.lblDeviceNameView.Text = Instrument.NetworkHostEntry.HostName;
            }
            else
            {
                IPAddress ipAddress;
                if (IPAddress.TryParse(Instrument.IpHost, out ipAddress))
                {
                    this.lblIpAddressView.Text = Instrument.IpHost;
                    this.lblDeviceNameView.Text = string.Empty;
                }
                else
                {
                    this.lblDeviceNameView.Text = Instrument.IpHost;
                    this.lblIpAddressView.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not on the finalizer path, and
            // only if it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Ui Controls

        /// <summary>
        /// Instantiate all controls required for the module.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InstrumentInfo));
            this.lblCommentView = new DevExpress.XtraEditors.LabelControl();
            this.lblLocationView = new DevExpress.XtraEditors.LabelControl();
            this.lblSerialNumberView = new DevExpress.XtraEditors.LabelControl();
            this.lblIpAddressView = new DevExpress.XtraEditors.LabelControl();
            this.lblStatusView = new DevExpress.XtraEditors.LabelControl();
            this.lblSerialNumber = new DevExpress.XtraEditors.LabelControl();
            this.lblIpAddress = new DevExpress.XtraEditors.LabelControl();
            this.lblLocation = new DevExpress.XtraEditors.LabelControl();
            this.lblComment = new DevExpress.XtraEditors.LabelControl();
            this.lblStatus = new DevExpress.XtraEditors.LabelControl();
            this.lblDeviceNameView = new DevExpress.XtraEditors.LabelControl();
            this.lblDeviceName = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // lblCommentView
            // 
            resources.ApplyResources(this.lblCommentView, "lblCommentView");
            this.lblCommentView.AutoEllipsis = true;
            this.lblCommentView.MaximumSize = new System.Drawing.Size(100000, 13);
            this.lblCommentView.MinimumSize = new System.Drawing.Size(150, 0);
            this.lblCommentView.Name = "lblCommentView";
            // 
            // lblLocationView
            // 
            resources.ApplyResources(this.lblLocationView, "lblLocationView");
            this.lblLocationView.AutoEllipsis = true;
            this.lblLocationView.MaximumSize = new System.Drawing.Size(150, 13);
            this.lblLocationView.MinimumSize = new System.Drawing.Size(150, 0);
            this.lblLocationView.Name = "lblLocationView";
            // 
            // lblSerialNumberView
            // 
            resources.ApplyResources(this.lblSerialNumberView, "lblSerialNumberView");
            this.lblSerialNumberView.AutoEllipsis = true;
            this.lblSerialNumberView.MaximumSize = new System.Drawing.Size(150, 13);
            this.lblSerialNumberView.MinimumSize = new System.Drawing.Size(150, 0);
            this.lblSerialNumberView.Name = "lblSerialNumberView";
            // 
            // lblIpAddressView
            // 
            resources.ApplyResources(this.lblIpAddressView, "lblIpAddressView");
            this.lblIpAddressView.AutoEllipsis = true;
            this.lblIpAddressView.MaximumSize = new System.Drawing.Size(150, 13);
            this.lblIpAddressView.MinimumSize = new System.Drawing.Size(150, 0);
            this.lblIpAddressView.Name = "lblIpAddressView";
            // 
            // lblStatusView
            // 
            resources.ApplyResources(this.lblStatusView, "lblStatusView");
            this.lblStatusView.AutoEllipsis = true;
            this.lblStatusView.MaximumSize = new System.Drawing.Size(150, 13);
            this.lblStatusView.MinimumSize = new System.Drawing.Size(150, 0);
            this.lblStatusView.Name = "lblStatusView";
            // 
            // lblSerialNumber
            // 
            this.lblSerialNumber.AutoEllipsis = true;
            resources.ApplyResources(this.lblSerialNumber, "lblSerialNumber");
            this.lblSerialNumber.MaximumSize = new System.Drawing.Size(100, 13);
            this.lblSerialNumber.Name = "lblSerialNumber";
            // 
            // lblIpAddress
            // 
            this.lblIpAddress.AutoEllipsis = true;
            resources.ApplyResources(this.lblIpAddress, "lblIpAddress");
            this.lblIpAddress.MaximumSize = new System.Drawing.Size(100, 13);
            this.lblIpAddress.Name = "lblIpAddress";
            // 
            // lblLocation
            // 
            this.lblLocation.AutoEllipsis = true;
            resources.ApplyResources(this.lblLocation, "lblLocation");
            this.lblLocation.MaximumSize = new System.Drawing.Size(100, 13);
            this.lblLocation.Name = "lblLocation";
            // 
            // lblComment
            // 
            this.lblComment.AutoEllipsis = true;
            resources.ApplyResources(this.lblComment, "lblComment");
            this.lblComment.MaximumSize = new System.Drawing.Size(100, 13);
            this.lblComment.Name = "lblComment";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoEllipsis = true;
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.MaximumSize = new System.Drawing.Size(100, 13);
            this.lblStatus.Name = "lblStatus";
            // 
            // lblDeviceNameView
            // 
            resources.ApplyResources(this.lblDeviceNameView, "lblDeviceNameView");
            this.lblDeviceNameView.AutoEllipsis = true;
            this.lblDeviceNameView.MaximumSize = new System.Drawing.Size(150, 13);
            this.lblDeviceNameView.MinimumSize = new System.Drawing.Size(150, 0);
            this.lblDeviceNameView.Name = "lblDeviceNameView";
            // 
            // lblDeviceName
            // 
            this.lblDeviceName.AutoEllipsis = true;
            resources.ApplyResources(this.lblDeviceName, "lblDeviceName");
            this.lblDeviceName.MaximumSize = new System.Drawing.Size(100, 13);
            this.lblDeviceName.Name = "lblDeviceName";
            // 
            // InstrumentInfo
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblDeviceNameView);
            this.Controls.Add(this.lblDeviceName);
            this.Controls.Add(this.lblCommentView);
            this.Controls.Add(this.lblLocationView);
            this.Controls.Add(this.lblSerialNumberView);
            this.Controls.Add(this.lblIpAddressView);
            this.Controls.Add(this.lblStatusView);
            this.Controls.Add(this.lblSerialNumber);
            this.Controls.Add(this.lblIpAddress);
            this.Controls.Add(this.lblLocation);
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.lblStatus);
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "InstrumentInfo";
            this.ResumeLayout(false);
        }

        #endregion

        #region Fields

        /// <summary>
        /// LabelControl component, for the label Comment.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblComment;

        /// <summary>
        /// LabelControl component, for the Title Location.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblLocation;

        /// <summary>
        /// LabelControl component, for the Title IP Address.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblIpAddress;

        /// <summary>
        /// LabelControl component, for the Title Serial Number.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblSerialNumber;

        /// <summary>
        /// LabelControl component, for the Title Status.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblStatus;

        #endregion

        #region Ui Fields

        /// <summary>
        /// LabelControl component, for the Comment Value.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblCommentView;

        /// <summary>
        /// LabelControl component, for the Location Value.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblLocationView;

        /// <summary>
        /// LabelControl component, for the Serial Number Value.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblSerialNumberView;

        /// <summary>
        /// LabelControl component, for the IP Address Value.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblIpAddressView;

        /// <summary>
        /// LabelControl component, for the Status Value.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblStatusView;

        /// <summary>
        /// LabelControl component, for the Device Name Value.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblDeviceNameView;

        /// <summary>
        /// LabelControl component, for the Title Device Name.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblDeviceName;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion
    }
}
