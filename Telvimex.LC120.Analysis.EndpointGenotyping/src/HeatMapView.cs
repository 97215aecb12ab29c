/*
 * Hosts one heat map control that fills the view and serves as its only child. The heat map is
 * built in the constructor with genotyping-call and value display types, plus the injected color
 * resolvers and shell extension service. The injected presenter gets a back-reference to this view
 * and is told the view is ready on load. Genotype display names, plate size, the maximized state
 * and user settings are all handed straight to the heat map.
 */
#region Usings

using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using log4net;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.EndpointGenotyping.Services;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface.Services;

#endregion

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
    [SmartPart]
    public class HeatMapView : XtraUserControl, IHeatMapView, IMaximizable, IUserSettingsSupport
    {
        private readonly HeatMap<EndpointGenotypingDataSource> heatMap;
        private HeatMapViewPresenter _presenter;

        /// <summary>
        /// InitializeComponent runs first so the components container exists before the heat map is
        /// created and added with fill docking.
        /// </summary>
        public HeatMapView([ServiceDependency] IColorResolvers colorResolvers, [ServiceDependency] IShellExtensionService shellExtensionService)
        {
            InitializeComponent();

            this.heatMap = new HeatMap<EndpointGenotypingDataSource>(HeatMapType.GenotypingCall | HeatMapType.Value, colorResolvers, shellExtensionService);
            this.heatMap.Dock = DockStyle.Fill;
            this.Controls.Add(this.heatMap);
        }

        /// <summary>
        /// The setter links the presenter back to this view, so the presenter must be set before
        /// the control loads, since OnLoad uses it without a null check.
        /// </summary>
        [CreateNew]
        public HeatMapViewPresenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;
            }

            get
            {
                return this._presenter;
            }
        }



        /// <summary>
        /// OnViewReady runs before base.OnLoad, so the presenter acts before any Load event
        /// handlers run.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            this._presenter.OnViewReady();
            base.OnLoad(e);
        }

        public HeatMap<EndpointGenotypingDataSource> HeatMap
        {
            get
            {
                return this.heatMap;
            }
        }

        /// <summary>
        /// Each of the five names is compared with the heat map's current value and replaced only
        /// when it differs. The legend is rebuilt once, and only if at least one name changed;
        /// passing the five current names again leaves the legend untouched.
        /// </summary>
        public void SetGenotypeDisplayNamesForEpg(string heterozygote, string homozygoteA, string homozygoteB, string unknown, string negative)
        {
            bool update = false;
            if (this.heatMap.HeterozygoteDisplayName != heterozygote)
            {
                this.heatMap.HeterozygoteDisplayName = heterozygote;
                update = true;
            }

            if (this.heatMap.HomozygoteA != homozygoteA)
            {
                this.heatMap.HomozygoteA = homozygoteA;
                update = true;
            }

            if (this.heatMap.HomozygoteB != homozygoteB)
            {
                this.heatMap.HomozygoteB = homozygoteB;
                update = true;
            }

            if (this.heatMap.UnknownDisplayName != unknown)
            {
                this.heatMap.UnknownDisplayName = unknown;
                update = true;
            }

            if (this.heatMap.NegativeDisplayName != negative)
            {
                this.heatMap.NegativeDisplayName = negative;
                update = true;
            }

            if (update)
            {
                this.heatMap.UpdateGenotypeDisplayNamesInLegend();
            }
        }

        public void SetPlateSize(System.Drawing.Size size)
        {
            this.heatMap.PlateSize = size;
        }

        #region IMaximizable Members

        public bool Maximized
        {
            get { return this.heatMap.IsMaximized; }
            set { this.heatMap.IsMaximized = value; }
        }

        #endregion


        #region IUserSettingsSupport Members

        /// <summary>
        /// Gets the user settings.
        /// </summary>
        /// <returns>The user settings of the heat map.</returns>
        public ViewUserSettingsBase GetUserSettings()
        {
            return this.heatMap.GetUserSettings();
        }

        /// <summary>
        /// Initializes from user settings.
        /// </summary>
        /// <param name="viewUserSettings">The view user settings.</param>
        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            // The as cast turns any settings object that is not HeatMapUserSettings into null
            // before it reaches the heat map.
            this.heatMap.InitializeFromUserSettings(viewUserSettings as HeatMapUserSettings);
        }
        #endregion

        /// <summary>
        /// The presenter and the components container are disposed only on explicit disposal, not
        /// during finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._presenter != null)
                {
                    this._presenter.Dispose();
                }

                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        private IContainer components;
    }
}
