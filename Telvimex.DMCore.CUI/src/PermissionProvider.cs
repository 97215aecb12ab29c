/*
 * Extends every control except PermissionPanel with three designer properties, PermissionEnabled,
 * PermissionVisible and PermissionReadOnly, each naming a permission that restricts that state.
 * For each extended control a Properties record holds three name/requested-state pairs in a
 * dictionary keyed by control. The effective state is worked out from the requested state and the
 * static HasPermission, which asks a global ResolvePermissionHandler. Setting that handler, or
 * calling DoPermissionsChanged, raises a static event to which every provider and every
 * PermissionPanel subscribes, and each provider then reapplies all named permissions of its
 * registered controls. At design time nothing is applied and extended controls only get a dashed
 * border.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Collections;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using System.ComponentModel;
using System.Resources;

namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// The ExtendersProvider Component will extend all Controls to provide an Enabled and Visible property via Permissions
    /// </summary>
    [ProvideProperty("PermissionVisible", typeof(Control))]
    [ProvideProperty("PermissionEnabled", typeof(Control))]
    [ProvideProperty("PermissionReadOnly", typeof(Control))]
    
    [ToolboxBitmap(typeof(PermissionProvider), "DesignTime.PermissionProvider.bmp")]
    public class PermissionProvider : Component, IExtenderProvider
    {
        #region private parts

        /// <summary>
        /// One entry per control that has had any permission name or requested state set; entries
        /// are added lazily by the setters and only removed all at once in Dispose.
        /// </summary>
        private readonly IDictionary<Control, Properties> fControlValues = new Dictionary<Control, Properties>();

        /// <summary>
        /// To avoid that all control properties values needs to be stored, that are only one single member
        /// </summary>
        private class Properties
        {
            /// <summary>
            /// Slot order: 0 Enabled, 1 Visible, 2 ReadOnly, matching the three accessors below.
            /// </summary>
            private const int PropertyCount = 3;
            PropertyValue[] fValues;
            public Properties()
            {
                fValues = new PropertyValue[PropertyCount] { new PropertyValue(), new PropertyValue(), new PropertyValue() };
                // ReadOnly's neutral requested state is false, unlike Enabled and Visible whose
                // neutral state is true, because a denied permission forces read-only on.
                PermissionReadOnly.BLValue = false;
            }

            public PropertyValue PermissionEnabled
            {
                get { return fValues[0]; }
            }

            public PropertyValue PermissionVisible
            {
                get { return fValues[1]; }
            }

            public PropertyValue PermissionReadOnly
            {
                get { return fValues[2]; }
            }
        }

        /// <summary>
        /// A value with a permission name and the wanted state
        /// </summary>
        private class PropertyValue
        {
            /// <summary>
            /// Permission name; null or empty disables the check for this slot.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// The state the application wants when the permission check is ignored. For Enabled and
            /// Visible, HasPermission can only turn a true into false, never a false into true.
            /// </summary>
            public bool BLValue
            {
                get { return fBLValue; }
                set { fBLValue = value; }
            }
            private bool fBLValue = true;
        }


        /// <summary>
        /// Kept so Dispose can remove exactly the handler that the constructor added to the static
        /// event.
        /// </summary>
        private WeakEventHandler<PermissionsChangedEventArgs> fPermissionsChangedEventHandler;

        #endregion

        #region Constructor
        public PermissionProvider()
        {
            fPermissionsChangedEventHandler = new WeakEventHandler<PermissionsChangedEventArgs>(OnPermissionsChanged);
            // PermissionsChanged is static, so each provider instance registers its own handler.
            PermissionsChanged += fPermissionsChangedEventHandler;
        }

        protected override void Dispose(bool disposing)
        {
            PermissionsChanged -= fPermissionsChangedEventHandler;
            // Drops the references to all extended controls held by this provider.
            fControlValues.Clear();
            base.Dispose(disposing);
        }
        #endregion

        #region Event Handlers
        private void OnPermissionsChanged(object sender, PermissionsChangedEventArgs e)
        {
            Properties values;
            // Reapplies only slots with a permission name; requested states set through the SetBL
            // methods without a name are left as they were last applied.
            foreach (var control in fControlValues.Keys)
            {
                values = fControlValues[control];
                if (!string.IsNullOrEmpty(values.PermissionEnabled.Name))
                {
                    SetControlEnabled(control, values.PermissionEnabled);
                }
                if (!string.IsNullOrEmpty(values.PermissionVisible.Name))
                {
                    SetControlVisible(control, values.PermissionVisible);
                }
                if (!string.IsNullOrEmpty(values.PermissionReadOnly.Name))
                {
                    SetControlReadOnly(control, values.PermissionReadOnly);
                }
            }
        }
        #endregion

        #region IExtenderProvider Members
        #region Permission Enabled
        /// <summary>
        /// Set the Control value
        /// Controls the Enabled property based on the Permission Name provided
        /// </summary>
        /// <param name="control"></param>
        /// <param name="permission"></param>
        [Localizable(false)]
        [ExtenderProvidedProperty]
        public void SetPermissionEnabled(Control control, string permission)
        {
            Properties properties = null;
            // Registers the control on first use, so reading the property back later returns the
            // name.
            fControlValues.TryGetValue(control, out properties);
            if (properties == null)
            {
                properties = new Properties();
                fControlValues.Add(control, properties);
            }
            properties.PermissionEnabled.Name = permission;
            // Assigning a name resets the requested state to true, overwriting an earlier
            // SetBLEnabled(false).
            properties.PermissionEnabled.BLValue = true;

            // Refreshes the design-time border before the runtime state is applied.
            UpdateDesignSupport(control, properties);

            // Applies immediately; at design time SetControlEnabled does nothing.
            SetControlEnabled(control, properties.PermissionEnabled);
        }

        /// <summary>
        /// Get the Control Enabled Permission value
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        [ExtenderProvidedProperty]
        [DefaultValue(null)]
        [Category("User Access")]
        [Description("Name of Permission controlling the Enabled property")]
        public string GetPermissionEnabled(Control control)
        {
            // Controls never registered report null, matching the DefaultValue so the designer
            // serializes nothing for them.
            string retVal = null;
            Properties properties = null;
            fControlValues.TryGetValue(control, out properties);
            if (properties != null)
            {
                retVal = properties.PermissionEnabled.Name;
            }
            return retVal;
        }
        #endregion

        #region Permission Visible
        /// <summary>
        /// Set the Control value
        /// Controls the Visible property based on the Permission Name provided
        /// </summary>
        /// <param name="control"></param>
        /// <param name="permission"></param>
        [Localizable(false)]
        [ExtenderProvidedProperty]
        public void SetPermissionVisible(Control control, string permission)
        {
            Properties properties = null;
            fControlValues.TryGetValue(control, out properties);
            if (properties == null)
            {
                properties = new Properties();
                fControlValues.Add(control, properties);
            }
            properties.PermissionVisible.Name = permission;
            // Like SetPermissionEnabled, naming a permission resets the requested visibility to
            // true.
            properties.PermissionVisible.BLValue = true;

            UpdateDesignSupport(control, properties);

            SetControlVisible(control, properties.PermissionVisible);
        }

        /// <summary>
        /// Get the Control Visible Permission value
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        [ExtenderProvidedProperty]
        [DefaultValue(null)]
        [Category("User Access")]
        [Description("Name of Permission controlling the Visible property")]
        public string GetPermissionVisible(Control control)
        {
            string retVal = null;
            Properties properties = null;
            fControlValues.TryGetValue(control, out properties);
            if (properties != null)
            {
                retVal = properties.PermissionVisible.Name;
            }
            return retVal;
        }
        #endregion

        #region Permission ReadOnly
        /// <summary>
        /// Set the Control value
        /// Controls the ReadOnly property based on the Permission Name provided
        /// </summary>
        /// <param name="control"></param>
        /// <param name="permission"></param>
        [ExtenderProvidedProperty]
        [Localizable(false)]
        public void SetPermissionReadOnly(Control control, string permission)
        {
            Properties properties = null;
            fControlValues.TryGetValue(control, out properties);
            if (properties == null)
            {
                properties = new Properties();
                fControlValues.Add(control, properties);
            }
            properties.PermissionReadOnly.Name = permission;
            // Captures the control's current ReadOnly value as the wanted state. The permission is
            // then only consulted when the control was not already read-only, and a missing
            // permission makes it read-only.
            properties.PermissionReadOnly.BLValue = GetReadOnlyPropertyValue(control);

            UpdateDesignSupport(control, properties);

            // Because the captured value comes from the live control, calling this again after a
            // denial has forced read-only captures true.
            SetControlReadOnly(control, properties.PermissionReadOnly);
        }

        /// <summary>
        /// Get the Control ReadOnly Permission value
        /// </summary>
        [ExtenderProvidedProperty]
        [Description("Name of Permission controlling the ReadOnly property")]
        [DefaultValue(null)]
        [Category("User Access")]
        public string GetPermissionReadOnly(Control control)
        {
            string retVal = null;
            Properties properties = null;
            fControlValues.TryGetValue(control, out properties);
            if (properties != null)
            {
                retVal = properties.PermissionReadOnly.Name;
            }
            return retVal;
        }
        #endregion

        /// <summary>
        /// All controls except permission panels can be extended
        /// </summary>
        public bool CanExtend(object extendee)
        {
            // PermissionPanel has its own PermissionEnabled and PermissionVisible properties, so
            // the designer does not offer the extender ones on it.
            return !(extendee is PermissionPanel);
        }

        #endregion

        #region Custom Methods

        #region Permission Enabled

        /// <summary>
        /// Lets code change the requested Enabled state while keeping the permission restriction; a
        /// control without a name is registered and then simply gets the value.
        /// </summary>
        public void SetBLEnabled(Control control, bool value)
        {
            Properties properties = null;
            fControlValues.TryGetValue(control, out properties);

            if (properties == null)
            {
                properties = new Properties();
                fControlValues.Add(control, properties);
            }
            // Only the requested state changes; the name set by the designer stays.
            properties.PermissionEnabled.BLValue = value;

            SetControlEnabled(control, properties.PermissionEnabled);
        }

        public bool GetBLEnabled(Control control)
        {
            // Unregistered controls report their live state; registered ones report the stored
            // request, which may differ from the live state when a permission is denied.
            bool retVal = GetEnabledPropertyValue(control);
            Properties properties = null;
            fControlValues.TryGetValue(control, out properties);
            if (properties != null)
            {
                retVal = properties.PermissionEnabled.BLValue;
            }
            return retVal;
        }
       #endregion

        #region Permission Visible

        public void SetBLVisible(Control control, bool value)
        {
            Properties properties = null;
            fControlValues.TryGetValue(control, out properties);
            if (properties == null)
            {
                properties = new Properties();
                fControlValues.Add(control, properties);
            }
            // Requested visibility, combined with the permission in SetControlVisible.
            properties.PermissionVisible.BLValue = value;

            SetControlVisible(control, properties.PermissionVisible);
        }

        public bool GetBLVisible(Control control)
        {
            bool retVal = GetVisiblePropertyValue(control);
            Properties properties = null;
            fControlValues.TryGetValue(control, out properties);
            if (properties != null)
            {
                retVal = properties.PermissionVisible.BLValue;
            }
            return retVal;
        }

        #endregion

        #region Permission ReadOnly

        /// <summary>
        /// Requested ReadOnly: true forces read-only, while false leaves the decision to the
        /// permission.
        /// </summary>
        public void SetBLReadOnly(Control control, bool value)
        {
            Properties properties = null;
            fControlValues.TryGetValue(control, out properties);
            if (properties == null)
            {
                properties = new Properties();
                fControlValues.Add(control, properties);
            }
            properties.PermissionReadOnly.BLValue = value;

            SetControlReadOnly(control, properties.PermissionReadOnly);
        }

        public bool GetBLReadOnly(Control control)
        {
            // Same fallback as GetBLEnabled: live ReadOnly for unregistered controls, stored
            // request otherwise.
            bool retVal = GetReadOnlyPropertyValue(control);
            Properties properties = null;
            fControlValues.TryGetValue(control, out properties);
            if (properties != null)
            {
                retVal = properties.PermissionReadOnly.BLValue;
            }
            return retVal;
        }

        /// <summary>
        /// Finds read-only state by reflection because Control has no ReadOnly member: first a
        /// public bool ReadOnly property, then a DevExpress RepositoryItem exposed as Properties,
        /// otherwise false.
        /// </summary>
        private static bool GetReadOnlyPropertyValue(Control control)
        {
            bool value = false;
            PropertyInfo property = control.GetType().GetProperty("ReadOnly", typeof(bool));
            if (property != null)
            {
                value = (bool)property.GetValue(control, null);
            }
            else
            {
                property = control.GetType().GetProperty("Properties", typeof(RepositoryItem));
                if (property != null)
                {
                    RepositoryItem item = property.GetValue(control, null) as RepositoryItem;
                    value = item.ReadOnly;
                }
            }
            return value;
        }

        /// <summary>
        /// Mirrors GetReadOnlyPropertyValue; controls with neither property are left unchanged.
        /// </summary>
        private static void SetReadOnlyPropertyValue(Control control, bool value)
        {
            PropertyInfo property = control.GetType().GetProperty("ReadOnly", typeof(bool));
            if (property != null)
            {
                property.SetValue(control, value, null);
            }
            else
            {
                property = control.GetType().GetProperty("Properties", typeof(RepositoryItem));
                if (property != null)
                {
                    RepositoryItem item = (RepositoryItem)property.GetValue(control, null);
                    item.ReadOnly = value;
                }
            }
        }

        #endregion
        #endregion
        #region private methods

        /// <summary>
        /// Controls the read-only state of the control according to the features provided
        /// </summary>
        /// <param name="control">The Control to be controlled</param>
        private void SetControlReadOnly(Control control, PropertyValue property)
        {
            // Here a false wanted state is passed through HasPermission, and a denied permission
            // makes the control read-only.
            if (!DesignMode)
            {
                // Example: requested false, permission "Edit" denied gives read-only true; granted
                // gives false; requested true gives true without a lookup.
                bool value = property.BLValue;
                if (!value)
                {
                    value = !HasPermission(control, property.Name);
                }
                SetReadOnlyPropertyValue(control, value);
            }
        }

        private static bool GetEnabledPropertyValue(Control control)
        {
            // DevExpress tab pages use PageEnabled, so the page is handled apart from
            // Control.Enabled.
            XtraTabPage page = control as XtraTabPage;
            if (page != null)
            {
                return page.PageEnabled;
            }
            else
            {
                return control.Enabled;
            }
        }

        private static void SetEnabledPropertyValue(Control control, bool value)
        {
            XtraTabPage page = control as XtraTabPage;
            if (page != null)
            {
                page.PageEnabled = value;
            }
            else
            {
                control.Enabled = value;
            }
        }

        /// <summary>
        /// Controls the enabled state of the control according to the features provided
        /// </summary>
        /// <param name="control">The Control to be controlled</param>
        private void SetControlEnabled(Control control, PropertyValue property)
        {
            if (!DesignMode)
            {
                // Example: requested true and permission granted gives true; requested false gives
                // false without calling HasPermission.
                bool value = property.BLValue;
                if (value)
                {
                    value = HasPermission(control, property.Name);
                }
                SetEnabledPropertyValue(control, value);
            }
        }


        private static bool GetVisiblePropertyValue(Control control)
        {
            // Tab pages are shown and hidden through PageVisible rather than Control.Visible.
            XtraTabPage page = control as XtraTabPage;
            if (page != null)
            {
                return page.PageVisible;
            }
            else
            {
                return control.Visible;
            }
        }

        private static void SetVisiblePropertyValue(Control control, bool value)
        {
            XtraTabPage page = control as XtraTabPage;
            if (page != null)
            {
                page.PageVisible = value;
            }
            else
            {
                control.Visible = value;
            }
        }

        /// <summary>
        /// Controls the visibility of the control according to the features provided
        /// </summary>
        /// <param name="control">The Control to be controlled</param>
        private void SetControlVisible(Control control, PropertyValue property)
        {
            if (!DesignMode)
            {
                // Same rule as SetControlEnabled: requested true is kept only when the permission
                // is granted.
                bool value = property.BLValue;
                if (value)
                {
                    value = HasPermission(control, property.Name);
                }
                SetVisiblePropertyValue(control, value);
            }
        }
        #endregion

        #region Static Methods and Properties
        /// <summary>
        /// Called with the control being checked and the permission name; returns whether access is
        /// granted.
        /// </summary>
        public delegate bool ResolvePermissionHandler(Control control, string permission);

        /// <summary>
        /// Static, so one resolver serves every provider and every PermissionPanel in the process.
        /// </summary>
        private static ResolvePermissionHandler fResolvePermissionHandler = null;
        public static ResolvePermissionHandler PermissionDelegate
        {
            get
            {
                return fResolvePermissionHandler;
            }
            set
            {
                fResolvePermissionHandler = value;
                // Assigning a resolver, including null, makes every subscriber re-evaluate its
                // controls at once.
                DoPermissionsChanged();
            }
        }

        /// <summary>
        /// Raise the permission changed event to update the visibility and enabledness of all registered controls
        /// </summary>
        public static void DoPermissionsChanged()
        {
            // Without subscribers nothing happens; the sender is null because the event is static.
            if (PermissionsChanged != null)
            {
                PermissionsChanged(null, new PermissionsChangedEventArgs());
            }
        }

        internal static event EventHandler<PermissionsChangedEventArgs> PermissionsChanged;

        /// <summary>
        /// Returns true when the name is null or empty or no resolver is set, so controls stay at
        /// their requested state until a resolver exists.
        /// </summary>
        internal static bool HasPermission(Control control, string permission)
        {
            bool retVal = true;
            if (!string.IsNullOrEmpty(permission))
            {
                if (fResolvePermissionHandler != null)
                {
                    retVal = fResolvePermissionHandler(control, permission);
                }
            }
            return retVal;
        }
        #endregion

        #region Design Support
        private void UpdateDesignSupport(Control control, Properties properties)
        {
            if (DesignMode)
            {
                // Removing first keeps the handler from being attached twice; removing one that is
                // not attached does nothing.
                control.Paint -= new PaintEventHandler(PaintControl);
                // The border is kept while at least one of the three names is set, and dropped
                // when all are cleared.
                if (!string.IsNullOrEmpty(properties.PermissionEnabled.Name) || !string.IsNullOrEmpty(properties.PermissionVisible.Name) || !string.IsNullOrEmpty(properties.PermissionReadOnly.Name))
                {
                    control.Paint += new PaintEventHandler(PaintControl);
                }
                // Forces a repaint so the border appears or disappears at once.
                control.Invalidate();
            }
        }

        private void PaintControl(object sender, PaintEventArgs e)
        {
            // Same two-color dashed frame as PermissionPanel, but without a label of permission
            // names.
            float[] dashValues = { 4, 2, 1, 3 };

            Control control = sender as Control;
            if (control != null)
            {
                Pen redDashPen = new Pen(Color.Red);
                redDashPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                redDashPen.DashPattern = dashValues;

                Pen highContrast = new Pen(Color.Yellow);
                Rectangle rect = new Rectangle(0, 0, control.Width - 1, control.Height - 1);
                e.Graphics.DrawRectangle(highContrast, rect);
                e.Graphics.DrawRectangle(redDashPen, rect);
            }
        }
        #endregion
    }
    #region PermissionsChangedEventArgs
    /// <summary>
    /// Event Arguments for the PermissionsChanged event.  This event is used to alert the
    /// PermissionProvider control that the permissions have changed and all child controls should
    /// reflect the new state.
    /// </summary>
    internal class PermissionsChangedEventArgs : EventArgs
    {
    }
    #endregion
}
