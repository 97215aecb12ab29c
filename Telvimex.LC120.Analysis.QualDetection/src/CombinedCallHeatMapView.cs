/*
 * Hosts a heat map of combined call quality results for a qualitative detection analysis and
 * exposes it to its presenter, which fills it on load. The constructor builds the heat map from
 * injected color and shell services, turns off condition details and the type filter panel, and
 * docks it to fill the control. Maximizing and user settings pass straight through to the heat
 * map.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.QualDetection.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.QualDetection
{
    [SmartPart]
    public partial class CombinedCallHeatMapView : UserControl, ICombinedCallHeatMapView, IMaximizable, IUserSettingsSupport
    {
        private readonly HeatMap<QualDetectionDataSource> heatMap;
        private CombinedCallHeatMapViewPresenter _presenter;

        public CombinedCallHeatMapView([ServiceDependency] IColorResolvers colorResolvers, [ServiceDependency] IShellExtensionService shellExtensionService)
        {
            this.InitializeComponent();
            this.heatMap = new HeatMap<QualDetectionDataSource>(HeatMapType.CombinedCallQualityResult, colorResolvers, shellExtensionService)
                {
                    IsConditionDetailEnabled = false,
                    Dock = DockStyle.Fill,
                    ShowTypeFilterPanel = false
                };

            this.Controls.Add(this.heatMap);
        }

        /// <summary>
        /// Set by dependency injection when the view is created, and linked back to this view here;
        /// OnLoad needs it to be set.
        /// </summary>
        [CreateNew]
        public CombinedCallHeatMapViewPresenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;
            }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            // The presenter fills the heat map before base.OnLoad raises the Load event.
            this._presenter.OnViewReady();
            base.OnLoad(e);
        }

        public IColorResolvers ColorResolvers { get; set; }

        public HeatMap<QualDetectionDataSource> HeatMap
        {
            get
            {
                return this.heatMap;
            }
        }

        public void SetPlateSize(Size size)
        {
            this.heatMap.PlateSize = size;
        }

        public bool Maximized
        {
            get
            {
                return this.heatMap.IsMaximized;
            }

            set
            {
                this.heatMap.IsMaximized = value;
            }
        }

        public ViewUserSettingsBase GetUserSettings()
        {
            return this.heatMap.GetUserSettings();
        }

        /// <summary>
        /// Settings of any type other than HeatMapUserSettings reach the heat map as null.
        /// </summary>
        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            this.heatMap.InitializeFromUserSettings(viewUserSettings as HeatMapUserSettings);
        }
    }
}
