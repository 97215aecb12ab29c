namespace Telvimex.LC120.InstrumentManager.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.DXErrorProvider;

    using Telvimex.LC120.InstrumentManager.Model.Interfaces;
    using Telvimex.LC120.InstrumentManager.Resources;

    /// <summary>
    /// The fields of an instrument the user edits: host name or IP address, location and
    /// comments. Validation requires a host name or IP address in valid form.
    /// </summary>
    public class InstrumentEditor : XtraUserControl
    {
        private readonly TextEdit hostEdit;

        private readonly TextEdit locationEdit;

        private readonly MemoEdit commentsEdit;

        private readonly DXErrorProvider errorProvider;

        private IInstrument instrument;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentEditor"/> class.
        /// </summary>
        public InstrumentEditor()
        {
            this.hostEdit = new TextEdit { Name = "hostEdit", Dock = DockStyle.Fill };
            this.locationEdit = new TextEdit { Name = "locationEdit", Dock = DockStyle.Fill };
            this.commentsEdit = new MemoEdit { Name = "commentsEdit", Dock = DockStyle.Fill };
            this.errorProvider = new DXErrorProvider();

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 28));
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 28));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            layout.Controls.Add(CreateLabel(InstrumentEditorResources.HostLabel), 0, 0);
            layout.Controls.Add(this.hostEdit, 1, 0);
            layout.Controls.Add(CreateLabel(InstrumentEditorResources.LocationLabel), 0, 1);
            layout.Controls.Add(this.locationEdit, 1, 1);
            layout.Controls.Add(CreateLabel(InstrumentEditorResources.CommentsLabel), 0, 2);
            layout.Controls.Add(this.commentsEdit, 1, 2);
            this.Controls.Add(layout);
            this.Size = new Size(380, 160);
        }

        /// <summary>
        /// Gets or sets the communicator used to reach the instrument.
        /// </summary>
        [DefaultValue(null)]
        public IInstrumentCommunicator Communicator { get; set; }

        /// <summary>
        /// Gets or sets the instrument edited; setting it shows its fields. Null means a new instrument.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IInstrument Instrument
        {
            get
            {
                return this.instrument;
            }

            set
            {
                this.instrument = value;
                if (value != null)
                {
                    this.HostText = value.IpHost;
                    this.LocationText = value.Location;
                    this.CommentsText = value.Comments;
                }
            }
        }

        /// <summary>
        /// Gets or sets the host name or IP address typed.
        /// </summary>
        public string HostText
        {
            get { return this.hostEdit.Text.Trim(); }
            set { this.hostEdit.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets the location typed.
        /// </summary>
        public string LocationText
        {
            get { return this.locationEdit.Text; }
            set { this.locationEdit.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets the comments typed.
        /// </summary>
        public string CommentsText
        {
            get { return this.commentsEdit.Text; }
            set { this.commentsEdit.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets a value indicating whether the last validation found an error.
        /// </summary>
        [Browsable(false)]
        public bool HasErrors
        {
            get { return this.errorProvider.HasErrors; }
        }

        /// <summary>
        /// Validates the fields and marks the wrong ones.
        /// </summary>
        /// <returns>true when all fields are valid.</returns>
        public override bool ValidateChildren()
        {
            string host = this.HostText;
            string error = null;
            if (host.Length == 0)
            {
                error = InstrumentEditorResources.HostNameRequiredMessage;
            }
            else if (Uri.CheckHostName(host) == UriHostNameType.Unknown)
            {
                error = string.Format(CultureInfo.CurrentCulture, InstrumentEditorResources.HostNameInvalidMessage, host);
            }

            this.errorProvider.SetError(this.hostEdit, error);
            return !this.HasErrors;
        }

        /// <summary>
        /// Disposes the error provider with the control.
        /// </summary>
        /// <param name="disposing">true when called from Dispose.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.errorProvider.Dispose();
            }

            base.Dispose(disposing);
        }

        private static LabelControl CreateLabel(string text)
        {
            return new LabelControl { Text = text, AutoSize = true, Anchor = AnchorStyles.Left };
        }
    }
}
