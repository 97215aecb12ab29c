#region Using Directives

using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;

#endregion

namespace Telvimex.LC120.Infrastructure.Common.Controls.LayoutView
{
    /// <summary>
    /// View UserControl
    /// </summary>
    internal class View : ControlKit.LcUserControl
    {

        #region Constructors

        /// <summary>
        /// Creates a new View instance.
        /// </summary>
        /// <param name="viewFactory">The view factory. Must not be null.</param>
        public View(IViewFactory viewFactory)
        {
            InitializeComponent();

            this.scrollPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.scrollPanel.LookAndFeel.SkinName = "CUI 30";

            IsMaximized = false;


            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();



            // init combobox with available view infos
            this.viewFactory = viewFactory;
            // The combo box keeps its own copy of the list, so views the factory adds later do not
            // appear here.
            ViewInfo[] viewInfos = viewFactory.AvailableViews.ToArray();
            cbAvailableViews.Properties.Items.AddRange(viewInfos);
            // One dropdown row per view, so the whole list shows without scrolling. With no views
            // this is zero.
            cbAvailableViews.Properties.DropDownRows = viewInfos.Length;

            this.Disposed += AnalysisView_Disposed;

        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the id of the shown view.
        /// </summary>
        /// <value>
        /// The id of the view or <c>null</c> if no view is shown.
        /// </value>
        public string Id
        {
            get
            {
                string viewId = null;
                if (shownViewInfo != null)
                {
                    viewId = shownViewInfo.Id;
                }
                return viewId;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is maximized.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is maximized; otherwise, <c>false</c>.
        /// </value>
        public bool IsMaximized
        {
            get { return isMaximized; }
            set
            {
                isMaximized = value;
                // Only views that implement IMaximizable are told about the change. The flag is
                // stored either way, but a view shown later does not receive it here.
                var analysisView = shownView as IMaximizable;
                if (analysisView != null)
                {
                    analysisView.Maximized = value;
                }
            }
        }

        /// <summary>
        /// Gets the shown view.
        /// </summary>
        /// <value>
        /// The shown view or <c>null</c> if no view is shown.
        /// </value>
        public UserControl ShownView
        {
            get { return shownView; }
        }

        /// <summary>
        /// Gets the shown view's <see cref="ViewInfo"/>.
        /// </summary>
        /// <value>
        /// The shown view's <see cref="ViewInfo"/> or <c>null</c> if no view is shown.
        /// </value>
        public ViewInfo ShownViewInfo
        {
            get { return shownViewInfo; }
        }

        #endregion

        #region Event Handling

        private void AnalysisView_Disposed(object sender, EventArgs e)
        {
        }

        #endregion

        #region Private visual event handling


        private void AvailableViewsSelectedIndexChanged(object sender, EventArgs e)
        {
            var selecedViewInfo = cbAvailableViews.SelectedItem as ViewInfo;
            if (selecedViewInfo != null)
            {
                // This is false while ShowView(string) sets the selection in code. That stops the
                // programmatic change from raising NewViewRequested and from creating the view
                // twice.
                if (handleSelectedChangedEvent)
                {
                    // raise requested view change for user
                    if (NewViewRequested != null)
                    {
                        // Handlers get both the current and the requested view info. Setting
                        // Handled stops the view change, and the handler must then put the combo
                        // box selection back itself.
                        var eventArgs = new NewViewRequestedEventArgs(shownViewInfo, selecedViewInfo);
                        NewViewRequested(this, eventArgs);
                        if (eventArgs.Handled)
                        {
                            // do not process event if some handler has handled that event. 
                            // Combobox reset is left to event handler.
                            return;
                        }
                    }
                    ShowView(selecedViewInfo);
                }
            }
        }




        #endregion

        #region Public visual event handling

        internal event EventHandler<NewViewRequestedEventArgs> NewViewRequested;

        internal event EventHandler ToggleFullWorkspace;

        /// <summary>
        /// Cb toggle checked changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void CbToggleCheckedChanged(object sender, EventArgs e)
        {
            if (ToggleFullWorkspace != null)
            {
                ToggleFullWorkspace(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Shows the view as indicated by the <paramref name="viewInfo"/>.
        /// </summary>
        /// <param name="viewInfo">The view info.</param>
        private void ShowView(ViewInfo viewInfo)
        {
            // close prior view if any
            if (shownView != null)
            {
                // The old view is given back to the factory before the new one is created. If
                // CreateView then throws, the panel is left with no usable shown view.
                viewFactory.CloseView(shownView);
            }

            // create view
            var view = viewFactory.CreateView(viewInfo.Id);
            if (view == null)
            {
                // A null from the factory is treated as a failure rather than leaving the panel
                // empty.
                throw new InvalidOperationException(
                    string.Format(CultureInfo.CurrentCulture, 
                                    "View control for view id '{0}' was not created.", 
                                    viewInfo.Id));
            }
            // The fields are only updated after the view exists, so Id and ShownViewInfo never
            // point to a view that failed to create.
            shownView = view;
            shownViewInfo = viewInfo;
            shownView.Dock = DockStyle.Fill;
            // display view
            contentPanel.Controls.Clear();
            contentPanel.Controls.Add(shownView);

        }


        #endregion

        #region ShowView

        /// <summary>
        /// Shows the view as indicated by <paramref name="viewId"/>.
        /// </summary>
        /// <param name="viewId">The view id.</param>
        /// <returns><c>true</c> if success; otherwise, <c>false</c></returns>
        public bool ShowView(string viewId)
        {
            bool viewShown = false;

            // A null or empty id clears the panel and the shown view info. It returns false.
            if (string.IsNullOrEmpty(viewId))
            {
                contentPanel.Controls.Clear();
                shownView = null;
                shownViewInfo = null;
            }
            else
            {
                // SingleOrDefault with an ordinal, case-sensitive match throws if two entries
                // share an id. An unknown id returns false and leaves the current view shown.
                var viewInfo = cbAvailableViews.Properties.Items.OfType<ViewInfo>().
                                            SingleOrDefault(v => v.Id.Equals(viewId, StringComparison.Ordinal));
                if (viewInfo != null)
                {
                    // The flag is cleared around the assignment so the SelectedIndexChanged
                    // handler does not show the view again or raise NewViewRequested.
                    handleSelectedChangedEvent = false;
                    cbAvailableViews.SelectedItem = viewInfo;
                    handleSelectedChangedEvent = true;
                    ShowView(viewInfo);
                    viewShown = true;
                }
            }
            return viewShown;
        }


        /// <summary>
        /// Shows the view as indicated by <paramref name="viewId"/>.
        /// </summary>
        /// <param name="viewId">The view id.</param>
        /// <param name="view"></param>
        /// <returns><c>true</c> if success; otherwise, <c>false</c></returns>
        public bool ShowView(string viewId, UserControl view)
        {
            bool viewShown = false;

            if (string.IsNullOrEmpty(viewId))
            {
                contentPanel.Controls.Clear();
                shownView = null;
                shownViewInfo = null;
            }
            else
            {
                // Here viewInfo may be null when the id is unknown, but the supplied view is still
                // shown, and the combo box selection is then cleared.
                var viewInfo = cbAvailableViews.Properties.Items.OfType<ViewInfo>().
                                            SingleOrDefault(v => v.Id.Equals(viewId, StringComparison.Ordinal));
                // Success depends on the supplied control, not on the id lookup. The factory is
                // not asked to close the previous view.
                if (view != null)
                {
                    handleSelectedChangedEvent = false;
                    cbAvailableViews.SelectedItem = viewInfo;
                    handleSelectedChangedEvent = true;
                    shownView = view;
                    shownViewInfo = viewInfo;
                    shownView.Dock = DockStyle.Fill;
                    // display view
                    contentPanel.Controls.Clear();
                    contentPanel.Controls.Add(shownView);
                    viewShown = true;
                }
            }
            return viewShown;
        }
        #endregion

        #region ShowView with user settings

        /// <summary>
        /// Shows the view as indicated by <paramref name="viewId"/> and applies the 
        /// specified <paramref name="viewUserSettings"/>.
        /// </summary>
        /// <param name="viewId">The view id.</param>
        /// <param name="viewUserSettings">The view user settings.</param>
        /// <returns><c>true</c> if success; otherwise, <c>false</c></returns>
        public bool ShowView(string viewId, ViewUserSettingsBase viewUserSettings)
        {
            // User settings are applied only after the view was actually created, and only if it
            // implements IUserSettingsSupport.
            var viewShown = ShowView(viewId);

            if (viewShown && viewUserSettings != null && shownView is IUserSettingsSupport)
            {
                ((IUserSettingsSupport)shownView).InitializeFromUserSettings(viewUserSettings);
            }

            return viewShown;
        }
        #endregion

        #region GetViewUserSettings

        /// <summary>
        /// Gets the user settings for the current shown view.
        /// </summary>
        /// <remarks>This method returns <c>null</c> if no view is shown or the shown view does not 
        /// implement <see cref="IUserSettingsSupport"/>.</remarks>
        /// <returns>ViewUserSettingsBase or <c>null</c>.</returns>
        public ViewUserSettingsBase GetViewUserSettings()
        {
            ViewUserSettingsBase viewUserSettings = null;
            // This is null when no view is shown, because the type test fails on null.
            if (shownView is IUserSettingsSupport)
            {
                viewUserSettings = ((IUserSettingsSupport)shownView).GetUserSettings();
            }
            return viewUserSettings;
        }
        #endregion

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // This sets a minimum scrollable area of 350 by 250 pixels. Below that size the scroll
            // panel shows scrollbars instead of squeezing the header and content.
            scrollPanel.AutoScrollMinSize = new Size(350, 250);
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(View));
            this.scrollPanel = new DevExpress.XtraEditors.XtraScrollableControl();
            this.contentPanel = new ControlKit.LcPanel();
            this.headerPanel = new ControlKit.LcPanel();
            this.cbAvailableViews = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbToggle = new DevExpress.XtraEditors.CheckButton();
            this.scrollPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contentPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerPanel)).BeginInit();
            this.headerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbAvailableViews.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // scrollPanel
            //
            this.scrollPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.scrollPanel.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.scrollPanel, "scrollPanel");
            this.scrollPanel.Controls.Add(this.contentPanel);
            this.scrollPanel.Controls.Add(this.headerPanel);
            this.scrollPanel.Name = "scrollPanel";
            // 
            // contentPanel
            // 
            this.contentPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.contentPanel.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.contentPanel, "contentPanel");
            this.contentPanel.Name = "contentPanel";
            //
            // headerPanel
            //
            this.headerPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.headerPanel.Appearance.Options.UseBackColor = true;
            this.headerPanel.Controls.Add(this.cbAvailableViews);
            this.headerPanel.Controls.Add(this.cbToggle);
            resources.ApplyResources(this.headerPanel, "headerPanel");
            this.headerPanel.Name = "headerPanel";
            //
            // cbAvailableViews
            // 
            resources.ApplyResources(this.cbAvailableViews, "cbAvailableViews");
            this.cbAvailableViews.Name = "cbAvailableViews";
            this.cbAvailableViews.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbAvailableViews.Properties.Buttons"))))});
            this.cbAvailableViews.Properties.LookAndFeel.SkinName = "CUI 30";
            this.cbAvailableViews.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.cbAvailableViews.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbAvailableViews.SelectedIndexChanged += new System.EventHandler(this.AvailableViewsSelectedIndexChanged);
            // 
            // cbToggle
            //
            resources.ApplyResources(this.cbToggle, "cbToggle");
            this.cbToggle.Image = global::Telvimex.LC120.Infrastructure.Common.Properties.Resources.maximize;
            this.cbToggle.ImageLocation = DevExpress.XtraEditors.ImageLocation.BeforeText;
            this.cbToggle.LookAndFeel.SkinName = "CUI 30";
            this.cbToggle.LookAndFeel.UseDefaultLookAndFeel = false;
            this.cbToggle.Name = "cbToggle";
            this.cbToggle.CheckedChanged += new System.EventHandler(this.CbToggleCheckedChanged);
            //
            // View
            //
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.scrollPanel);
            DoubleBuffered = true;
            this.Name = "View";
            this.scrollPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contentPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerPanel)).EndInit();
            this.headerPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbAvailableViews.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Private Fields

        private UserControl shownView;
        private ViewInfo shownViewInfo;
        private IViewFactory viewFactory;
        private bool isMaximized;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.XtraScrollableControl scrollPanel;
        private DevExpress.XtraEditors.CheckButton cbToggle;
        private DevExpress.XtraEditors.ComboBoxEdit cbAvailableViews;
        private ControlKit.LcPanel contentPanel;
        private ControlKit.LcPanel headerPanel;

        #endregion

        /// <summary>
        /// This is true except during programmatic selection changes in ShowView(string) and
        /// ShowView(string, UserControl).
        /// </summary>
        private bool handleSelectedChangedEvent = true;
    }

}
