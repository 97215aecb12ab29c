/*
 * Hosts a four-pane layout manager inside a DevExpress user control and pairs it with a presenter
 * injected through ObjectBuilder. Assigning the presenter links it back to this view. On load, the
 * presenter is notified before the base Load event fires. A view factory passed to SetViewFactory
 * goes to the layout manager, which builds its panes from it. Disposing the view also disposes the
 * presenter.
 */
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.RawData.Views;
using Telvimex.LC120.Reports.Interface;
using Microsoft.Practices.CompositeUI.SmartParts;
using Telvimex.DMCore.CUI;

namespace Telvimex.LC120.RawData
{
    using Telvimex.LC120.RawData.Properties;

    /// <summary>
    /// Container view whose layout manager hosts four analysis panes built by a view factory.
    /// </summary>
    [SmartPart]
    public class RawDataView : DevExpress.XtraEditors.XtraUserControl, IRawDataView
    {
        #region fields

        private RawDataViewPresenter _presenter;
        private System.ComponentModel.IContainer components;
        private CUIStyleProvider cuiStyleProvider;
        private LayoutViewManager rawDataLayoutMgr;

        #endregion fields

        #region properties

        /// <summary>
        /// ObjectBuilder's CreateNew attribute makes the builder create a fresh presenter for this
        /// property during build-up.
        /// </summary>
        [CreateNew]
        public RawDataViewPresenter Presenter
        {
            set
            {
                // A null assignment is ignored, so the current presenter and its View link stay in
                // place.
                if (value != null)
                {
                    this._presenter = value;
                    // Without this back-reference the presenter has no link to the view it serves.
                    this._presenter.View = this;
                }
            }
            get
            {
                return this._presenter;
            }
        }

        #endregion properties

        #region construction

        public RawDataView()
        {
            // Required for Windows.Forms Class Composition Designer support
            this.InitializeComponent();
        }
        
        #endregion construction

        #region methods

        protected override void OnLoad(System.EventArgs e)
        {
            // The presenter is told the view is ready before the base Load event is raised.
            this._presenter.OnViewReady();
            base.OnLoad(e);
        }

        #endregion methods

        #region IViewReportContainer implementations

        public LayoutViewManager LayoutViewManager
        {
            get
            {
                return this.rawDataLayoutMgr;
            }
        }

        /// <summary>
        /// Must be called before the panes are used; the layout manager builds its views from this
        /// factory.
        /// </summary>
        public void SetViewFactory(ViewFactory viewFactory)
        {
            this.rawDataLayoutMgr.InitializeViews(viewFactory);
        }

        #endregion IViewReportContainer implementations

        #region Component Designer generated code

        /// <summary>
        /// Creates the layout manager with a fixed background, a group-level color scheme, a skin
        /// and four views, then adds it as the view's only control; layout is suspended meanwhile
        /// and resumed without forcing a layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            CUIColorScheme layoutColorScheme = new CUIColorScheme();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RawDataView));
            CUIColorScheme viewColorScheme = new CUIColorScheme();
            this.cuiStyleProvider = new CUIStyleProvider();
            this.rawDataLayoutMgr = new LayoutViewManager();
            this.SuspendLayout();
            // 
            // rawDataLayoutMgr
            // 
            this.rawDataLayoutMgr.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.rawDataLayoutMgr.Appearance.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.rawDataLayoutMgr.Appearance.Options.UseBackColor = true;
            this.rawDataLayoutMgr.Appearance.Options.UseForeColor = true;
            layoutColorScheme.Config = "Control.GroupLevel1";
            this.cuiStyleProvider.SetCUIColorScheme(this.rawDataLayoutMgr, layoutColorScheme);
            resources.ApplyResources(this.rawDataLayoutMgr, "rawDataLayoutMgr");
            this.rawDataLayoutMgr.LookAndFeel.SkinName = "CUI 30";
            this.rawDataLayoutMgr.LookAndFeel.UseDefaultLookAndFeel = false;
            this.rawDataLayoutMgr.Name = "rawDataLayoutMgr";
            this.rawDataLayoutMgr.NumberOfViews = ViewsCount.Four;
            // 
            // RawDataView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rawDataLayoutMgr);
            this.cuiStyleProvider.SetCUIColorScheme(this, viewColorScheme);
            this.Name = "RawDataView";
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code

        #region IDisposble

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._presenter != null)
                {
                    // The presenter is released together with the view, only on explicit disposal
                    // and never from a finalizer.
                    this._presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion IDisposble
    }
}
