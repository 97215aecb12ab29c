/*
 * Hosts child controls whose enabled and visible state is gated by named permissions, combining
 * the state the application asks for with the answer of PermissionProvider.HasPermission. Each
 * instance subscribes to the static PermissionProvider.PermissionsChanged event when constructed
 * and unsubscribes in Dispose, so a change of the global permission delegate reapplies both
 * states. The Enabled and Visible setters and the two permission-name setters all recompute the
 * effective state with the same formula. At design time the real state is left as requested, and
 * the panel instead paints a dashed border labelled with its permission names.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// This panel supports the setting of permissions which control the enabledness and the visibility
    /// </summary>
    [ToolboxBitmap(typeof(PermissionPanel), "DesignTime.PermissionPanel.bmp")]
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(IDesigner))]
    public class PermissionPanel : Control
    {
        /// <summary>
        /// Permission name gating Enabled; null or empty means no permission check.
        /// </summary>
        string fPermissionEnabled;
        /// <summary>
        /// The Enabled state the application asked for, kept separately from base.Enabled so that a
        /// later permission change can restore it.
        /// </summary>
        bool fEnabled = true;
        string fPermissionVisible;
        /// <summary>
        /// The Visible state the application asked for; the effective base.Visible can be false
        /// even while this is true.
        /// </summary>
        bool fVisible = true;

        /// <summary>
        /// Kept in a field so that Dispose can remove the same handler instance it added to the
        /// static event.
        /// </summary>
        private WeakEventHandler<PermissionsChangedEventArgs> fPermissionsChangedEventHandler;

        public PermissionPanel()
        {
            // Must be set before BackColor is assigned Color.Transparent, because WinForms rejects
            // a transparent back color on controls without this style.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.CacheText, false);
            SetStyle(ControlStyles.UseTextForAccessibility, false);

            BackColor = DefaultBackColor;
            // Applies the style flags set above to the already created control.
            UpdateStyles();

            fPermissionsChangedEventHandler = new WeakEventHandler<PermissionsChangedEventArgs>(PermissionsChanged);
            // The event is static, so this subscription outlives the form until Dispose removes
            // it.
            PermissionProvider.PermissionsChanged += fPermissionsChangedEventHandler;
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes before the base disposal so the static event no longer reaches this
            // panel.
            PermissionProvider.PermissionsChanged -= fPermissionsChangedEventHandler;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hidden from designer serialization so no Text value is written for the panel.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
        }

        /// <summary>
        /// Hides Control.DefaultBackColor so the panel's default is Transparent rather than the
        /// system control color.
        /// </summary>
        public static Color DefaultBackColor
        {
            get
            {
                return Color.Transparent;
            }
        }

        /// <summary>
        /// Matches DefaultBackColor so the designer does not serialize a Transparent back color.
        /// </summary>
        [DefaultValue(typeof(Color), "Transparent")]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            float[] dashValues = { 4, 2, 1, 3 };

            base.OnPaint(e);
            // Only at design time: the dashed frame and label make the otherwise transparent,
            // borderless panel visible in the designer.
            if (this.DesignMode)
            {
                Pen redDashPen = new Pen(Color.Red);
                redDashPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                redDashPen.DashPattern = dashValues;

                Pen highContrast = new Pen(Color.Yellow);
                Rectangle rect = new Rectangle(0, 0, Width - 1, Height - 1);
                e.Graphics.DrawRectangle(highContrast, rect);
                // The yellow solid line is drawn first and the red dashed line over it, so the
                // frame shows in two colors along the dash gaps.
                e.Graphics.DrawRectangle(redDashPen, rect);

                // Builds the label from the names that are set; for example PermissionVisible
                // "Admin" and PermissionEnabled "Edit" give "V:Admin E:Edit", and only "Edit"
                // gives "E:Edit".
                string perm = null;
                if (!string.IsNullOrEmpty(fPermissionVisible))
                {
                    perm = string.Format("V:{0}", fPermissionVisible);
                }
                if (!string.IsNullOrEmpty(fPermissionEnabled))
                {
                    if (string.IsNullOrEmpty(perm))
                    {
                        perm = string.Format("E:{0}", fPermissionEnabled);
                    }
                    else
                    {
                        perm = string.Format("{0} E:{1}", perm, fPermissionEnabled);
                    }
                }
                if (!string.IsNullOrEmpty(perm))
                {
                    e.Graphics.DrawString(perm, Font, new SolidBrush(Color.Gray), rect.Left, rect.Top);
                }
            }
        }

        private void PermissionsChanged(object sender, PermissionsChangedEventArgs e)
        {
            // At design time permissions are not applied, so the designer always shows the
            // requested state.
            if (!DesignMode)
            {
                // Effective state is requested AND (no name OR permission granted); a permission
                // can turn a true into false but never a false into true.
                base.Enabled = fEnabled && (string.IsNullOrEmpty(fPermissionEnabled) || PermissionProvider.HasPermission(this, fPermissionEnabled));
                this.SetVisible(fVisible && (string.IsNullOrEmpty(fPermissionVisible) || PermissionProvider.HasPermission(this, fPermissionVisible)));
            }
        }

        /// <summary>
        /// The getter returns the effective state, so after Enabled = true it can still read false
        /// when the permission is denied.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                fEnabled = value;
                if (DesignMode)
                {
                    // In design mode the requested value is applied directly without consulting
                    // permissions.
                    base.Enabled = fEnabled;
                }
                else
                {
                    base.Enabled = fEnabled && (string.IsNullOrEmpty(fPermissionEnabled) || PermissionProvider.HasPermission(this, fPermissionEnabled));
                }
            }
        }

        /// <summary>
        /// Like Enabled, the getter reports the effective base.Visible rather than the stored
        /// request.
        /// </summary>
        public new bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                fVisible = value;
                if (DesignMode)
                {
                    this.SetVisible(fVisible);
                }
                else
                {
                    this.SetVisible(fVisible && (string.IsNullOrEmpty(fPermissionVisible) || PermissionProvider.HasPermission(this, fPermissionVisible)));
                }
            }
        }

        [Localizable(false)]
        [DefaultValue(null)]
        [Category("User Access")]
        [Description("Name of Permission controlling the Enabled property")]
        public string PermissionEnabled
        {
            get
            {
                return fPermissionEnabled;
            }
            set
            {
                // Equal values, including null to null, skip all work, so reassigning the same
                // name causes no repaint or permission lookup.
                if (!string.Equals(fPermissionEnabled, value))
                {
                    fPermissionEnabled = value;
                    if (DesignMode)
                    {
                        // Only repaints so the design-time label shows the new name.
                        this.Invalidate();
                    }
                    else
                    {
                        // Reapplies the enabled formula at once with the new name; null or empty
                        // restores the requested state.
                        base.Enabled = fEnabled && (string.IsNullOrEmpty(fPermissionEnabled) || PermissionProvider.HasPermission(this, fPermissionEnabled));
                    }
                }
            }
        }

        [Localizable(false)]
        [DefaultValue(null)]
        [Category("User Access")]
        [Description("Name of Permission controlling the Visible property")]
        public string PermissionVisible
        {
            get
            {
                return fPermissionVisible;
            }
            set
            {
                // Same comparison as PermissionEnabled; unchanged names do nothing.
                if (!string.Equals(fPermissionVisible, value))
                {
                    fPermissionVisible = value;
                    if (DesignMode)
                    {
                        this.Invalidate();
                    }
                    else
                    {
                        // Reapplies the visibility formula with the new name.
                        this.SetVisible(fVisible && (string.IsNullOrEmpty(fPermissionVisible) || PermissionProvider.HasPermission(this, fPermissionVisible)));
                    }
                }
            }
        }

        /// <summary>
        /// Single place that writes base.Visible for the panel, used by the event handler and both
        /// visibility setters.
        /// </summary>
        private void SetVisible(bool p)
        {
            base.Visible = p;
            // Reads base.Visible back instead of using p, since WinForms reports false while a
            // parent is hidden; layout is then only forced when the panel actually shows.
            if (base.Visible)
            {
                this.PerformLayout();
            }
        }
    }
}
