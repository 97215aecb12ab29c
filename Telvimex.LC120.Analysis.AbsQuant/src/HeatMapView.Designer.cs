using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Telvimex.LC120.Analysis.AbsQuant.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.AbsQuant
{
    [SmartPart]
    public class HeatMapView : XtraUserControl, IHeatMapView, IMaximizable, IUserSettingsSupport
    {
        #region Private Member Variables

        private HeatMap<AbsQuantDataSource> heatMap;
        private HeatMapViewPresenter _presenter;
        private System.ComponentModel.IContainer components;

        #endregion Private Member Variables

       public HeatMapView(
           [ServiceDependency] IColorResolvers colorResolvers, 
           [ServiceDependency] IShellExtensionService shellExtensionService)
        {
            InitializeComponent();

            heatMap = new HeatMap<AbsQuantDataSource>(HeatMapType.Cq, colorResolvers, shellExtensionService)
                      {
                          Dock = DockStyle.Fill
                      };
            Controls.Add(heatMap);
        }

        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        #region IColorSchemeable Members

        public Telvimex.LC120.Infrastructure.Interface.Services.IColorResolvers ColorResolvers { get; set; }

        #endregion IColorSchemeable Members

        #region CSmartPartInfo Members

        [Microsoft.Practices.ObjectBuilder.CreateNew()]
        public HeatMapViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                if (value != null)
                {
                    _presenter = value;
                    _presenter.View = this;
                }
            }
        }

        #endregion CSmartPartInfo Members

        #region Public Properties

        public HeatMap<AbsQuantDataSource> HeatMap
        {
            get
            {
                return heatMap;
            }
        }

        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Sets the plate size.
        /// </summary>
        /// <param name="size">Size of the plate.</param>
        public void SetPlateSize(System.Drawing.Size size)
        {
            heatMap.PlateSize = size;
        }

        #endregion Public Methods

        #region IMaximizable Members

        public bool Maximized
        {
            get
            {
                return heatMap.IsMaximized;
            }
            set
            {
                heatMap.IsMaximized = value;
            }
        }

        #endregion IMaximizable Members

        #region IUserSettingsSupport Members

        public ViewUserSettingsBase GetUserSettings()
        {
            return heatMap.GetUserSettings();
        }

        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            heatMap.InitializeFromUserSettings(viewUserSettings as HeatMapUserSettings);
        }

        #endregion IUserSettingsSupport Members
    }
}
